/*
 * Five match positions, numbered 0 to 4, and Anywhere is the default value.
 */
namespace JalvoNix.Infrastructure.Common
{
    public enum SearchOptions
    {
        Anywhere,
        StartsWith,
        EndsWith,
        EntireWord,
        EntireCell,
    }
}
