/*
 * Carries a SearchResult, which defaults to Succeeded at value 0, so an unassigned response looks
 * like a successful search.
 */
using JalvoNix.Infrastructure.Common;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    public class ISearchService_SearchWithRegExResponse : Response
    {
        private SearchResult _Result = default(SearchResult);
        public SearchResult Result
        {
            get
            {
                return this._Result;
            }
            set
            {
                this._Result = value;
            }
        }
        /// <summary>
        /// Enum members print by name; for example, NotValid gives
        /// ISearchService_SearchWithRegExResponse { Result = NotValid}.
        /// </summary>
        public override string ToString()
        {
            return (("ISearchService_SearchWithRegExResponse { Result = " + Result) 
                        + "}");
        }
    }
}
