/*
 * Reply to a chart zoom-out; has no fields or methods.
 */
using JalvoNix.Infrastructure.MessageBus.Messages;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    public class IChartService_ZoomOutResponse : Response
    {
    }
}
