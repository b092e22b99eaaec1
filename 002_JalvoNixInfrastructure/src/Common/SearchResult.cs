/*
 * Three search outcomes, and Succeeded is 0, so an unset value reads as success.
 */
namespace JalvoNix.Infrastructure.Common
{
    public enum SearchResult
    {
        Succeeded,
        NoMatches,
        NotValid,
    }
}
