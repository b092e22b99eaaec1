using System.Runtime.Serialization;
using JalvoNix.Infrastructure.Security;

namespace JalvoNix.Infrastructure.MessageBus
{
    /// <summary>
    /// What the client hands the server on Connect: the transport, how it identifies itself and
    /// the contract version it speaks.
    /// </summary>
    [DataContract]
    public class ConnectionParameter
    {
        [DataMember]
        public ConnectionType ConnectionType { get; set; }

        [DataMember]
        public bool IsWindowsIdentity { get; set; }

        [DataMember]
        public AuthenticationToken AuthenticationToken { get; set; }

        [DataMember]
        public ContractCompatibilityVersion Version { get; set; }
    }
}
