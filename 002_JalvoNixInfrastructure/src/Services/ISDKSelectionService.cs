/*
 * Declares selection changes on an infoscape: clearing the whole selection, or selecting on one
 * attribute the values that a ConditionDto matches.
 */
using System.Threading.Tasks;
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.Expressions;

namespace JalvoNix.Infrastructure.Services
{
    public interface ISDKSelectionService
    {
        Task ClearSelection(InfoscapeKey infoscapeKey);
        Task Select(
            InfoscapeKey infoscapeKey,
            AttributeKey attributeKey,
            ConditionDto condition);
    }
}
