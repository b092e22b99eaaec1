/*
 * Adds one TableKey, held as Result, to the Response base. It holds default(TableKey) until it is
 * assigned.
 */
using JalvoNix.Infrastructure.Common;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    public class ISDKService_CreateTableResponse : Response
    {
        private TableKey _Result = default(TableKey);
        public TableKey Result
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
        /// The value part is TableKey's own ToString, or empty when Result is null.
        /// </summary>
        public override string ToString()
        {
            return (("ISDKService_CreateTableResponse { Result = " + Result) 
                        + "}");
        }
    }
}
