/*
 * Declares zoom commands that take only an InfoscapeKey, unlike ISDKZoomService, which also takes
 * an attribute and a condition. ZoomOutOnAttribute is the only member here that names an
 * attribute.
 */
using System.Threading.Tasks;
using JalvoNix.Attributes;
using JalvoNix.Infrastructure.Common;

namespace JalvoNix.Infrastructure.Services
{
    [FunctionUnit]
    [Lifetime(Lifetime.PerInfoscape)]
    public interface IZoomService
    {
        Task ZoomIn(InfoscapeKey infoscapeKey);
        Task ZoomExclude(InfoscapeKey infoscapeKey);
        Task ZoomOut(InfoscapeKey infoscapeKey);
        Task ZoomOutOnAttribute(InfoscapeKey infoscapeKey, AttributeKey attributeKey);
        Task Reset(InfoscapeKey infoscapeKey);
    }
}
