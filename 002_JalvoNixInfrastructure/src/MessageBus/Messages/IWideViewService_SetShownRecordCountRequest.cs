/*
 * Request to set how many records the wide view of one infoscape shows, carried as an int count
 * next to the infoscape key.
 */
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.MessageBus.Messages;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    public class IWideViewService_SetShownRecordCountRequest : Request
    {
        private InfoscapeKey @infoscapeKey;
        /// <summary>
        /// The count is not checked here, so zero, negative or very large values are sent exactly
        /// as set.
        /// </summary>
        private int @shownRecordCount;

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

        public int ShownRecordCount
        {
            get
            {
                return this.@shownRecordCount;
            }

            set
            {
                this.@shownRecordCount = value;
            }
        }

        /// <summary>
        /// Produces e.g. "... ,ShownRecordCount = 50}" after the key.
        /// </summary>
        public override string ToString()
        {
            return "IWideViewService_SetShownRecordCountRequest { InfoscapeKey = " + this.@infoscapeKey + ",ShownRecordCount = " + this.@shownRecordCount + "}";
        }
    }
}
