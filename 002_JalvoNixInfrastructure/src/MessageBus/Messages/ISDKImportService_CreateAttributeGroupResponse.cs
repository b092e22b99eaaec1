/*
 * Adds one AttributeKey, held as Result, to the Response base. It holds default(AttributeKey)
 * until a sender assigns it.
 */
using JalvoNix.Infrastructure.Common;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    public class ISDKImportService_CreateAttributeGroupResponse : Response
    {
        private AttributeKey _Result = default(AttributeKey);
        public AttributeKey Result
        {
            get
            {
                return this._Result;
            }
            set
            {
                this._Result = value;
            }
        }
        /// <summary>
        /// The label embeds AttributeKey's own ToString, so its format follows that type. A null
        /// Result prints as an empty slot.
        /// </summary>
        public override string ToString()
        {
            return (("ISDKImportService_CreateAttributeGroupResponse { Result = " + Result) 
                        + "}");
        }
    }
}
