/*
 * A message that carries three values: an infoscape key, an attribute key and a ConditionDto. Each
 * is stored in a field and read or replaced through a plain property. Nothing checks the values,
 * so any of them can stay at its default until a sender sets it.
 */
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.Expressions;
using JalvoNix.Infrastructure.MessageBus;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    public class ISDKSelectionService_SelectMessage: Message
    {
        InfoscapeKey infoscapeKey;

        public InfoscapeKey InfoscapeKey
        {
            get { return infoscapeKey; }
            set { infoscapeKey = value; }
        }

        AttributeKey attributeKey;

        public AttributeKey AttributeKey
        {
            get { return attributeKey; }
            set { attributeKey = value; }
        }

        ConditionDto condition;

        public ConditionDto Condition
        {
            get { return condition; }
            set { condition = value; }
        }

        public override string ToString()
        {
            // The + operator calls ToString on each value, so the text is only as detailed as
            // those types make it. If Condition is a null reference, it shows as empty text after
            // "Condition =".
            return "ISDKSelectionService_SelectMessage { InfoscapeKey = " + this.InfoscapeKey + ", AttributeKey = " + this.AttributeKey + ", Condition = " + this.Condition + " }";
        }
    }
}
