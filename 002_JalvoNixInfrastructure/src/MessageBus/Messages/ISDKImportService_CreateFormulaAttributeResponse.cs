/*
 * Adds one AttributeKey, held as Result, to the Response base. The field holds
 * default(AttributeKey) until it is assigned.
 */
using JalvoNix.Infrastructure.Common;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    public class ISDKImportService_CreateFormulaAttributeResponse : Response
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
        /// Builds the label from AttributeKey's own ToString. A null Result leaves nothing between
        /// the equals sign and the closing brace.
        /// </summary>
        public override string ToString()
        {
            return (("ISDKImportService_CreateFormulaAttributeResponse { Result = " + Result) 
                        + "}");
        }
    }
}
