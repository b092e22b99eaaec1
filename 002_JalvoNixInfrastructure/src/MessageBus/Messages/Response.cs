using System;
using System.Runtime.Serialization;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    /// <summary>
    /// Base of the replies. CorrelationId is the MessageId of the request answered.
    /// </summary>
    [DataContract]
    public class Response : Message
    {
        [DataMember]
        public Guid CorrelationId { get; set; }

        public override string ToString()
        {
            return GetType().Name + " { CorrelationId = " + CorrelationId + " }";
        }
    }
}
