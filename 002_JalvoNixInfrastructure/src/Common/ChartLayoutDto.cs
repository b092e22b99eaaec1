using System.Runtime.Serialization;

namespace JalvoNix.Infrastructure.Common
{
    /// <summary>
    /// How a chart view is drawn: the chart type it starts with.
    /// </summary>
    [DataContract]
    public class ChartLayoutDto
    {
        [DataMember]
        public ChartType ChartType { get; set; }
    }
}
