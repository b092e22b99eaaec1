/*
 * Request for an exclude zoom on one infoscape. Unlike ISDKZoomService_ZoomExcludeRequest, it
 * carries no attribute key or condition, only the infoscape key.
 */
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.MessageBus.Messages;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    public class IZoomService_ZoomExcludeRequest : Request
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
            return "IZoomService_ZoomExcludeRequest { InfoscapeKey = " + this.@infoscapeKey + "}";
        }
    }
}
