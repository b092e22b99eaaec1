/*
 * Request for an SDK zoom-in restricted by a condition on one attribute of an infoscape. It has
 * the same three fields as the exclude variant: infoscape key, attribute key and ConditionDto.
 * Only the class name tells the two requests apart.
 */
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.Expressions;
using JalvoNix.Infrastructure.MessageBus.Messages;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    public class ISDKZoomService_ZoomInRequest : Request
    {
        private InfoscapeKey @infoscapeKey;
        private AttributeKey @attributeKey;
        /// <summary>
        /// The condition is held by reference exactly as assigned; no copy is made and nothing is
        /// checked here.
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
        /// Lists the infoscape key, attribute key and condition, each rendered by its own ToString.
        /// </summary>
        public override string ToString()
        {
            return "ISDKZoomService_ZoomInRequest { InfoscapeKey = " + this.@infoscapeKey + ",AttributeKey = " + this.@attributeKey + ",Condition = " + this.@condition + "}";
        }
    }
}
