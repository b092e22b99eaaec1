/*
 * Adds one AttributeKey, held as Result, to the Response base. It holds default(AttributeKey)
 * until a sender assigns it.
 */
using JalvoNix.Infrastructure.Common;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    public class ISDKImportService_CreateFormattedAttributeResponse : Response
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
        /// Concatenates the class name with AttributeKey's own ToString. A null Result concatenates
        /// as nothing, leaving the slot after the equals sign blank.
        /// </summary>
        public override string ToString()
        {
            return (("ISDKImportService_CreateFormattedAttributeResponse { Result = " + Result) 
                        + "}");
        }
    }
}
