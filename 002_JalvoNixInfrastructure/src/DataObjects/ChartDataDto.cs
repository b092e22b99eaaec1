using System.Runtime.Serialization;

namespace JalvoNix.Infrastructure.DataObjects
{
    /// <summary>
    /// One point of a chart series: the value's label and its amount.
    /// </summary>
    [DataContract]
    public class ChartDataDto
    {
        [DataMember]
        public string Label { get; set; }

        [DataMember]
        public double Value { get; set; }
    }
}
