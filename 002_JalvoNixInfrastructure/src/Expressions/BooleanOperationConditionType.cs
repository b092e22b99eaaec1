/*
 * Ten comparison kinds, numbered 0 to 9 in declaration order, and Equals is the default. Inserting
 * or moving a member renumbers all the members after it.
 */
namespace JalvoNix.Infrastructure.Expressions
{
    public enum BooleanOperationConditionType
    {
        Equals,

        NotEquals,

        LessThan,

        LessThanOrEqual,

        GreaterThan,

        GreaterThanOrEqual,

        Contains,

        StartsWith,

        EndsWith,

        In,
    }
}
