/*
 * Names the comparison operators a condition can apply to a value, from equality and ordering to
 * matching parts of a value.
 */
using System.Runtime.InteropServices;

namespace JalvoNix.SDK.Core.Conditions
{
    [ComVisible(true)]
    public enum BooleanOperationConditionNodeType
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
    };
}
