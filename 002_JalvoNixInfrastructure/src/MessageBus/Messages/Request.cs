using System.Runtime.Serialization;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    /// <summary>
    /// Base of the messages that ask a service for something and expect a Response.
    /// </summary>
    [DataContract]
    public class Request : Message
    {
    }
}
