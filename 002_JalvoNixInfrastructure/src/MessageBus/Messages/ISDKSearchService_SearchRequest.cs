/*
 * Request message for a text search inside one infoscape. It carries the infoscape key, the search
 * text, the search options and a case flag as plain settable properties. None of the setters check
 * their input, so null or empty text and any options value are sent exactly as set. ToString joins
 * all four values in declaration order for logging.
 */
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.MessageBus.Messages;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    public class ISDKSearchService_SearchRequest : Request
    {
        private InfoscapeKey @infoscapeKey;
        private string @searchText;
        private SearchOptions @searchOptions;
        /// <summary>
        /// As a bool field this starts as false, so IgnoreCase reads false unless a caller sets it.
        /// </summary>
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

        public string SearchText
        {
            get
            {
                return this.@searchText;
            }

            set
            {
                this.@searchText = value;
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
        /// Values are joined with commas and no spaces, e.g. "SearchText = abc,SearchOptions =
        /// ...,IgnoreCase = False}", and a null SearchText prints as empty.
        /// </summary>
        public override string ToString()
        {
            return "ISDKSearchService_SearchRequest { InfoscapeKey = " + this.@infoscapeKey + ",SearchText = " + this.@searchText + ",SearchOptions = " + this.@searchOptions + ",IgnoreCase = " + this.@ignoreCase + "}";
        }
    }
}
