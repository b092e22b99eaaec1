using System;
using System.Runtime.Serialization;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    /// <summary>
    /// Base of every message on the bus. MessageId identifies a request and comes back as the
    /// CorrelationId of its reply; MessageNumber is stamped by the ordered bus.
    /// </summary>
    [DataContract]
    public class Message
    {
        [DataMember]
        public Guid MessageId { get; set; }

        [DataMember]
        public int MessageNumber { get; set; }
    }
}
