/*
 * A message that carries one TableKey in a plain settable property. ToString gives a one-line text
 * form of it.
 */
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.MessageBus;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    public class ISDKService_RemoveTableMessage: Message
    {
        TableKey tableKey;

        public TableKey TableKey
        {
            get { return tableKey; }
            set { tableKey = value; }
        }

        public override string ToString()
        {
            // The key shows through its own ToString. A null reference would show as empty text.
            return "ISDKService_RemoveTableMessage { TableKey = " + this.TableKey + " }";
        }
    }
}
