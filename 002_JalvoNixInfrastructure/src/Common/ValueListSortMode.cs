/*
 * Two value-list orderings; Value is 0 and is therefore the default.
 */
namespace JalvoNix.Infrastructure.Common
{
    public enum ValueListSortMode
    {
        Value,
        Frequency,
    }
}
