using System.Runtime.InteropServices;
using JalvoNix.Infrastructure.Layout;

namespace JalvoNix.SDK.Core
{
    /// <summary>
    /// Layout of the application's main window: where it stands and how large it is, relative to
    /// the screen, and its window state.
    /// </summary>
    [ComVisible(true)]
    public class MainWindowLayout
    {
        public RelativeWindowLayout WindowLayout { get; set; }
        public WindowState WindowState { get; set; }
    }

    /// <summary>
    /// Position and size of a window, relative to the screen.
    /// </summary>
    [ComVisible(true)]
    public class RelativeWindowLayout
    {
        public WindowPosition RelativeWindowPosition { get; set; }
        public WindowSize RelativeWindowSize { get; set; }
    }

    /// <summary>
    /// Position of a window's top left corner.
    /// </summary>
    [ComVisible(true)]
    public class WindowPosition
    {
        public double Left { get; set; }
        public double Top { get; set; }
    }

    /// <summary>
    /// Size of a window.
    /// </summary>
    [ComVisible(true)]
    public class WindowSize
    {
        public double Width { get; set; }
        public double Height { get; set; }
    }
}
