/*
 * Reply that returns catalog items as a sequence of TableDto in Result, with a plain getter and
 * setter over one field.
 */
using JalvoNix.Infrastructure.DataObjects;
using System.Collections.Generic;
using JalvoNix.Infrastructure.MessageBus.Messages;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    public class ICatalogService_GetCatalogItemsResponse : Response
    {
        private IEnumerable<TableDto> @result;

        public IEnumerable<TableDto> Result
        {
            get
            {
                return this.@result;
            }

            set
            {
                this.@result = value;
            }
        }

        /// <summary>
        /// Concatenation calls the sequence object's own ToString rather than listing its items, so
        /// a List&lt;TableDto&gt; shows its type name; a null Result prints as empty.
        /// </summary>
        public override string ToString()
        {
            return "ICatalogService_GetCatalogItemsResponse { Result = " + this.@result + "}";
        }
    }
}
