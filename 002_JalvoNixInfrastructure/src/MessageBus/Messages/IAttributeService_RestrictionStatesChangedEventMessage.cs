using System.Collections.Generic;
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.DataObjects;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    /// <summary>
    /// Restriction states changed. Arg1 is the infoscape and Arg2 the new state of each attribute
    /// concerned.
    /// </summary>
    public class IAttributeService_RestrictionStatesChangedEventMessage : Message
    {
        private InfoscapeKey arg1;
        private IList<AttributeRestrictionStateDto> arg2;

        public InfoscapeKey Arg1
        {
            get { return arg1; }
            set { arg1 = value; }
        }

        public IList<AttributeRestrictionStateDto> Arg2
        {
            get { return arg2; }
            set { arg2 = value; }
        }

        public override string ToString()
        {
            return "IAttributeService_RestrictionStatesChangedEventMessage { Arg1 = " + Arg1 + ", Arg2 = " + Arg2 + " }";
        }
    }
}
