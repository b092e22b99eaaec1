using System;
using System.Windows.Forms;

namespace PellaRa
{
    /// <summary>
    /// The host's native window as the owner of the dialogs.
    /// </summary>
    public class MfcWindowWrapper : IWin32Window
    {
        private readonly IntPtr m_hwnd;

        public MfcWindowWrapper(int _hwnd)
        {
            m_hwnd = new IntPtr(_hwnd);
        }

        public IntPtr Handle
        {
            get { return m_hwnd; }
        }
    }
}
