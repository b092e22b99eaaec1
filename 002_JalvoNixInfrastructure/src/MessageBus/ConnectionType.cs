/*
 * Two transports; Tcp is 0 and is therefore the default value.
 */
namespace JalvoNix.Infrastructure.MessageBus
{
    public enum ConnectionType
    {
        Tcp,
        Http
    }
}
