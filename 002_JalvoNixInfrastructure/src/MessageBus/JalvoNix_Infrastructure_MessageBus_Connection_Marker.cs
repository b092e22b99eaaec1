/*
 * Declares an empty public class with no members in this namespace.
 */
namespace JalvoNix.Infrastructure.MessageBus
{
    public class JalvoNix_Infrastructure_MessageBus_Connection_Marker
    {
    }
}
