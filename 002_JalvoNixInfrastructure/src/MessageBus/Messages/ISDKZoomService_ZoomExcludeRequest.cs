/*
 * Request for an exclude-style SDK zoom on one attribute of an infoscape. The attribute is
 * described by a ConditionDto from the Expressions namespace. The infoscape key, attribute key and
 * condition are stored as given and sent together, and ToString lists them in declaration order.
 */
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.Expressions;
using JalvoNix.Infrastructure.MessageBus.Messages;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    public class ISDKZoomService_ZoomExcludeRequest : Request
    {
        private InfoscapeKey @infoscapeKey;
        private AttributeKey @attributeKey;
        /// <summary>
        /// The condition travels as a data object; nothing here evaluates it or checks it against
        /// the attribute key.
        /// </summary>
        private ConditionDto @condition;

        public InfoscapeKey InfoscapeKey
        {
            get
            {
                return this.@infoscapeKey;
            }

            set
            {
                this.@infoscapeKey = value;
            }
        }

        public AttributeKey AttributeKey
        {
            get
            {
                return this.@attributeKey;
            }

            set
            {
                this.@attributeKey = value;
            }
        }

        public ConditionDto Condition
        {
            get
            {
                return this.@condition;
            }

            set
            {
                this.@condition = value;
            }
        }

        /// <summary>
        /// The condition appears through its own ToString, so how much detail the log shows depends
        /// on ConditionDto.
        /// </summary>
        public override string ToString()
        {
            return "ISDKZoomService_ZoomExcludeRequest { InfoscapeKey = " + this.@infoscapeKey + ",AttributeKey = " + this.@attributeKey + ",Condition = " + this.@condition + "}";
        }
    }
}
