using System.Runtime.Serialization;

namespace JalvoNix.Infrastructure.Exceptions
{
    /// <summary>
    /// An error reported by the server, in a reply to a request or to Connect.
    /// </summary>
    [DataContract]
    [KnownType(typeof(CompatibilityVersionError))]
    public class Error
    {
        [DataMember]
        public string Message { get; set; }

        public override string ToString()
        {
            return Message;
        }
    }
}
