using System.Runtime.Serialization;

namespace JalvoNix.Infrastructure.DataObjects
{
    /// <summary>
    /// The current selection of an infoscape in words.
    /// </summary>
    [DataContract]
    public class SelectionDescriptionInfo
    {
        [DataMember]
        public string Description { get; set; }
    }
}
