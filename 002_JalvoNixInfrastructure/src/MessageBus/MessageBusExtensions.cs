using System;
using System.Reactive.Linq;
using JalvoNix.Infrastructure.MessageBus.Messages;

namespace JalvoNix.Infrastructure.MessageBus
{
    /// <summary>
    /// The two calls every proxy makes on the bus: messages go out through OutputMessages, and
    /// handlers listen on InputMessages for one message type.
    /// </summary>
    public static class MessageBusExtensions
    {
        public static void Send(this IMessageBus messageBus, Message message)
        {
            messageBus.OutputMessages.OnNext(message);
        }

        public static IDisposable Subscribe<T>(this IMessageBus messageBus, Action<T> handler) where T : Message
        {
            return messageBus.InputMessages.OfType<T>().Subscribe(handler);
        }
    }
}
