using System.Collections.Generic;
using System.Runtime.Serialization;
using JalvoNix.Infrastructure.Common;

namespace JalvoNix.Infrastructure.DataObjects
{
    /// <summary>
    /// The sections of one attribute while they move: each section's position before and after the
    /// change.
    /// </summary>
    [DataContract]
    public class AnimatedSectionCollectionDto
    {
        [DataMember]
        public AttributeKey AttributeKey { get; set; }

        [DataMember]
        public IList<int> FromIndices { get; set; }

        [DataMember]
        public IList<int> ToIndices { get; set; }
    }
}
