/*
 * Declares an empty public class with no members in this namespace.
 */
namespace JalvoNix.Infrastructure.MessageBus.Proxies {
    public class JalvoNix_Infrastructure_MessageBus_Proxies_Marker {
    }
}
