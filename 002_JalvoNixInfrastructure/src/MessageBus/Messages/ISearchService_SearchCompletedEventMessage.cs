/*
 * A message that carries one InfoscapeKey, stored under the name Obj. It has a plain settable
 * property and a one-line ToString.
 */
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.MessageBus;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    public class ISearchService_SearchCompletedEventMessage: Message
    {
        InfoscapeKey obj;

        public InfoscapeKey Obj
        {
            get { return obj; }
            set { obj = value; }
        }

        public override string ToString()
        {
            // Obj shows through the key's own ToString. A null reference would show as empty text.
            return "ISearchService_SearchCompletedEventMessage { Obj = " + this.Obj + " }";
        }
    }
}
