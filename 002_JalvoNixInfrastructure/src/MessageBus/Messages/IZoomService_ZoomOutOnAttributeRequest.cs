/*
 * Request to zoom out on a single attribute of one infoscape. It carries the infoscape key and one
 * AttributeKey, where the SDK zoom-out request takes a sequence of keys instead. ToString prints
 * both keys, each rendered by its own ToString and joined by a comma.
 */
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.MessageBus.Messages;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    public class IZoomService_ZoomOutOnAttributeRequest : Request
    {
        private InfoscapeKey @infoscapeKey;
        private AttributeKey @attributeKey;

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

        public override string ToString()
        {
            return "IZoomService_ZoomOutOnAttributeRequest { InfoscapeKey = " + this.@infoscapeKey + ",AttributeKey = " + this.@attributeKey + "}";
        }
    }
}
