/*
 * Request message for a search driven by a regular-expression pattern inside one infoscape. The
 * pattern travels as a plain string and is neither compiled nor validated here, so a malformed
 * pattern is passed on unchanged. It carries the same options and case flag as the plain search
 * request, and ToString lists all four values.
 */
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.MessageBus.Messages;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    public class ISDKSearchService_SearchWithRegExRequest : Request
    {
        private InfoscapeKey @infoscapeKey;
        /// <summary>
        /// The @ is C#'s verbatim identifier marker, not part of the name; regex is not a keyword,
        /// so the prefix changes nothing.
        /// </summary>
        private string @regex;
        private SearchOptions @searchOptions;
        private bool @ignoreCase;

        public InfoscapeKey InfoscapeKey
        {
            get
            {
                return this.@infoscapeKey;
            }

            set
            {
                this.@infoscapeKey = value;
            }
        }

        public string Regex
        {
            get
            {
                return this.@regex;
            }

            set
            {
                this.@regex = value;
            }
        }

        public SearchOptions SearchOptions
        {
            get
            {
                return this.@searchOptions;
            }

            set
            {
                this.@searchOptions = value;
            }
        }

        public bool IgnoreCase
        {
            get
            {
                return this.@ignoreCase;
            }

            set
            {
                this.@ignoreCase = value;
            }
        }

        /// <summary>
        /// Same format as the plain search request, with Regex in place of SearchText, so the two
        /// can be told apart in logs.
        /// </summary>
        public override string ToString()
        {
            return "ISDKSearchService_SearchWithRegExRequest { InfoscapeKey = " + this.@infoscapeKey + ",Regex = " + this.@regex + ",SearchOptions = " + this.@searchOptions + ",IgnoreCase = " + this.@ignoreCase + "}";
        }
    }
}
