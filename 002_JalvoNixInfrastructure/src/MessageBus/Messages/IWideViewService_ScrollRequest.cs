/*
 * Request to scroll the wide view of one infoscape by an int offset. ToString prints both the key
 * and the offset.
 */
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.MessageBus.Messages;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    public class IWideViewService_ScrollRequest : Request
    {
        private InfoscapeKey @infoscapeKey;
        /// <summary>
        /// The offset is stored as given with no range check, so zero, negative and very large
        /// values all reach the receiver unchanged.
        /// </summary>
        private int @scrollOffset;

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

        public int ScrollOffset
        {
            get
            {
                return this.@scrollOffset;
            }

            set
            {
                this.@scrollOffset = value;
            }
        }

        /// <summary>
        /// Produces e.g. "IWideViewService_ScrollRequest { InfoscapeKey = ...,ScrollOffset = -3}".
        /// </summary>
        public override string ToString()
        {
            return "IWideViewService_ScrollRequest { InfoscapeKey = " + this.@infoscapeKey + ",ScrollOffset = " + this.@scrollOffset + "}";
        }
    }
}
