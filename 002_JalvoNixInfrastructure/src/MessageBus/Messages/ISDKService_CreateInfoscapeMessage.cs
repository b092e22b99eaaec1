/*
 * A message that carries one TableKey in a settable, unchecked property. ToString puts that key
 * into a one-line text form.
 */
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.MessageBus;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    public class ISDKService_CreateInfoscapeMessage: Message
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
            return "ISDKService_CreateInfoscapeMessage { TableKey = " + this.TableKey + " }";
        }
    }
}
