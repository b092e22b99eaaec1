using System;
using System.Runtime.InteropServices;

namespace IZLocalization
{
    /// <summary>
    /// Calls of the Windows API that the data layer needs.
    /// </summary>
    public static class Win32APICalls
    {
        [DllImport("user32.dll", EntryPoint = "GetDesktopWindow")]
        private static extern IntPtr NativeGetDesktopWindow();

        /// <summary>
        /// The desktop window, as owner of dialogs that have no window of the caller. Off Windows
        /// there is no desktop window: the result is IntPtr.Zero (no owner).
        /// </summary>
        public static IntPtr GetDesktopWindow()
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                return IntPtr.Zero;

            return NativeGetDesktopWindow();
        }
    }
}
