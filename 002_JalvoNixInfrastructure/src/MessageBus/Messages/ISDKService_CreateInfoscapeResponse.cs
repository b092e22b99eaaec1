/*
 * Adds one InfoscapeKey, held as Result, to the Response base. It holds default(InfoscapeKey)
 * until a sender assigns it.
 */
using JalvoNix.Infrastructure.Common;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    public class ISDKService_CreateInfoscapeResponse : Response
    {
        private InfoscapeKey _Result = default(InfoscapeKey);
        public InfoscapeKey Result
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
        /// The value part is InfoscapeKey's own ToString, or empty when Result is null.
        /// </summary>
        public override string ToString()
        {
            return (("ISDKService_CreateInfoscapeResponse { Result = " + Result) 
                        + "}");
        }
    }
}
