/*
 * Carries a sequence of ValueListItemDto as Result, null until assigned. The setter stores the
 * reference as given, so a deferred query runs only when a reader enumerates it.
 */
using System.Collections.Generic;
using JalvoNix.Infrastructure.DataObjects;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    public class ISDKExportService_ExportValueListResponse : Response
    {
        private IEnumerable<ValueListItemDto> _Result = default(IEnumerable<ValueListItemDto>);
        public IEnumerable<ValueListItemDto> Result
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
        /// Prints the sequence's own ToString rather than its items, unless that runtime type
        /// overrides ToString. A null Result leaves the slot empty.
        /// </summary>
        public override string ToString()
        {
            return (("ISDKExportService_ExportValueListResponse { Result = " + Result) 
                        + "}");
        }
    }
}
