using System.Runtime.InteropServices;
using System.Threading.Tasks;

namespace JalvoNix.SDK.Core
{
    /// <summary>
    /// The application the server shows its infoscapes in.
    /// </summary>
    [ComVisible(true)]
    public interface IApplication
    {
        /// <summary>
        /// Gets the layout of the main window
        /// </summary>
        Task<MainWindowLayout> GetMainWindowLayout();

        /// <summary>
        /// Sets the layout of the main window
        /// </summary>
        /// <param name="mainWindowLayout">The layout; it, its window layout, position and size must not be null</param>
        Task SetMainWindowLayout(MainWindowLayout mainWindowLayout);
    }
}
