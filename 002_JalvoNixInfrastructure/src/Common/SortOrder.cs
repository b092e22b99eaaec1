/*
 * Two directions; Ascending is 0 and is therefore the default value.
 */
namespace JalvoNix.Infrastructure.Common
{
    public enum SortOrder
    {
        Ascending,
        Descending
    }
}
