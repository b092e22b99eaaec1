/*
 * Adds nothing to Response; only its type tells it apart.
 */
namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    public class IOverviewService_SelectSectionResponse : Response
    {
    }
}
