/*
 * Adds one OptionCollection, held as Result, to the Response base. It holds
 * default(OptionCollection) until a sender sets it.
 */
using JalvoNix.Infrastructure.Options;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    public class IOptionService_GetDefaultOptionsResponse : Response
    {
        private OptionCollection _Result = default(OptionCollection);
        public OptionCollection Result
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
        /// Shows Result through its own ToString, so the text names the collection's contents only
        /// if that type overrides ToString. A null Result prints as nothing.
        /// </summary>
        public override string ToString()
        {
            return (("IOptionService_GetDefaultOptionsResponse { Result = " + Result) 
                        + "}");
        }
    }
}
