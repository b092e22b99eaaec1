using JalvoNix.Desktop.LicenseManager.Options;
using JalvoNix.Desktop.LicenseManager.UI;
using JalvoNix.Desktop.LicenseManager.Wibu.Handlers;

namespace JalvoNix.Desktop.LicenseManager
{
    /// <summary>
    /// Holds what the program shares: the CodeMeter options (read once), the log and the main
    /// window. Read through <see cref="Program.Services"/>.
    /// </summary>
    internal class ProgramServices
    {
        public ProgramServices()
        {
            Options = new CodeMeterOptions();
            // Until the log pane is loaded, log lines go to the day's log file only.
            Log = new FileTextSink(() => Program.Now);
        }

        public CodeMeterOptions Options { get; }

        /// <summary>
        /// The log pane sets this to itself together with the log file once it is loaded.
        /// </summary>
        public ITextSink Log { get; set; }

        /// <summary>
        /// The main window registers itself here when it is created.
        /// </summary>
        public MainView MainView { get; set; }
    }
}
