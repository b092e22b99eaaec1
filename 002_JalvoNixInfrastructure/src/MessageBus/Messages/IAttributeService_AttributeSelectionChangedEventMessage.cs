using System.Collections.Generic;
using JalvoNix.Infrastructure.Common;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    /// <summary>
    /// The attribute selection changed. Arg1 is the infoscape and Arg2 the attributes now selected.
    /// </summary>
    public class IAttributeService_AttributeSelectionChangedEventMessage : Message
    {
        private InfoscapeKey arg1;
        private IList<AttributeKey> arg2;

        public InfoscapeKey Arg1
        {
            get { return arg1; }
            set { arg1 = value; }
        }

        public IList<AttributeKey> Arg2
        {
            get { return arg2; }
            set { arg2 = value; }
        }

        public override string ToString()
        {
            return "IAttributeService_AttributeSelectionChangedEventMessage { Arg1 = " + Arg1 + ", Arg2 = " + Arg2 + " }";
        }
    }
}
