using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace PellaRa.Tests
{
    /// <summary>
    /// The user in front of the host window. Every controller call runs on the one UI thread, as in
    /// the host; the dialogs it opens are answered there, in order, by the answers the test gives. A dialog that opens when no answer is left is cancelled and noted.
    /// </summary>
    internal static class HostUser
    {
        private static readonly Queue<Action<Form>> s_queAnswers = new Queue<Action<Form>>();
        private static System.Windows.Forms.Timer s_timer;
        private static Form s_frmSeen;

        /// <summary>
        /// The dialogs answered during the last <see cref="Run{T}"/>, by type name; "unexpected "
        /// before the name of a dialog that was cancelled for want of an answer.
        /// </summary>
        public static List<string> Dialogs { get; } = new List<string>();

        /// <summary>
        /// Runs a host call on the UI thread, the user answering its dialogs with the given answers.
        /// </summary>
        public static T Run<T>(Func<T> _call, params Action<Form>[] _answers)
        {
            T result = default(T);
            UiThread.Run(() =>
            {
                if (s_timer == null)
                {
                    s_timer = new System.Windows.Forms.Timer { Interval = 200 };
                    s_timer.Tick += Timer_Tick;
                    s_timer.Start();
                }
                Dialogs.Clear();
                s_queAnswers.Clear();
                foreach (Action<Form> answer in _answers)
                    s_queAnswers.Enqueue(answer);
                result = _call();
            }, 90);
            return result;
        }

        public static void Run(Action _call, params Action<Form>[] _answers)
        {
            Run(() => { _call(); return true; }, _answers);
        }

        private static void Timer_Tick(object _sender, EventArgs _e)
        {
            // The dialog on top, answered once seen on two ticks (its Load and Shown have run).
            Form frm = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
            if (frm == null || frm != s_frmSeen)
            {
                s_frmSeen = frm;
                return;
            }
            s_frmSeen = null;

            Action<Form> answer;
            if (s_queAnswers.Count > 0)
            {
                answer = s_queAnswers.Dequeue();
                Dialogs.Add(frm.GetType().Name);
            }
            else
            {
                answer = Press(DialogResult.Cancel);
                Dialogs.Add("unexpected " + frm.GetType().Name);
            }
            // Answered after the tick returns: a click may open the next dialog itself.
            frm.BeginInvoke(new Action(() => answer(frm)));
        }

        public static IEnumerable<Control> Controls(Control _ctl)
        {
            foreach (Control ctl in _ctl.Controls)
            {
                yield return ctl;
                foreach (Control ctlChild in Controls(ctl))
                    yield return ctlChild;
            }
        }

        /// <summary>Clicks the dialog's button of that name.</summary>
        public static Action<Form> Click(string _strButton)
        {
            return frm => Controls(frm).OfType<Button>().Single(b => b.Name == _strButton).PerformClick();
        }

        /// <summary>Clicks the button that gives the result, or closes the dialog with it.</summary>
        public static Action<Form> Press(DialogResult _result)
        {
            return frm =>
            {
                Button btn = Controls(frm).OfType<Button>().FirstOrDefault(b => b.DialogResult == _result);
                if (btn != null)
                    btn.PerformClick();
                else
                    frm.DialogResult = _result;
            };
        }

        /// <summary>Types a text into the box of that name, then clicks the button.</summary>
        public static Action<Form> Enter(string _strTextBox, string _strText, string _strButton)
        {
            return frm =>
            {
                Controls(frm).Single(c => c.Name == _strTextBox).Text = _strText;
                Click(_strButton)(frm);
            };
        }
    }
}
