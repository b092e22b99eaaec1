using System.Runtime.Serialization;
using JalvoNix.Infrastructure.Exceptions;

namespace JalvoNix.Infrastructure.MessageBus
{
    /// <summary>
    /// The server's answer to Connect. A refusal may carry the Error that explains it.
    /// </summary>
    [DataContract]
    public class ConnectionResult
    {
        [DataMember]
        public bool IsSucceeded { get; set; }

        [DataMember]
        public Error Error { get; set; }
    }
}
