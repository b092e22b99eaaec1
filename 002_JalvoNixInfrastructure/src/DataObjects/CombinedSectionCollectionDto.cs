using System.Collections.Generic;
using System.Runtime.Serialization;
using JalvoNix.Infrastructure.Common;

namespace JalvoNix.Infrastructure.DataObjects
{
    /// <summary>
    /// The sections of one attribute in a compressed view: each section combines several values and
    /// holds their record count.
    /// </summary>
    [DataContract]
    public class CombinedSectionCollectionDto
    {
        [DataMember]
        public AttributeKey AttributeKey { get; set; }

        [DataMember]
        public IList<string> Labels { get; set; }

        [DataMember]
        public IList<long> RecordCounts { get; set; }
    }
}
