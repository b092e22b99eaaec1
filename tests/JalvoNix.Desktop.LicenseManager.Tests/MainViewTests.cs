/*
 * Checks the main window's own jobs: the hidden display modes, listing, synchronising, deleting
 * expired licences, and logging to both the pane and the daily file. Some tests read the daily log
 * file under LocalApplicationData and keep only the text appended after the test began. Others
 * install a CollectingTextSink after the first listing, and Dispose restores the saved sink.
 * ShowNormalAsync waits for the progress form to disappear, so the opening listing is over before
 * a test acts.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using IZLocalization;
using JalvoNix.Desktop.LicenseManager.UI;
using JalvoNix.Desktop.LicenseManager.Wibu.Handlers;
using Xunit;

namespace JalvoNix.Desktop.LicenseManager.Tests
{
    /// <summary>
    /// The jobs of the main window, run as MainView joins them, against the stand-in runtime that
    /// holds no container.
    /// </summary>
    public class MainViewTests : IDisposable
    {
        private readonly ITextSink _savedLog = Program.Services.Log;

        public void Dispose()
        {
            Program.Services.Log = _savedLog;
        }

        /// <summary>
        /// The file name carries the current day in yy-MM-dd form, so it is worked out again on
        /// every read.
        /// </summary>
        private static string LogFileName => Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
            "LicenseManager",
            "log-" + DateTime.Now.ToString("yy-MM-dd") + ".txt");

        /// <summary>
        /// Returns empty text when no file exists yet, so the starting length becomes zero.
        /// </summary>
        private static string ReadLogFile() => File.Exists(LogFileName) ? File.ReadAllText(LogFileName) : string.Empty;

        /// <summary>
        /// Shows the window in normal mode and waits for its first listing to end.
        /// </summary>
        private static async Task<MainView> ShowNormalAsync()
        {
            var view = new MainView(new MainViewConfig(DisplayMode.Normal));
            view.Show();
            await UiThread.WaitUntil(() => !ProgressForm.IsProgressShown);
            return view;
        }

        [Theory]
        [InlineData(DisplayMode.Passive)]
        [InlineData(DisplayMode.Quiet)]
        public void HiddenModeSynchronizesAndClosesByItself(DisplayMode mode)
        {
            // The file's length before the run marks where this test's lines begin; the Substring
            // after the run keeps only the new text.
            int logStart = ReadLogFile().Length;

            UiThread.Run(async () =>
            {
                var view = new MainView(new MainViewConfig(mode));
                bool closed = false;
                view.FormClosed += (s, e) => closed = true;
                view.Show();

                // In these modes the window synchronises and closes without any input, so the test
                // only waits for FormClosed.
                await UiThread.WaitUntil(() => closed);
                view.Dispose();
            });

            string log = ReadLogFile().Substring(logStart);
            Assert.Contains("Display-Mode: " + mode, log);
            Assert.Contains(IZResourceManager.GetString("LicenseManager.SynchronizingCompleted"), log);
        }

        [Fact]
        public void NormalModeListsTheContainersAndRefreshListsThemAgain()
        {
            UiThread.Run(async () =>
            {
                MainView view = await ShowNormalAsync();
                var containerList = view.ViewModel.ContainerList;
                Assert.True(view.Visible);
                Assert.Empty(containerList.Containers);

                bool listed = false;
                // A PropertyChanged for Containers shows that the list was rebuilt, even though it
                // stays empty.
                containerList.PropertyChanged += (s, e) => listed |= e.PropertyName == nameof(containerList.Containers);
                await containerList.UpdateContainersOrShowErrorAsync();

                Assert.True(listed);
                Assert.Empty(containerList.Containers);
                view.Close();
            });
        }

        [Fact]
        public void SynchronizeFindsNoContainerAndCompletes()
        {
            UiThread.Run(async () =>
            {
                MainView view = await ShowNormalAsync();
                var log = new CollectingTextSink();
                Program.Services.Log = log;

                await view.ViewModel.ContainerList.SynchronizeContainersOrShowErrorAsync();

                // Zero containers, because the runtime holds none.
                Assert.Contains(string.Format(IZResourceManager.GetString("LicenseManager.X0ContainersFound"), 0), log.Text);
                Assert.Contains(IZResourceManager.GetString("LicenseManager.SynchronizingCompleted"), log.Text);
                view.Close();
            });
        }

        [Fact]
        public void DeleteExpiredLicensesCompletes()
        {
            UiThread.Run(async () =>
            {
                MainView view = await ShowNormalAsync();
                var log = new CollectingTextSink();
                Program.Services.Log = log;

                // What runs once the question is answered with Yes.
                await view.ViewModel.ContainerList.DeleteExpiredLicensesAsync();

                Assert.Contains(IZResourceManager.GetString("LicenseManager.DeletingExpiredLicensesCompleted"), log.Text);
                view.Close();
            });
        }

        [Fact]
        public void LogLinesReachThePaneAndTheFile()
        {
            // A GUID makes the line unique, so finding it in the shared daily file shows that this
            // run wrote it.
            string marker = "log line " + Guid.NewGuid();
            UiThread.Run(async () =>
            {
                MainView view = await ShowNormalAsync();

                Program.Services.Log.AppendLine(marker);

                // Single() requires the window to hold exactly one TextBox, the log pane.
                TextBox pane = Descendants(view).OfType<TextBox>().Single();
                Assert.Contains(marker, pane.Text);
                view.Close();
            });

            // Checked after Run returns, once the window has closed.
            Assert.Contains(marker, ReadLogFile());
        }

        /// <summary>
        /// Depth-first walk over every nested control, each parent before its children.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<Control> Descendants(Control control)
        {
            foreach (Control child in control.Controls)
            {
                yield return child;
                foreach (Control grandChild in Descendants(child))
                {
                    yield return grandChild;
                }
            }
        }
    }
}
