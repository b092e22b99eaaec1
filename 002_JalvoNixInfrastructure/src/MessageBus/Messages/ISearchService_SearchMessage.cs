/*
 * A message that carries a search request. It holds an infoscape key, the search text, a
 * SearchOptions value and a case flag, each in a plain mutable property. Nothing checks them, so
 * the text can be null or empty when the message is built.
 */
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.MessageBus;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    public class ISearchService_SearchMessage: Message
    {
        InfoscapeKey infoscapeKey;

        public InfoscapeKey InfoscapeKey
        {
            get { return infoscapeKey; }
            set { infoscapeKey = value; }
        }

        string searchText;

        public string SearchText
        {
            get { return searchText; }
            set { searchText = value; }
        }

        SearchOptions searchOptions;

        public SearchOptions SearchOptions
        {
            get { return searchOptions; }
            set { searchOptions = value; }
        }

        /// <summary>
        /// A bool field defaults to false, so the search is case-sensitive unless IgnoreCase is set
        /// to true.
        /// </summary>
        bool ignoreCase;

        public bool IgnoreCase
        {
            get { return ignoreCase; }
            set { ignoreCase = value; }
        }

        public override string ToString()
        {
            // The bool prints as True or False. SearchOptions and the key print through their own
            // ToString, and a null SearchText prints as empty text.
            return "ISearchService_SearchMessage { InfoscapeKey = " + this.InfoscapeKey + ", SearchText = " + this.SearchText + ", SearchOptions = " + this.SearchOptions + ", IgnoreCase = " + this.IgnoreCase + " }";
        }
    }
}
