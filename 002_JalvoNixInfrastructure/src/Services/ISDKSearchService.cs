/*
 * Declares two asynchronous searches over one infoscape, each returning a SearchResult and taking
 * the same options and case flag. They differ only in whether the pattern is plain text or a
 * regular expression.
 */
using System.Threading.Tasks;
using JalvoNix.Attributes;
using JalvoNix.Infrastructure.Common;

namespace JalvoNix.Infrastructure.Services
{
    [FunctionUnit]
    [Lifetime(Lifetime.PerInfoscape)]
    public interface ISDKSearchService
    {
        Task<SearchResult> Search(
            InfoscapeKey infoscapeKey,
            string searchText,
            SearchOptions searchOptions,
            bool ignoreCase);
            
        Task<SearchResult> SearchWithRegEx(
            InfoscapeKey infoscapeKey,
            string regex,
            SearchOptions searchOptions,
            bool ignoreCase);
    }
}
