/*
 * Request to select wide-view sections of one attribute from an anchor point to a target section.
 * Only the end index is carried, as in the deselect-from-anchor request. The infoscape and
 * attribute keys say which column the range applies to.
 */
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.MessageBus.Messages;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    public class IWideViewService_SelectSectionsFromAnchorPointRequest : Request
    {
        private InfoscapeKey @infoscapeKey;
        private AttributeKey @attributeKey;
        /// <summary>
        /// An int stored without validation; negative or out-of-range indexes pass through
        /// unchanged.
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

        /// <summary>
        /// Lists infoscape key, attribute key and ToSectionIndex in declaration order.
        /// </summary>
        public override string ToString()
        {
            return "IWideViewService_SelectSectionsFromAnchorPointRequest { InfoscapeKey = " + this.@infoscapeKey + ",AttributeKey = " + this.@attributeKey + ",ToSectionIndex = " + this.@toSectionIndex + "}";
        }
    }
}
