/*
 * Request for a zoom-in on one infoscape. It carries only the infoscape key, with no attribute or
 * condition as in the SDK variant.
 */
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.MessageBus.Messages;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    public class IZoomService_ZoomInRequest : Request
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
            return "IZoomService_ZoomInRequest { InfoscapeKey = " + this.@infoscapeKey + "}";
        }
    }
}
