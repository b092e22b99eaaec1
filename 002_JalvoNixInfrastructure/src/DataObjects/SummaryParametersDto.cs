using System.Runtime.Serialization;
using JalvoNix.Infrastructure.Common;

namespace JalvoNix.Infrastructure.DataObjects
{
    /// <summary>
    /// Defines a summary attribute: the function applied to the source attribute's values, per
    /// value of PerAttribute (over all records when it is null).
    /// </summary>
    [DataContract]
    public class SummaryParametersDto
    {
        [DataMember]
        public SummaryFunction SummaryFunction { get; set; }

        [DataMember]
        public AttributeKey SourceAttribute { get; set; }

        [DataMember]
        public AttributeKey? PerAttribute { get; set; }
    }
}
