/*
 * Carries rows of string arrays as Result, null until assigned. The reference is stored as given,
 * so a lazy sequence is enumerated only by whoever reads it.
 */
using System.Collections.Generic;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    public class ISDKExportService_GetProjectionResponse : Response
    {
        private IEnumerable<string[]> _Result = default(IEnumerable<string[]>);
        public IEnumerable<string[]> Result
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
        /// Neither rows nor cells appear in the text: concatenation uses only the sequence's own
        /// ToString, and a null Result prints as nothing.
        /// </summary>
        public override string ToString()
        {
            return (("ISDKExportService_GetProjectionResponse { Result = " + Result) 
                        + "}");
        }
    }
}
