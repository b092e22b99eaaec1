// Stand-in for the analysis server that part 002's TcpConnection talks to (the server itself is not
// part of this project). It hosts the server side of IMessageBusChannel on net.tcp at 127.0.0.1 with
// 002's binding and known types, answers Connect, takes what the client sends, and answers each
// request through the callback with its ...Response (CorrelationId = the request's MessageId) or with
// a ResponseErrorMessage. Requests without a registered handler get their response type's empty result.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using JalvoNix.Infrastructure;
using JalvoNix.Infrastructure.Exceptions;
using JalvoNix.Infrastructure.MessageBus;
using JalvoNix.Infrastructure.MessageBus.Messages;
using Message = JalvoNix.Infrastructure.MessageBus.Messages.Message;

namespace JalvoNixServer
{
    /// <summary>
    /// Answers one message type for one session. A null result sends no reply; the handler may push
    /// other messages (events) through the session before it returns.
    /// </summary>
    public delegate Response MessageHandler(Message message, ServerSession session);

    public class ServerHost : IDisposable
    {
        private readonly ServiceHost _host;
        private readonly Dictionary<Type, MessageHandler> _handlers = new Dictionary<Type, MessageHandler>();

        static ServerHost()
        {
            // ConnectionBase's static constructor registers the message, option, DTO and error types
            // with AutoContractBehavior: the server serializes with the same known types.
            RuntimeHelpers.RunClassConstructor(typeof(ConnectionBase).TypeHandle);
        }

        public ServerHost(int port)
            : this(port, new ContractCompatibilityVersion { VersionNumber = CompatibilityVersion.VersionNumber, SubversionNumber = CompatibilityVersion.SubversionNumber })
        {
        }

        public ServerHost(int port, params ContractCompatibilityVersion[] knownVersions)
        {
            KnownVersions = knownVersions;
            AcceptsWindowsIdentity = true;
            Address = new Uri(string.Format("net.tcp://127.0.0.1:{0}/", port));
            _host = new MessageBusServiceHost(this);
            // The binding class is internal to 002; the server uses the very binding the client uses.
            Type bindingType = typeof(ConnectionBase).Assembly.GetType("JalvoNix.Infrastructure.MessageBus.JalvoNixNetTcpBinding");
            ServiceEndpoint endpoint = _host.AddServiceEndpoint(typeof(IMessageBusChannel), (System.ServiceModel.Channels.Binding)Activator.CreateInstance(bindingType, true), Address);
            endpoint.Contract.Behaviors.Add(new AutoContractBehavior());
            endpoint.Contract.Behaviors.Add(new DataContractBehavior());
            // The server ends the session when it has answered Disconnect.
            endpoint.Contract.Operations.Find("Disconnect").IsTerminating = true;
        }

        public Uri Address { get; private set; }

        /// <summary>Contract versions a client may connect with; any other is refused with a CompatibilityVersionError.</summary>
        public ContractCompatibilityVersion[] KnownVersions { get; private set; }

        /// <summary>When false, a connect with the Windows identity is refused (without an error).</summary>
        public bool AcceptsWindowsIdentity { get; set; }

        public void Open()
        {
            _host.Open();
            KeepNoAcceptedChannelsUnderMono();
        }

        /// <summary>
        /// Mono's net.tcp listener walks the list of the channels it has accepted, without a lock, each time
        /// it accepts a client; a session that closes meanwhile makes it drop that client, whose Connect
        /// then times out. Under Mono the listener is given a list that keeps nothing: its receive loop
        /// closes each session itself.
        /// </summary>
        private void KeepNoAcceptedChannelsUnderMono()
        {
            const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
            foreach (ChannelDispatcherBase dispatcher in _host.ChannelDispatchers)
            {
                object listener = dispatcher.Listener;
                FieldInfo inner;
                while ((inner = listener.GetType().GetField("inner_listener", Private)) != null)
                    listener = inner.GetValue(listener);
                FieldInfo accepted = listener.GetType().GetField("accepted_channels", Private);
                if (accepted != null)
                    accepted.SetValue(listener, new UnlistedChannels());
            }
        }

        /// <summary>
        /// Registers the handler of one request (or one-way message) type, in place of the empty answer.
        /// </summary>
        public void Handle<TMessage>(Func<TMessage, ServerSession, Response> handler) where TMessage : Message
        {
            lock (_handlers)
                _handlers[typeof(TMessage)] = (message, session) => handler((TMessage)message, session);
        }

        internal ConnectionResult Connect(ConnectionParameter parameter)
        {
            ContractCompatibilityVersion version = parameter.Version;
            if (version == null || !KnownVersions.Any(v => v.VersionNumber == version.VersionNumber && v.SubversionNumber == version.SubversionNumber))
            {
                string text = version == null ? "none" : version.VersionNumber + "." + version.SubversionNumber;
                return new ConnectionResult { Error = new CompatibilityVersionError { Message = "Unknown contract version " + text + "." } };
            }
            bool accepted = parameter.IsWindowsIdentity ? AcceptsWindowsIdentity : !parameter.AuthenticationToken.IsInvalid;
            return new ConnectionResult { IsSucceeded = accepted };
        }

        internal void Receive(Message message, ServerSession session)
        {
            MessageHandler handler;
            lock (_handlers)
                _handlers.TryGetValue(message.GetType(), out handler);
            Request request = message as Request;
            Response response;
            try
            {
                response = handler != null ? handler(message, session) : request != null ? CreateEmptyResponse(request) : null;
            }
            catch (Exception ex)
            {
                response = request == null ? null : new ResponseErrorMessage { Error = new Error { Message = ex.Message } };
            }
            if (response == null)
                return;
            response.CorrelationId = message.MessageId;
            session.Push(response);
        }

        /// <summary>
        /// XService_YRequest is answered by XService_YResponse of the same assembly; a Result that is
        /// a sequence is empty, any other Result keeps its default.
        /// </summary>
        private static Response CreateEmptyResponse(Request request)
        {
            Type requestType = request.GetType();
            string name = requestType.FullName;
            Type responseType = name.EndsWith("Request")
                ? requestType.Assembly.GetType(name.Substring(0, name.Length - "Request".Length) + "Response")
                : null;
            if (responseType == null || !typeof(Response).IsAssignableFrom(responseType))
                throw new NotSupportedException("No response type answers " + requestType.Name + ".");
            Response response = (Response)Activator.CreateInstance(responseType);
            var result = responseType.GetProperty("Result");
            if (result != null && result.PropertyType.IsGenericType && result.PropertyType.GetGenericTypeDefinition() == typeof(IEnumerable<>))
                result.SetValue(response, Array.CreateInstance(result.PropertyType.GetGenericArguments()[0], 0));
            return response;
        }

        public void Dispose()
        {
            _host.Abort();
        }
    }

    /// <summary>
    /// One connected client. When the client numbers its messages (OrderedMessageBus), the server
    /// numbers its own 1, 2, 3... in the order it sends them.
    /// </summary>
    public class ServerSession
    {
        private readonly IMessageBusCallbackChannel _callback;
        private readonly object _syncRoot = new object();
        private int _messageNumber;

        internal ServerSession(IMessageBusCallbackChannel callback)
        {
            _callback = callback;
        }

        internal bool NumbersMessages { get; set; }

        public void Push(Message message)
        {
            lock (_syncRoot)
            {
                if (message.MessageId == Guid.Empty)
                    message.MessageId = Guid.NewGuid();
                if (NumbersMessages)
                    message.MessageNumber = ++_messageNumber;
                _callback.Receive(message);
            }
        }
    }

    internal class UnlistedChannels : SynchronizedCollection<IDuplexSessionChannel>
    {
        protected override void InsertItem(int index, IDuplexSessionChannel item)
        {
        }
    }

    internal class MessageBusServiceHost : ServiceHost
    {
        public MessageBusServiceHost(ServerHost server) : base(typeof(MessageBusService))
        {
            Server = server;
        }

        public ServerHost Server { get; private set; }
    }

    /// <summary>One instance per client session.</summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, ConcurrencyMode = ConcurrencyMode.Multiple)]
    internal class MessageBusService : IMessageBusChannel
    {
        private ServerSession _session;

        private static ServerHost Server
        {
            get { return ((MessageBusServiceHost)OperationContext.Current.Host).Server; }
        }

        public ConnectionResult Connect(ConnectionParameter connectionParameter)
        {
            ConnectionResult result = Server.Connect(connectionParameter);
            if (result.IsSucceeded)
                _session = new ServerSession(OperationContext.Current.GetCallbackChannel<IMessageBusCallbackChannel>());
            return result;
        }

        public void Send(Message message)
        {
            ServerSession session = _session;
            if (session == null)
                return;
            if (message.MessageNumber > 0)
                session.NumbersMessages = true;
            Server.Receive(message, session);
        }

        public void Disconnect()
        {
            _session = null;
            // Disconnect is terminating: once the reply is sent, this channel is closed. Under Mono only
            // Abort also closes the TCP session beneath it.
            OperationContext.Current.Channel.Closing += (sender, e) => ((ICommunicationObject)sender).Abort();
        }
    }
}
