/*
 * Supplies the TCP variant of the bus connection: the Windows-secured TCP binding, a duplex
 * channel factory whose endpoint carries a host service principal name, the two contract
 * behaviors, and a connection request tagged as TCP.
 */
using System;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;

namespace JalvoNix.Infrastructure.MessageBus
{
    public class TcpConnection : ConnectionBase
    {
        #region Ctors

        public TcpConnection(IMessageBus messageBus) : base(messageBus)
        { }

        #endregion
   
        protected override Binding CreateBinding()
        {
            return new JalvoNixNetTcpBinding();
        }

        internal override DuplexChannelFactory<IMessageBusAsyncChannel> CreateDuplexChannelFactory(Uri address, Binding binding, MessageBusCallback callback)
        {
            // Resolves the address's host through a blocking DNS lookup, which throws if the name
            // cannot be resolved, and builds "HOST/" plus the returned host name; Windows
            // transport authentication checks the server against this name.
            string spn = "HOST/" + Dns.GetHostEntry(address.DnsSafeHost).HostName;
            EndpointIdentity identity = EndpointIdentity.CreateSpnIdentity(spn);
            EndpointAddress endpointAddress = new EndpointAddress(address, identity);
            InstanceContext context = new InstanceContext(callback);
            DuplexChannelFactory<IMessageBusAsyncChannel> factory = new DuplexChannelFactory<IMessageBusAsyncChannel>(context, binding, endpointAddress);
            return factory;
        }

        protected override void ApplyBehaviors(ServiceEndpoint serviceEndpoint)
        {
            serviceEndpoint.Contract.Behaviors.Add(new AutoContractBehavior());
            serviceEndpoint.Contract.Behaviors.Add(new DataContractBehavior());
        }

        protected override ConnectionParameter CreateConnectionParameter()
        {
            return new ConnectionParameter() { ConnectionType = ConnectionType.Tcp };
        }
    }
}
