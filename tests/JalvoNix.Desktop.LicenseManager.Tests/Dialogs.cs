using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace JalvoNix.Desktop.LicenseManager.Tests
{
    /// <summary>
    /// Plays the user's part in a modal dialog: once a form of the given type is shown, the steps
    /// run on the UI thread inside the dialog's message loop.
    /// </summary>
    internal static class Dialogs
    {
        public static Task Drive<TForm>(Func<TForm, Task> steps) where TForm : Form
        {
            var result = new TaskCompletionSource<bool>();
            var timer = new Timer { Interval = 100 };
            timer.Tick += async (s, e) =>
            {
                TForm form = Application.OpenForms.OfType<TForm>().FirstOrDefault(f => f.Visible);
                if (form == null)
                {
                    return;
                }

                timer.Dispose();
                try
                {
                    await steps(form);
                    result.SetResult(true);
                }
                catch (Exception ex)
                {
                    // Closes the dialog, so the modal call returns and the test sees the failure.
                    form.DialogResult = DialogResult.Abort;
                    result.SetException(ex);
                }
            };
            timer.Start();
            return result.Task;
        }
    }

    /// <summary>
    /// Answers every message box that Mono's WinForms opens while it lives, and keeps their texts.
    /// </summary>
    internal sealed class MessageBoxes : IDisposable
    {
        private readonly Timer _timer = new Timer { Interval = 100 };
        private readonly DialogResult _answer;

        public MessageBoxes(DialogResult answer)
        {
            _answer = answer;
            _timer.Tick += Timer_Tick;
            _timer.Start();
        }

        public List<string> Texts { get; } = new List<string>();

        private void Timer_Tick(object sender, EventArgs e)
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                if (text != null && form.Visible && form.DialogResult == DialogResult.None)
                {
                    Texts.Add((string)text.GetValue(form));
                    form.DialogResult = _answer;
                }
            }
        }

        public void Dispose()
        {
            _timer.Dispose();
        }
    }
}
