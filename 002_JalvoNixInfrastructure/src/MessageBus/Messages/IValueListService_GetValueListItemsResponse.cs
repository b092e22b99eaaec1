/*
 * Adds no members to Response; only its type sets it apart.
 */
namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    public class IValueListService_GetValueListItemsResponse : Response
    {
    }
}
