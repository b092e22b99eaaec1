/*
 * Declares zoom operations on an infoscape: zooming in on, or excluding, the values of one
 * attribute that a condition matches; zooming out; and resetting.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.Expressions;

namespace JalvoNix.Infrastructure.Services
{
    public interface ISDKZoomService
    {
        Task ZoomIn(InfoscapeKey infoscapeKey, AttributeKey attributeKey, ConditionDto condition);
        Task ZoomExclude(InfoscapeKey infoscapeKey, AttributeKey attributeKey, ConditionDto condition);
        /// <summary>
        /// Takes a sequence of attribute keys, so one call can cover several attributes, whereas
        /// ZoomIn and ZoomExclude each name a single attribute.
        /// </summary>
        Task ZoomOut(InfoscapeKey infoscapeKey, IEnumerable<AttributeKey> attributeKeys);
        Task Reset(InfoscapeKey infoscapeKey);
    }
}
