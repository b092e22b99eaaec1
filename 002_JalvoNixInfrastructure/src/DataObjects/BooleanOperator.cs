/*
 * Two operators; And is 0 and the default, and Or is 1.
 */
namespace JalvoNix.Infrastructure.DataObjects
{
    public enum BooleanOperator
    {
        And,
        Or,
    }
}
