using System.Runtime.Serialization;
using JalvoNix.Infrastructure.Common;

namespace JalvoNix.Infrastructure.DataObjects
{
    /// <summary>
    /// The restriction (zoom) state one attribute has reached.
    /// </summary>
    [DataContract]
    public class AttributeRestrictionStateDto
    {
        [DataMember]
        public AttributeKey AttributeKey { get; set; }

        [DataMember]
        public AttributeRestrictionState AttributeRestrictionState { get; set; }
    }
}
