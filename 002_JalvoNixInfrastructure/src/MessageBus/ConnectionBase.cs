/*
 * Connects a message bus to a remote server over a duplex service channel and relays messages both
 * ways. A connect call runs on a pool thread; with credentials it first gets a token from an
 * authentication endpoint. It then opens a new channel from the subclass's binding, factory and
 * behaviors, sends a connection request stamped with a contract version, and waits for the answer
 * up to a timeout. On success the bus's outgoing messages are subscribed and sent with retries,
 * while incoming ones arrive through the shared callback object. Channel closing and faulting
 * surface as the Disconnected and Faulted events, and a static constructor registers the
 * serializable types once per process.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Security;
using System.Threading;
using System.Threading.Tasks;
using JalvoNix.Infrastructure.Exceptions;
using JalvoNix.Infrastructure.MessageBus.Messages;
using Message = JalvoNix.Infrastructure.MessageBus.Messages.Message;
using JalvoNix.Infrastructure.Options;
using JalvoNix.Infrastructure.Security;

namespace JalvoNix.Infrastructure.MessageBus
{
	public abstract class ConnectionBase : IConnection
	{
		private const int FAILED_MESSAGE_REPETITIONS = 2; // 2 Wiederholungen => gesamt 3 Versuche
		/// <summary>
		/// Each retry waits this fixed part plus a random 0 to 49 ms from the variable part, so one
		/// wait lies between 150 and 199 ms.
		/// </summary>
		private const int FAILED_MESSAGE_DELAY_REPEAT_MILLISECONDS_STATIC = 150;
		private const int FAILED_MESSAGE_DELAY_REPEAT_MILLISECONDS_VARIABLE = 50;

		/// <summary>
		/// Replaced by every connect attempt; sending and disconnecting always use the most recent
		/// channel.
		/// </summary>
		private IMessageBusAsyncChannel _channel;

		private readonly Random _rnd = new Random();
		private readonly IMessageBus _messageBus;
		/// <summary>
		/// One callback object per connection, passed to every channel this connection creates, so
		/// incoming messages always reach the same bus.
		/// </summary>
		private readonly MessageBusCallback _callback;

		private IDisposable _sendMessageToServerSubscription;

		/// <summary>
		/// The events start with an empty handler, so raising them needs no null check even when
		/// nobody has subscribed.
		/// </summary>
		public event Action Connected = delegate { };
		public event Action Disconnected = delegate { };
		public event Action Faulted = delegate { };

		/// <summary>
		/// Runs once, before the first use of any connection type, so the known-type list is filled
		/// before any channel applies it.
		/// </summary>
		static ConnectionBase()
		{
			ApplyAutoDataContractBehavior();
		}

		internal ConnectionBase(IMessageBus messageBus)
		{
			_messageBus = messageBus;
			_callback = new MessageBusCallback(_messageBus);
		}

		protected abstract Binding CreateBinding();
		internal abstract DuplexChannelFactory<IMessageBusAsyncChannel> CreateDuplexChannelFactory(Uri address, Binding binding, MessageBusCallback callback);
		protected abstract void ApplyBehaviors(ServiceEndpoint serviceEndpoint);
		protected abstract ConnectionParameter CreateConnectionParameter();

		/// <summary>
		/// Without credentials the request is sent as a Windows identity, with a default timeout of
		/// five seconds.
		/// </summary>
		public Task Connect(Uri address, Uri authenticationAddress)
		{
		    return ConnectWithWindowsIdentity(address, TimeSpan.FromSeconds(5));
		}

		public Task Connect(Uri address, Uri authenticationAddress, TimeSpan timeout)
		{
            return ConnectWithWindowsIdentity(address, timeout);
		}

		/// <summary>
		/// Same five-second default for the connect handshake as the overloads without credentials.
		/// </summary>
		public Task Connect(Uri address, Uri authenticationAddress, string userName, string password)
		{
		    return Connect(address, authenticationAddress, userName, password, TimeSpan.FromSeconds(5));
		}

        public Task Connect(Uri address, Uri authenticationAddress, string userName, string password, TimeSpan timeout)
        {
            return Task.Factory.StartNew(() =>
            {
                // Blocks this pool thread until the authentication service answers or fails.
                AuthenticationToken authToken = Authenticate(authenticationAddress, userName, password);
                if (authToken.IsInvalid)
                    throw new SecurityException("AuthenticationToken is invalid");
                ConnectionParameter connectionParameter = CreateConnectionParameter();
                connectionParameter.AuthenticationToken = authToken;
                SetCompatibilityVersion(connectionParameter);
                Task<ConnectionResult> connectTask = ConnectToMessageBus(address, connectionParameter);
                // The timeout limits only this wait; authentication above has no limit of its own.
                bool completed = connectTask.Wait(timeout);
                // Result is read only after the wait has completed, so a timed-out task is never
                // blocked on again.
                bool success = completed && connectTask.Result.IsSucceeded;

                if (!success)
                {
                    if (!completed)
                        throw new ConnectionException(
                            string.Format("Timeout exceeded while waiting for Connect to complete. Timeout: {0}.", timeout));
                    if (!connectTask.Result.IsSucceeded)
                    {
                        if (connectTask.Result.Error == null)
                            throw new ConnectionException(string.Format("Server refused connection request."));
                        throw new JalvoNixServerException(connectTask.Result.Error);
                    }
                }

                // The previous subscription is dropped first, so a repeated connect does not send
                // each outgoing message twice.
                if (_sendMessageToServerSubscription != null)
                    _sendMessageToServerSubscription.Dispose();
                _sendMessageToServerSubscription = _messageBus.OutputMessages.Subscribe(SendMessageToServer);
                // Connected is raised only after outgoing messages are wired to the channel.
                OnConnected();
            });
        }

        /// <summary>
        /// Same handshake as the credentials path but with no authentication step: the parameter is
        /// flagged as a Windows identity instead of carrying a token.
        /// </summary>
        private Task ConnectWithWindowsIdentity(Uri address, TimeSpan timeout)
        {
            return Task.Factory.StartNew(() =>
            {
                ConnectionParameter connectionParameter = CreateConnectionParameter();
                connectionParameter.IsWindowsIdentity = true;
                SetCompatibilityVersion(connectionParameter);
                Task<ConnectionResult> connectTask = ConnectToMessageBus(address, connectionParameter);
                bool completed = connectTask.Wait(timeout);
                bool success = completed && connectTask.Result.IsSucceeded;

                if (!success)
                {
                    if (!completed)
                        throw new ConnectionException(
                            string.Format("Timeout exceeded while waiting for Connect to complete. Timeout: {0}.", timeout));
                    if (!connectTask.Result.IsSucceeded)
                    {
                        if (connectTask.Result.Error == null)
                            throw new ConnectionException(string.Format("Server refused connection request."));
                        if(connectTask.Result.Error as CompatibilityVersionError !=null)
                            throw new JalvoNixServerException((Error)connectTask.Result.Error);
                        throw new JalvoNixServerException(connectTask.Result.Error);
                    }
                }

                if (_sendMessageToServerSubscription != null)
                    _sendMessageToServerSubscription.Dispose();
                _sendMessageToServerSubscription = _messageBus.OutputMessages.Subscribe(SendMessageToServer);
                OnConnected();
            });
            
            
        }

        public Task Disconnect()
        {
            return Disconnect(TimeSpan.FromSeconds(5));
        }

        public Task Disconnect(TimeSpan timeout)
        {
            // Forwarding of outgoing messages stops before the disconnect request, so nothing new
            // is sent on the closing channel.
            _sendMessageToServerSubscription.Dispose();
            return Task.Factory.StartNew(() =>
            {
                Task disconnectTask = Task.Factory.FromAsync(_channel.BeginDisconnect, _channel.EndDisconnect, null);

                // On timeout the exception leaves the channel as it is, and Disconnected is not
                // raised.
                bool completed = disconnectTask.Wait(timeout);
                if (!completed)
                    throw new ConnectionException(
                        string.Format("Timeout exceeded while waiting for Disconnect to complete. Timeout: {0}.", timeout));

                // The server has ended the session. Under Mono the channel stays open and its receive loop
                // keeps a pool thread, so it is aborted here; Disconnected is raised once, below.
                IContextChannel channel = (IContextChannel)_channel;
                channel.Closed -= OnChannelClosed;
                channel.Abort();
                OnDisconnected();
            });
        }

        /// <summary>
        /// Opens a fresh authentication channel for each call and blocks until the token arrives;
        /// failures are sorted in the catch block below.
        /// </summary>
        private AuthenticationToken Authenticate(Uri authAddress, string userName, string password)
        {
            IAuthenticationAsyncChannel authChannel = CreateAuthenticationChannel(authAddress, userName, password);

            Task<AuthenticationToken> beginAuth = Task.Factory.FromAsync<string, string, AuthenticationToken>(authChannel.BeginAuthenticate,
                authChannel.EndAuthenticate, userName, password, null);
            AuthenticationToken token;

            try
            {
                token = beginAuth.Result;
            }
            catch (AggregateException agg)
            {
                // Flatten unwraps nested aggregates, and the first inner exception decides the
                // outcome.
                var exception = agg.Flatten().InnerException;

                var message = exception as MessageSecurityException;
                if (message != null)
                {
                    var faultException = message.InnerException as FaultException;
                    // The fault code "InvalidSecurity" means rejected credentials. Other
                    // communication errors are rethrown as they are, and anything else gives the
                    // invalid token, which Connect turns into a SecurityException.
                    if (faultException != null && faultException.Code.Name == "InvalidSecurity")
                    {
                        throw new SecurityException("Authentication failed");
                    }
                }
                var commException = exception as CommunicationException;
                if (commException != null)
                {
                    throw commException;
                }
                token = AuthenticationToken.Invalid;
            }

            return token;
        }

        /// <summary>
        /// Each call builds a new channel and hooks its Closed and Faulted events before the
        /// connect request goes out, so a failure during connecting is already reported. The
        /// pending result is returned, and the caller decides how long to wait for it.
        /// </summary>
        private Task<ConnectionResult> ConnectToMessageBus(Uri address, ConnectionParameter connectionParameter)
        {
            _channel = CreateMessageBusChannel(address, _callback);

            IContextChannel c = (IContextChannel)_channel;
            c.Closed += OnChannelClosed;
            c.Faulted += OnChannelFaulted;

            var connectResult =
                Task.Factory.FromAsync<ConnectionParameter, ConnectionResult>(_channel.BeginConnect,
                    _channel.EndConnect, connectionParameter, null);
            return connectResult;
        }

        private IAuthenticationAsyncChannel CreateAuthenticationChannel(Uri authAddress, string userName, string password)
        {
            // A new factory for each authentication, carrying the user name and password as the
            // message credentials that the HTTPS binding sends.
            var authChannelFactory = new ChannelFactory<IAuthenticationAsyncChannel>(new AuthenticationHttpsBinding(), new EndpointAddress(authAddress));
            authChannelFactory.Credentials.UserName.UserName = userName;
            authChannelFactory.Credentials.UserName.Password = password;
            return authChannelFactory.CreateChannel();
        }

        private IMessageBusAsyncChannel CreateMessageBusChannel(Uri address, MessageBusCallback callback)
        {
            Binding binding = CreateBinding();
            DuplexChannelFactory<IMessageBusAsyncChannel> channelFactory = CreateDuplexChannelFactory(address, binding, callback);
            // Behaviors go onto the endpoint before CreateChannel, which builds the client runtime
            // from the endpoint description; behaviors added later would not take effect.
            ApplyBehaviors(channelFactory.Endpoint);
            return channelFactory.CreateChannel();
        }

        private void OnChannelFaulted(object sender, EventArgs e)
        {
            Faulted();
        }

        private void OnChannelClosed(object sender, EventArgs e)
        {
            Disconnected();
        }

        /// <summary>
        /// Handler for every message on the bus's output stream; each message starts with two
        /// repetitions.
        /// </summary>
        private void SendMessageToServer(Message message)
        {
            SendMessageToServer(message, FAILED_MESSAGE_REPETITIONS);
        }

        private void SendMessageToServer(Message message, int repetitions)
        {
            // Each attempt starts a separate asynchronous send of the same message.
            Task messageTask = Task.Factory.FromAsync(_channel.BeginSend, _channel.EndSend, message, null);
            if (repetitions > 0)
            {
                // Retry handler: it sleeps 150 to 199 ms on its own thread, then sends again with
                // one repetition less. With the default of 2, the attempts run with counts 2, 1
                // and 0.
                messageTask.WhenFaulted(ex =>
                {
                    int randomTimeShift = _rnd.Next(FAILED_MESSAGE_DELAY_REPEAT_MILLISECONDS_VARIABLE);
                    TimeSpan delay = TimeSpan.FromMilliseconds(FAILED_MESSAGE_DELAY_REPEAT_MILLISECONDS_STATIC + randomTimeShift);
                    Thread.Sleep(delay);
                    SendMessageToServer(message, repetitions - 1);
                });
            }
            else
            {
                // If the last attempt faults, Faulted is raised and a FaultException naming the
                // message is thrown.
                messageTask.WhenFaulted(ex =>
                {
                    String exceptionString = String.Format("Fehler beim Senden der Nachricht {0}", message.ToString());
                    OnFaulted();
                    throw new FaultException(exceptionString);
                }
                    );
            }
        }

        #region Events

        private void OnConnected()
        {
            Connected();
        }

        private void OnDisconnected()
        {
            Disconnected();
        }

        private void OnFaulted()
        {
            Faulted();
        }

        #endregion

        #region AutoContractBehavior

        /// <summary>
        /// Scans four assemblies, each located through one of its types: message subclasses, option
        /// subclasses, every type whose name contains "Dto" whatever its base type, and error
        /// subclasses. IsAssignableFrom also matches the base type itself, so that type is included
        /// when it lies in the scanned assembly.
        /// </summary>
        private static void ApplyAutoDataContractBehavior()
        {
            IEnumerable<Type> messagesTypes = from t in typeof (ICatalogService_GetCatalogItemsRequest).Assembly.GetTypes()
                                              where typeof (Message).IsAssignableFrom(t) select t;
            IEnumerable<Type> optionTypes = from t in typeof(AnimationEnabledOption).Assembly.GetTypes()
                                              where typeof(Option).IsAssignableFrom(t)
                                              select t;
            IEnumerable<Type> dtoTypes = from t in typeof (Expressions.ConditionDto).Assembly.GetTypes()
                                              where t.Name.Contains("Dto")
                                              select t;
            IEnumerable<Type> errorTypes = from t in typeof (Exceptions.Error).Assembly.GetTypes()
                                              where typeof (Exceptions.Error).IsAssignableFrom(t)
                                              select t;

            AutoContractBehavior.AddTypes(messagesTypes);
            AutoContractBehavior.AddTypes(optionTypes);
            AutoContractBehavior.AddTypes(dtoTypes);
            AutoContractBehavior.AddTypes(errorTypes);
            AutoContractBehavior.AddType(typeof (ResponseErrorMessage));
            AutoContractBehavior.AddType(typeof(Common.SearchOptions));
        }

        /// <summary>
        /// Stamps every connection request with contract version 101.0; the server can refuse with
        /// a CompatibilityVersionError, which the Windows-identity path handles.
        /// </summary>
        private static void SetCompatibilityVersion(ConnectionParameter connectionParameter)
        {
            var version = new ContractCompatibilityVersion
                          {
                              VersionNumber = 101,
                              SubversionNumber = 0
                          };
            connectionParameter.Version = version;
        }

        #endregion
    }

    
}
