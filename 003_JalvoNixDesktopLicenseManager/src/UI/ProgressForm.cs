/*
 * Shows one shared progress window, owned by the main view, for any number of overlapping
 * operations, which a static counter tracks. Each ShowProgress should be paired with a
 * HideProgress. The window opens when the count reaches 1 and closes when it returns to 0, and
 * IsProgressShownChanged is raised with a null sender at both transitions.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace JalvoNix.Desktop.LicenseManager.UI
{
    public partial class ProgressForm : Form
    {
        public ProgressForm()
        {
            InitializeComponent();
        }

        private static int _progressCounter;

        private static ProgressForm _progressForm;

        public static bool IsProgressShown { get { return _progressCounter > 0; } }

        public static event EventHandler IsProgressShownChanged;

        public static Form MainView => Program.Services.MainView;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (DesignMode)
                return;

            InitializeLocation();
            Text = Application.ProductName;
        }

        private void InitializeLocation()
        {
            var mainView = MainView;

            // Centers the form over the main view: a main view 800 wide at left 100 and a form 300
            // wide give (800 - 300) / 2 + 100 = 350.
            var left = (mainView.Width - Width) / 2 + mainView.Left;
            var top = (mainView.Height - Height) / 2 + mainView.Top;

            Location = new Point(left, top);
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        internal static void ShowProgress(string status = null)
        {
            _progressCounter++;
            UpdateProgress(status);
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        internal static void HideProgress()
        {
            _progressCounter--;
            // Clamping at zero means an extra HideProgress does no harm, and the next ShowProgress
            // opens the window again.
            if (_progressCounter < 0)
                _progressCounter = 0;

            UpdateProgress();
        }

        private static void UpdateProgress(string status = null)
        {
            if (_progressForm != null)
            {
                if (_progressCounter == 0)
                {
                    _progressForm?.Close();
                    _progressForm?.Dispose();
                    _progressForm = null;

                    IsProgressShownChanged?.Invoke(null, EventArgs.Empty);
                }

                // Trace: Show("A") makes the count 1 and shows "A..."; Show("B") makes it 2 and
                // shows "B..."; Hide makes it 1 and clears the label because it passes no status;
                // a second Hide closes the window.
                UpdateStatus(status);
            }
            else if (_progressCounter == 1)
            {
                _progressForm = new ProgressForm();
                _progressForm.Owner = MainView;
                _progressForm.Show(MainView);
                UpdateStatus(status);
                IsProgressShownChanged?.Invoke(null, EventArgs.Empty);
            }
        }

        private static void UpdateStatus(string status)
        {
            if (_progressForm == null)
                return;

            if (status != null)
                status += @"...";

            _progressForm.statusDisplay.Text = status ?? String.Empty;
        }
    }
}
