/*
 * Two combiners; And is 0 and the default, and Or is 1.
 */
namespace JalvoNix.Infrastructure.Expressions
{
    public enum BinaryConditionType
    {
        And,

        Or,
    }
}
