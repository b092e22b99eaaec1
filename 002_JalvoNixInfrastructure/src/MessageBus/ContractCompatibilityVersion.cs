using System.Runtime.Serialization;

namespace JalvoNix.Infrastructure.MessageBus
{
    /// <summary>
    /// Version of the message contracts, sent with every Connect.
    /// </summary>
    [DataContract]
    public class ContractCompatibilityVersion
    {
        [DataMember]
        public int VersionNumber { get; set; }

        [DataMember]
        public int SubversionNumber { get; set; }
    }
}
