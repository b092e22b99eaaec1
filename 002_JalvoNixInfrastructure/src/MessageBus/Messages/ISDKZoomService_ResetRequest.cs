/*
 * Request naming only the infoscape whose SDK zoom is to be reset. The key is its sole field, and
 * ToString prints that key.
 */
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.MessageBus.Messages;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    public class ISDKZoomService_ResetRequest : Request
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
            return "ISDKZoomService_ResetRequest { InfoscapeKey = " + this.@infoscapeKey + "}";
        }
    }
}
