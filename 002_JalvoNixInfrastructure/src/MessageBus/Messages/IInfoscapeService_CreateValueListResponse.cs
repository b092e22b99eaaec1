/*
 * Reply that returns the ValueListKey created by the create-value-list call, held in Result.
 */
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.MessageBus.Messages;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    public class IInfoscapeService_CreateValueListResponse : Response
    {
        private ValueListKey @result;

        public ValueListKey Result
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
        /// The key's own ToString decides how it appears here; the text has no space before the
        /// closing brace.
        /// </summary>
        public override string ToString()
        {
            return "IInfoscapeService_CreateValueListResponse { Result = " + this.@result + "}";
        }
    }
}
