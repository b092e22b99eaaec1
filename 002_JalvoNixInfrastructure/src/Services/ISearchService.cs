/*
 * Declares the same two searches as ISDKSearchService, plain text and regular expression, each
 * returning a SearchResult. It adds a SearchCompleted event that carries only the InfoscapeKey, so
 * handlers learn which infoscape finished but receive no result from the event.
 */
using System;
using System.Threading.Tasks;
using JalvoNix.Attributes;
using JalvoNix.Infrastructure.Common;

namespace JalvoNix.Infrastructure.Services
{
    [FunctionUnit]
    [Lifetime(Lifetime.PerInfoscape)]
    public interface ISearchService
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

        event Action<InfoscapeKey> SearchCompleted;
    }
}
