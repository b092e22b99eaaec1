/*
 * A message with no payload. Its one member is a ToString override that returns fixed text with
 * empty braces.
 */
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.MessageBus;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    public class ISDKService_GetTablesMessage: Message
    {
        public override string ToString()
        {
            return "ISDKService_GetTablesMessage {  }";
        }
    }
}
