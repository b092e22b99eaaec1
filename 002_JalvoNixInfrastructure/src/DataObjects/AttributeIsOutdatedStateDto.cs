using System.Runtime.Serialization;
using JalvoNix.Infrastructure.Common;

namespace JalvoNix.Infrastructure.DataObjects
{
    /// <summary>
    /// Whether the values shown for one attribute are outdated.
    /// </summary>
    [DataContract]
    public class AttributeIsOutdatedStateDto
    {
        [DataMember]
        public AttributeKey AttributeKey { get; set; }

        [DataMember]
        public bool IsOutdated { get; set; }
    }
}
