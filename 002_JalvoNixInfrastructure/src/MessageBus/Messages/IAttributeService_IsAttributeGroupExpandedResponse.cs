/*
 * Reply carrying one bool, Result, kept in a backing field and echoed by ToString.
 */
using JalvoNix.Infrastructure.MessageBus.Messages;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    public class IAttributeService_IsAttributeGroupExpandedResponse : Response
    {
        private bool @result;

        public bool Result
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
        /// Produces e.g. "IAttributeService_IsAttributeGroupExpandedResponse { Result = True}",
        /// since a bool concatenates as True or False.
        /// </summary>
        public override string ToString()
        {
            return "IAttributeService_IsAttributeGroupExpandedResponse { Result = " + this.@result + "}";
        }
    }
}
