/*
 * A message that carries one InfoscapeKey in a plain settable property. Nothing validates the key,
 * and ToString shows it in one line of text.
 */
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.MessageBus;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    public class ISDKService_GetRecordCountMessage: Message
    {
        InfoscapeKey infoscapeKey;

        public InfoscapeKey InfoscapeKey
        {
            get { return infoscapeKey; }
            set { infoscapeKey = value; }
        }

        public override string ToString()
        {
            // The key's own ToString sets the text after the equals sign. A null reference would
            // show as empty text.
            return "ISDKService_GetRecordCountMessage { InfoscapeKey = " + this.InfoscapeKey + " }";
        }
    }
}
