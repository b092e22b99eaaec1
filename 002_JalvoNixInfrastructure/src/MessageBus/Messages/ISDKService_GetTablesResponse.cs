/*
 * Carries a sequence of TableDto as Result, null until assigned. The setter stores the reference
 * unchanged, so any deferred query runs only when a reader enumerates it.
 */
using System.Collections.Generic;
using JalvoNix.Infrastructure.DataObjects;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    public class ISDKService_GetTablesResponse : Response
    {
        private IEnumerable<TableDto> _Result = default(IEnumerable<TableDto>);
        public IEnumerable<TableDto> Result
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
        /// Shows the sequence's own ToString, not the tables inside it, unless that runtime type
        /// overrides ToString. A null Result leaves the slot empty.
        /// </summary>
        public override string ToString()
        {
            return (("ISDKService_GetTablesResponse { Result = " + Result) 
                        + "}");
        }
    }
}
