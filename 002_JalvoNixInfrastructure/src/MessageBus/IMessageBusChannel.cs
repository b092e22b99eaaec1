/*
 * Synchronous duplex WCF contract for the bus: Connect and Disconnect are request-reply, while
 * Send is one-way. Its default contract name and the shared action strings match
 * IMessageBusAsyncChannel, so both describe the same wire contract.
 */
using System;
using System.ServiceModel;
using JalvoNix.Infrastructure.MessageBus.Messages;

namespace JalvoNix.Infrastructure.MessageBus
{
    [ServiceContract(CallbackContract=typeof(IMessageBusCallbackChannel))]
    public interface IMessageBusChannel
    {
        [OperationContract(Action = MessageBusActions.ConnectAction, ReplyAction = MessageBusActions.ConnectReplyAction)]
        ConnectionResult Connect(ConnectionParameter connectionParameter);

        [OperationContract(IsOneWay=true, Action = MessageBusActions.SendAction)]
        void Send(Message message);

        [OperationContract(Action = MessageBusActions.DisconnectAction, ReplyAction = MessageBusActions.DisconnectReplyAction)]
        void Disconnect();
    }
}
