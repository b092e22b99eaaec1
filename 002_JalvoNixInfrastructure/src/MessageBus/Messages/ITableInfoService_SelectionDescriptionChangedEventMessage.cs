/*
 * A message that pairs an InfoscapeKey with a SelectionDescriptionInfo. Both sit behind plain
 * settable properties named Arg1 and Arg2, and nothing checks them.
 */
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.DataObjects;
using JalvoNix.Infrastructure.MessageBus;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    public class ITableInfoService_SelectionDescriptionChangedEventMessage: Message
    {
        InfoscapeKey arg1;

        public InfoscapeKey Arg1
        {
            get { return arg1; }
            set { arg1 = value; }
        }

        SelectionDescriptionInfo arg2;

        public SelectionDescriptionInfo Arg2
        {
            get { return arg2; }
            set { arg2 = value; }
        }

        public override string ToString()
        {
            // Each value prints through its own ToString. A null reference in either argument
            // prints as empty text after its equals sign.
            return "ITableInfoService_SelectionDescriptionChangedEventMessage { Arg1 = " + this.Arg1 + ", Arg2 = " + this.Arg2 + " }";
        }
    }
}
