/*
 * Request to deselect wide-view sections of one attribute, running from an anchor point to a
 * target section. The message holds only the end index, ToSectionIndex. No start or anchor index
 * is among its fields, so the range's other end is not carried in this message.
 */
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.MessageBus.Messages;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    public class IWideViewService_DeselectSectionsFromAnchorPointRequest : Request
    {
        private InfoscapeKey @infoscapeKey;
        private AttributeKey @attributeKey;
        /// <summary>
        /// Any int is accepted; a value of 4, for example, is sent as 4 whatever the current anchor
        /// is.
        /// </summary>
        private int @toSectionIndex;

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

        public AttributeKey AttributeKey
        {
            get
            {
                return this.@attributeKey;
            }

            set
            {
                this.@attributeKey = value;
            }
        }

        public int ToSectionIndex
        {
            get
            {
                return this.@toSectionIndex;
            }

            set
            {
                this.@toSectionIndex = value;
            }
        }

        public override string ToString()
        {
            // Prints the three fields in declaration order, for logging.
            return "IWideViewService_DeselectSectionsFromAnchorPointRequest { InfoscapeKey = " + this.@infoscapeKey + ",AttributeKey = " + this.@attributeKey + ",ToSectionIndex = " + this.@toSectionIndex + "}";
        }
    }
}
