/*
 * A message that pairs an InfoscapeKey with an integer. Both values sit behind plain settable
 * properties named Arg1 and Arg2, and ToString shows the pair in one line.
 */
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.MessageBus;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    public class ITableInfoService_AttributeCountChangedEventMessage: Message
    {
        InfoscapeKey arg1;

        public InfoscapeKey Arg1
        {
            get { return arg1; }
            set { arg1 = value; }
        }

        /// <summary>
        /// An int field starts at 0, so a message sent without setting Arg2 carries 0.
        /// </summary>
        int arg2;

        public int Arg2
        {
            get { return arg2; }
            set { arg2 = value; }
        }

        public override string ToString()
        {
            // Arg2 prints as its numeric value, and Arg1 prints through the key's own ToString.
            return "ITableInfoService_AttributeCountChangedEventMessage { Arg1 = " + this.Arg1 + ", Arg2 = " + this.Arg2 + " }";
        }
    }
}
