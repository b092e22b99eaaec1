using JalvoNix.Infrastructure.Common;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    /// <summary>
    /// An attribute group was expanded or collapsed. Arg1 is the infoscape, Arg2 the group and Arg3
    /// true when it is now expanded.
    /// </summary>
    public class IAttributeService_ExpandedChangedEventMessage : Message
    {
        private InfoscapeKey arg1;
        private AttributeKey arg2;
        private bool arg3;

        public InfoscapeKey Arg1
        {
            get { return arg1; }
            set { arg1 = value; }
        }

        public AttributeKey Arg2
        {
            get { return arg2; }
            set { arg2 = value; }
        }

        public bool Arg3
        {
            get { return arg3; }
            set { arg3 = value; }
        }

        public override string ToString()
        {
            return "IAttributeService_ExpandedChangedEventMessage { Arg1 = " + Arg1 + ", Arg2 = " + Arg2 + ", Arg3 = " + Arg3 + " }";
        }
    }
}
