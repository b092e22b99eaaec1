using System;
using System.ServiceModel;
using JalvoNix.Infrastructure.MessageBus.Messages;

namespace JalvoNix.Infrastructure.MessageBus
{
    // Define a combined synchronous and asynchronous service channel interface for the client to use over this communication path.
    // This interface contains only the asynchronous operations, but the synchronous operations could also be included in a similar way.
    [ServiceContract(Name = "IMessageBusChannel", CallbackContract = typeof(IMessageBusCallbackChannel))]
    public interface IMessageBusAsyncChannel
    {
        /// <summary>
        /// The action and reply URIs match IMessageBusChannel, so this async client contract maps
        /// onto the same service operations.
        /// </summary>
        [OperationContract(AsyncPattern = true, Action = MessageBusActions.ConnectAction, ReplyAction = MessageBusActions.ConnectReplyAction)]
        IAsyncResult BeginConnect(ConnectionParameter connectionParameter, AsyncCallback callback, object asyncState);
        ConnectionResult EndConnect(IAsyncResult result);

        /// <summary>
        /// One-way, so EndSend only completes the local send. No reply or server fault comes back
        /// through it.
        /// </summary>
        [OperationContract(IsOneWay=true, AsyncPattern = true, Action = MessageBusActions.SendAction)]
        IAsyncResult BeginSend(Message message, AsyncCallback callback, object asyncState);
        void EndSend(IAsyncResult result);

        [OperationContract(AsyncPattern = true, Action = MessageBusActions.DisconnectAction, ReplyAction = MessageBusActions.DisconnectReplyAction)]
        IAsyncResult BeginDisconnect(AsyncCallback callback, object asyncState);
        /// <summary>
        /// Completes only after the DisconnectReply message, unlike Send.
        /// </summary>
        void EndDisconnect(IAsyncResult result);
    }
}
