/*
 * Request to deselect one section of an attribute in the wide view of an infoscape. It carries the
 * infoscape key, the attribute key and an int section index. The index is stored unchecked, so
 * out-of-range or negative values are passed on as given.
 */
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.MessageBus.Messages;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    public class IWideViewService_DeselectSectionRequest : Request
    {
        private InfoscapeKey @infoscapeKey;
        private AttributeKey @attributeKey;
        private int @sectionIndex;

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

        public int SectionIndex
        {
            get
            {
                return this.@sectionIndex;
            }

            set
            {
                this.@sectionIndex = value;
            }
        }

        public override string ToString()
        {
            // Lists infoscape key, attribute key and section index, comma-joined without spaces.
            return "IWideViewService_DeselectSectionRequest { InfoscapeKey = " + this.@infoscapeKey + ",AttributeKey = " + this.@attributeKey + ",SectionIndex = " + this.@sectionIndex + "}";
        }
    }
}
