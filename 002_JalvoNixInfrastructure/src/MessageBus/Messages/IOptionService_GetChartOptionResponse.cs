/*
 * Adds one ChartOption, held as Result, to the Response base. The field holds default(ChartOption)
 * until it is assigned.
 */
using JalvoNix.Infrastructure.Options;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    public class IOptionService_GetChartOptionResponse : Response
    {
        private ChartOption _Result = default(ChartOption);
        public ChartOption Result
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
        /// Builds the label from Result's own ToString. A null Result concatenates as an empty slot
        /// after the equals sign.
        /// </summary>
        public override string ToString()
        {
            return (("IOptionService_GetChartOptionResponse { Result = " + Result) 
                        + "}");
        }
    }
}
