using System.Runtime.Serialization;

namespace JalvoNix.Infrastructure.Common
{
    /// <summary>
    /// The attribute a table (or coupled group) is sorted by, and in which order.
    /// </summary>
    [DataContract]
    public class AttributeSortInfo
    {
        [DataMember]
        public AttributeKey AttributeKey { get; set; }

        [DataMember]
        public SortOrder SortOrder { get; set; }
    }
}
