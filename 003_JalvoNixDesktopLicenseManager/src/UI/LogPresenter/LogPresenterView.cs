/*
 * A read-only text box that also acts as a log sink. On first load it pairs itself with a file
 * sink in an AggregatedTextSink and installs that as Program.Services.Log. Append, AppendLine and
 * Clear may be called from any thread; calls off the UI thread go through Invoke, which blocks
 * until the control has applied them. The toolbar's clear button is enabled only while the box
 * holds text.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using JalvoNix.Desktop.LicenseManager.UI.Mvvm;
using JalvoNix.Desktop.LicenseManager.Wibu.Handlers;

namespace JalvoNix.Desktop.LicenseManager.UI.LogPresenter
{
    public partial class LogPresenterView : MvvmUserControl, ITextSink
    {
        public LogPresenterView()
        {
            ViewModel = MvvmUtils.CreateViewModel<LogPresenterViewModel>();

            InitializeComponent();
        }

        internal LogPresenterViewModel ViewModel { get; }

        protected override void OnFirstLoaded()
        {
            base.OnFirstLoaded();

            InitializeServices();
            EnableUI();
        }

        private void EnableUI()
        {
            clearTextToolStripButton.Enabled = textBox1.TextLength > 0;
        }

        protected override void SubscribeEvents()
        {
            textBox1.TextChanged += TextBox1_TextChanged;
            clearTextToolStripButton.Click += ClearTextToolStripButton_Click;
        }

        private void InitializeServices()
        {
            // The file sink gets Program.Now as a delegate rather than a fixed time value.
            var fileSink = new FileTextSink(() => Program.Now);

            // The sink is installed only here, so log writes made before the first load do not
            // reach this view.
            Program.Services.Log = new AggregatedTextSink(new ITextSink[] { this, fileSink });
        }

        private void AppendCore(string text)
        {
            if (text != null)
                textBox1.AppendText(text);
        }

        private void AppendLineCore(string text)
        {
            // This goes through the public Append, which is already on the UI thread here; a null
            // text is skipped, but the newline is still added.
            Append(text);
            Append(Environment.NewLine);

            // Moving the caret to the end and scrolling to it keeps the newest line visible.
            textBox1.SelectionStart = textBox1.TextLength;
            textBox1.ScrollToCaret();
        }

        private void ClearCore()
        {
            textBox1.Clear();
        }

        private void TextBox1_TextChanged(object sender, EventArgs e)
        {
            EnableUI();
        }

        private void ClearTextToolStripButton_Click(object sender, EventArgs e)
        {
            textBox1.Clear();
        }

        public void Append(string text)
        {
            if (InvokeRequired)
                Invoke(new Action(() => AppendCore(text)));
            else
                AppendCore(text);
        }

        public void AppendLine(string text)
        {
            if (InvokeRequired)
                Invoke(new Action(() => AppendLineCore(text)));
            else
                AppendLineCore(text);
        }

        public void Clear()
        {
            if (InvokeRequired)
                Invoke(new Action(ClearCore));
            else
                ClearCore();
        }
    }
}
