/*
 * Seven summary functions, numbered 0 to 6 in order, and Count is the default.
 */
namespace JalvoNix.Infrastructure.Common
{
    public enum SummaryFunction
    {
        Count,
        Sum,
        Average,
        Minimum,
        Maximum,
        Previous,
        Next,
    }
}
