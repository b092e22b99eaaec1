/*
 * Receives each message the server pushes over the duplex channel and feeds it into the bus's
 * input stream, on the thread the channel calls in on.
 */
using System.ServiceModel;
using JalvoNix.Infrastructure.MessageBus.Messages;

namespace JalvoNix.Infrastructure.MessageBus
{
    internal class MessageBusCallback : IMessageBusCallbackChannel
    {
        private readonly IMessageBus _messageBus;

        public MessageBusCallback(IMessageBus messageBus)
        {
            _messageBus = messageBus;
        }

        public void Receive(Message message)
        {
            _messageBus.InputMessages.OnNext(message);
        }
    }
}
