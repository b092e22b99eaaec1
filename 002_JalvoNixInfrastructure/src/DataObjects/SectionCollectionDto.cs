using System.Collections.Generic;
using System.Runtime.Serialization;
using JalvoNix.Infrastructure.Common;

namespace JalvoNix.Infrastructure.DataObjects
{
    /// <summary>
    /// The sections of one attribute in the wide view: the values shown, in order.
    /// </summary>
    [DataContract]
    public class SectionCollectionDto
    {
        [DataMember]
        public AttributeKey AttributeKey { get; set; }

        [DataMember]
        public IList<string> Values { get; set; }
    }
}
