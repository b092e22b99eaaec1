using System.Runtime.Serialization;
using JalvoNix.Infrastructure.Common;

namespace JalvoNix.Infrastructure.DataObjects
{
    /// <summary>
    /// An attribute of a table: a group, or a leaf with its data type and, for a linked attribute,
    /// its source. Parent is null at the root.
    /// </summary>
    [DataContract]
    public class AttributeDto
    {
        [DataMember]
        public AttributeKey Key { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public bool IsGroup { get; set; }

        [DataMember]
        public AttributeKey? Parent { get; set; }

        [DataMember]
        public AttributeKey? LinkSource { get; set; }

        [DataMember]
        public FormatDataType? FormatDataType { get; set; }
    }
}
