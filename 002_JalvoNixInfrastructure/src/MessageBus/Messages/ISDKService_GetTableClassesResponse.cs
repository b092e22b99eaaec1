/*
 * Carries a sequence of strings as Result, null until assigned. The reference is stored as given,
 * so a lazy sequence is enumerated only when it is read.
 */
using System.Collections.Generic;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    public class ISDKService_GetTableClassesResponse : Response
    {
        private IEnumerable<string> _Result = default(IEnumerable<string>);
        public IEnumerable<string> Result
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
        /// The strings themselves do not appear in the text: concatenation uses only the sequence's
        /// own ToString, and a null Result prints as nothing.
        /// </summary>
        public override string ToString()
        {
            return (("ISDKService_GetTableClassesResponse { Result = " + Result) 
                        + "}");
        }
    }
}
