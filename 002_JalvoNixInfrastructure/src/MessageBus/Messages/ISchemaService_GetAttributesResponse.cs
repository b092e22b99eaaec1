/*
 * Carries a sequence of AttributeDto as Result, null until assigned. The reference is kept as
 * given, so a lazy sequence is run only when some reader enumerates it.
 */
using System.Collections.Generic;
using JalvoNix.Infrastructure.DataObjects;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    public class ISchemaService_GetAttributesResponse : Response
    {
        private IEnumerable<AttributeDto> _Result = default(IEnumerable<AttributeDto>);
        public IEnumerable<AttributeDto> Result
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
        /// overrides ToString. A null Result leaves nothing after the equals sign.
        /// </summary>
        public override string ToString()
        {
            return (("ISchemaService_GetAttributesResponse { Result = " + Result) 
                        + "}");
        }
    }
}
