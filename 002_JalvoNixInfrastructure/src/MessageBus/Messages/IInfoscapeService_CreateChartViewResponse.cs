/*
 * Reply that returns the ChartViewKey created by the create-chart-view call, held in Result.
 */
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.MessageBus.Messages;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    public class IInfoscapeService_CreateChartViewResponse : Response
    {
        private ChartViewKey @result;

        public ChartViewKey Result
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
        /// Whatever the key's own ToString returns is placed between "Result = " and the closing
        /// brace.
        /// </summary>
        public override string ToString()
        {
            return "IInfoscapeService_CreateChartViewResponse { Result = " + this.@result + "}";
        }
    }
}
