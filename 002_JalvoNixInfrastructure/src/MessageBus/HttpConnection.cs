/*
 * Supplies the HTTP variant of the bus connection: a dual-HTTP binding with a settable security
 * mode, a duplex channel factory without an endpoint identity, the two contract behaviors, and a
 * connection request tagged as HTTP.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;

namespace JalvoNix.Infrastructure.MessageBus
{
    public class HttpConnection : ConnectionBase
    {
        /// <summary>
        /// Read on every connect, so a change takes effect at the next Connect call.
        /// </summary>
        private WSDualHttpSecurityMode _securityMode = WSDualHttpSecurityMode.Message;

        #region Ctors

        public HttpConnection(IMessageBus messageBus) : base(messageBus)
        { }

        #endregion
   
        protected override Binding CreateBinding()
        {
            return new JalvoNixHttpBinding(_securityMode);
        }

        internal override DuplexChannelFactory<IMessageBusAsyncChannel> CreateDuplexChannelFactory(Uri address, Binding binding, MessageBusCallback callback)
        {
            EndpointAddress endpointAddress = new EndpointAddress(address);
            // Wraps the callback object so that messages the server sends are dispatched to
            // MessageBusCallback.Receive.
            InstanceContext context = new InstanceContext(callback);
            DuplexChannelFactory<IMessageBusAsyncChannel> factory = new DuplexChannelFactory<IMessageBusAsyncChannel>(context, binding, endpointAddress);
            return factory;
        }

        #region Properties

        public WSDualHttpSecurityMode SecurityMode
        {
            get { return _securityMode; }
            set { _securityMode = value; }
        }

        #endregion

        protected override void ApplyBehaviors(ServiceEndpoint serviceEndpoint)
        {
            // AutoContractBehavior is added first; where it supplies a serializer behavior,
            // DataContractBehavior then finds and adjusts that one.
            serviceEndpoint.Contract.Behaviors.Add(new AutoContractBehavior());
            serviceEndpoint.Contract.Behaviors.Add(new DataContractBehavior());
        }

        protected override ConnectionParameter CreateConnectionParameter()
        {
            return new ConnectionParameter() { ConnectionType = ConnectionType.Http };
        }
    }
}
