using System.Runtime.Serialization;
using JalvoNix.Infrastructure.Exceptions;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    /// <summary>
    /// Sent instead of the typed Response when the server failed to answer a request.
    /// </summary>
    [DataContract]
    public class ResponseErrorMessage : Response
    {
        [DataMember]
        public Error Error { get; set; }

        public override string ToString()
        {
            return "ResponseErrorMessage { CorrelationId = " + CorrelationId + ", Error = " + Error + " }";
        }
    }
}
