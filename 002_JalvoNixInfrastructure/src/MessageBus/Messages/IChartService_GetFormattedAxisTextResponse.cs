/*
 * Reply that carries the formatted axis text as a single string in Result.
 */
using JalvoNix.Infrastructure.MessageBus.Messages;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    public class IChartService_GetFormattedAxisTextResponse : Response
    {
        private string @result;

        public string Result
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
        /// A null Result concatenates as an empty string, giving "{ Result = }" instead of
        /// throwing.
        /// </summary>
        public override string ToString()
        {
            return "IChartService_GetFormattedAxisTextResponse { Result = " + this.@result + "}";
        }
    }
}
