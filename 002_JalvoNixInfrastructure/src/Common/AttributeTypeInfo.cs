/*
 * Five attribute kinds, numbered 0 to 4 in declaration order, and SimpleAttribute is the default.
 */
namespace JalvoNix.Infrastructure.Common
{
    public enum AttributeTypeInfo
    {
        SimpleAttribute,
        LinkedAttribute,
        SummaryAttribute,
        FormulaAttribute,
        Group,
    }
}
