/*
 * Request to clear the wide-view selection of one infoscape. The infoscape key is its only field,
 * and ToString prints just that key.
 */
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.MessageBus.Messages;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    public class IWideViewService_ClearSelectionRequest : Request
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
            return "IWideViewService_ClearSelectionRequest { InfoscapeKey = " + this.@infoscapeKey + "}";
        }
    }
}
