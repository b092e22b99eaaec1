/*
 * Reply to selecting chart values; declares nothing of its own.
 */
using JalvoNix.Infrastructure.MessageBus.Messages;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    public class IChartService_SelectValuesResponse : Response
    {
    }
}
