using System.Runtime.Serialization;

namespace JalvoNix.Infrastructure.DataObjects
{
    /// <summary>
    /// One distinct value of an attribute and how many records hold it.
    /// </summary>
    [DataContract]
    public class ValueListItemDto
    {
        [DataMember]
        public string Value { get; set; }

        [DataMember]
        public long Frequency { get; set; }
    }
}
