/*
 * A message that carries a regular-expression search. It holds an infoscape key, a pattern string,
 * a SearchOptions value and a case flag, each in a plain mutable property.
 */
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.MessageBus;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    public class ISearchService_SearchWithRegExMessage: Message
    {
        InfoscapeKey infoscapeKey;

        public InfoscapeKey InfoscapeKey
        {
            get { return infoscapeKey; }
            set { infoscapeKey = value; }
        }

        /// <summary>
        /// The pattern is kept as raw text. Nothing here compiles or checks it, so any string is
        /// accepted, including null or empty.
        /// </summary>
        string regex;

        public string Regex
        {
            get { return regex; }
            set { regex = value; }
        }

        SearchOptions searchOptions;

        public SearchOptions SearchOptions
        {
            get { return searchOptions; }
            set { searchOptions = value; }
        }

        /// <summary>
        /// Defaults to false when the property is never set.
        /// </summary>
        bool ignoreCase;

        public bool IgnoreCase
        {
            get { return ignoreCase; }
            set { ignoreCase = value; }
        }

        public override string ToString()
        {
            // The bool prints as True or False. A null Regex prints as empty text after its equals
            // sign.
            return "ISearchService_SearchWithRegExMessage { InfoscapeKey = " + this.InfoscapeKey + ", Regex = " + this.Regex + ", SearchOptions = " + this.SearchOptions + ", IgnoreCase = " + this.IgnoreCase + " }";
        }
    }
}
