/*
 * Holds a chart view key and the chart type it should change to, as a Message subclass whose two
 * properties simply read and write private fields without checks.
 */
using System;
using JalvoNix.Infrastructure.Common;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    public class IChartService_ChangeChartTypeMessage : Message
    {
        private ChartViewKey chartViewKey;
        private ChartType chartType;

        public ChartViewKey ChartViewKey
        {
            get { return chartViewKey; }
            set { chartViewKey = value; }
        }

        public ChartType ChartType
        {
            get { return chartType; }
            set { chartType = value; }
        }

        /// <summary>
        /// String concatenation renders each property through its own ToString, and a null value
        /// shows as empty text.
        /// </summary>
        public override String ToString() => "IChartService_ChangeChartTypeMessage { ChartViewKey = " + ChartViewKey +
                                             ", ChartType = " + ChartType + " }";
    }
}
