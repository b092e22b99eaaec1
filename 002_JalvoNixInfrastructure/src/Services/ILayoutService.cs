/*
 * Declares asynchronous get and set pairs for three layout kinds: the main window as a DTO, the
 * workspace as a plain string, and per-infoscape layouts keyed by InfoscapeKey.
 */
using System.Threading.Tasks;

using JalvoNix.Attributes;
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.DataObjects;

namespace JalvoNix.Infrastructure.Services
{
    [FunctionUnit]
    [Lifetime(Lifetime.Session)]
    public interface ILayoutService
    {
        Task SetMainWindowLayout(MainWindowLayoutDto mainWindowLayoutDto);

        Task<MainWindowLayoutDto> GetMainWindowLayout();

        Task SetWorkspaceLayout(string layout);

        Task<string> GetWorkspaceLayout();

        Task SetInfoscapeLayout(InfoscapeKey infoscapeKey, InfoscapeLayoutDto infoscapeLayoutDto);

        Task<InfoscapeLayoutDto> GetInfoscapeLayout(InfoscapeKey infoscapeKey);

        Task SaveLayouts();

        /// <summary>
        /// Both collapsed-group calls take only the key, so the group state itself never passes
        /// through this interface.
        /// </summary>
        Task SetCollapsedGroups(InfoscapeKey infoscapeKey);

        Task LoadCollapsedGroups(InfoscapeKey infoscapeKey);
    }
}
