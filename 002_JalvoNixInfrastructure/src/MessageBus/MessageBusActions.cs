/*
 * SOAP action URIs shared by the synchronous and asynchronous message bus contracts. WCF
 * dispatches operations on these strings, so a change here must reach both client and service for
 * calls to keep matching.
 */
namespace JalvoNix.Infrastructure.MessageBus
{
   public static class MessageBusActions
   {
      public const string SendAction = "http://www.JalvoNix.com/IMessageBusChannel/Send";
      public const string ReceiveAction = "http://www.JalvoNix.com/IMessageBusChannel/Receive";
      public const string ConnectAction = "http://www.JalvoNix.com/IMessageBusChannel/Connect";
      public const string DisconnectAction = "http://www.JalvoNix.com/IMessageBusChannel/Disconnect";
      public const string ConnectReplyAction = "http://www.JalvoNix.com/IMessageBusChannel/ConnectReply";
      public const string DisconnectReplyAction = "http://www.JalvoNix.com/IMessageBusChannel/DisconnectReply";
   }
}
