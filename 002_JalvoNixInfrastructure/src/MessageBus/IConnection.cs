/*
 * Declares the client side of a message bus connection: Connect overloads take a bus address and
 * an authentication address, optionally adding user name, password and timeout, and Disconnect
 * optionally takes a timeout, alongside Connected, Disconnected and Faulted events.
 */
using System;
using System.Threading.Tasks;
using JalvoNix.Attributes;

namespace JalvoNix.Infrastructure.MessageBus
{
    [FunctionUnit]
    [Lifetime(Lifetime.Application)]
    [DependsOn(typeof(IMessageBus))]
    public interface IConnection
    {
        Task Connect(Uri address, Uri authenticationAddress);
        Task Connect(Uri address, Uri authenticationAddress, TimeSpan timeout);
        Task Connect(Uri address, Uri authenticationAddress, string userName, string password);
        Task Connect(Uri address, Uri authenticationAddress, string userName, string password, TimeSpan timeout);
        Task Disconnect();
        Task Disconnect(TimeSpan timeout);

        event Action Connected;
        event Action Disconnected;
        event Action Faulted;
    }
}
