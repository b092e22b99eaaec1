/*
 * Request to reset the zoom of one infoscape. Unlike the SDK variant's namespace role, its shape
 * is identical: the infoscape key alone.
 */
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.MessageBus.Messages;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    public class IZoomService_ResetRequest : Request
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
            return "IZoomService_ResetRequest { InfoscapeKey = " + this.@infoscapeKey + "}";
        }
    }
}
