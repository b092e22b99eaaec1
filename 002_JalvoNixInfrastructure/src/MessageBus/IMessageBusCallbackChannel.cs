/*
 * Callback contract the service invokes on the client; one-way, so Receive gets no reply.
 */
using System.ServiceModel;
using JalvoNix.Infrastructure.MessageBus.Messages;

namespace JalvoNix.Infrastructure.MessageBus
{
    public interface IMessageBusCallbackChannel
    {
        [OperationContract(IsOneWay = true)]
        void Receive(Message message);
    }
}
