/*
 * Request for a plain zoom-out on one infoscape. Its only field is the infoscape key, so it names
 * no attribute.
 */
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.MessageBus.Messages;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    public class IZoomService_ZoomOutRequest : Request
    {
        private InfoscapeKey @infoscapeKey;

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

        public override string ToString()
        {
            return "IZoomService_ZoomOutRequest { InfoscapeKey = " + this.@infoscapeKey + "}";
        }
    }
}
