/*
 * Request to select one section of an attribute in the wide view of an infoscape. It mirrors the
 * deselect-section request field for field: infoscape key, attribute key and an unchecked int
 * section index.
 */
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.MessageBus.Messages;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    public class IWideViewService_SelectSectionRequest : Request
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

        /// <summary>
        /// Same format as the deselect variant, differing only in the class name at the start of
        /// the text.
        /// </summary>
        public override string ToString()
        {
            return "IWideViewService_SelectSectionRequest { InfoscapeKey = " + this.@infoscapeKey + ",AttributeKey = " + this.@attributeKey + ",SectionIndex = " + this.@sectionIndex + "}";
        }
    }
}
