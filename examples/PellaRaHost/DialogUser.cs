using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace PellaRaHost
{
    /// <summary>
    /// The user in front of the host window: answers the dialogs the controller opens, one answer
    /// per dialog in the order given on the command line, and prints what each dialog shows.
    /// An answer is a DialogResult (OK, Cancel, Ignore, Yes, No…: the button of that result, or the
    /// dialog's btn&lt;Answer&gt;, or else the result set on the dialog), the name of a button
    /// (e.g. btnEditSql), or input before it: "etfPassword=secret&&OK" types into the text box first.
    /// </summary>
    internal sealed class DialogUser
    {
        private readonly Queue<string> m_queAnswers;
        private readonly Timer m_timer = new Timer { Interval = 250 };
        private Form m_frmSeen;

        public DialogUser(IEnumerable<string> _answers)
        {
            m_queAnswers = new Queue<string>(_answers);
            m_timer.Tick += Timer_Tick;
            if (m_queAnswers.Count > 0)
                m_timer.Start();
        }

        private void Timer_Tick(object _sender, EventArgs _e)
        {
            // The dialog on top: the last visible modal form. It is answered once it has been seen on
            // two ticks, so that its Load and Shown handlers have run.
            Form frm = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
            if (frm == null || frm != m_frmSeen)
            {
                m_frmSeen = frm;
                return;
            }
            m_frmSeen = null;
            if (m_queAnswers.Count == 0)
                return;

            string strAnswer = m_queAnswers.Dequeue();
            Print(frm);
            Console.WriteLine("  user answers: " + strAnswer);
            // Clicked after the tick returns: a button may open the next dialog itself.
            frm.BeginInvoke(new Action(() => Answer(frm, strAnswer)));
        }

        private static void Print(Form _frm)
        {
            Console.WriteLine("dialog {0} \"{1}\"", _frm.GetType().Name, _frm.Text);
            foreach (Control ctl in AllControls(_frm))
            {
                if (ctl is Form)
                    Console.WriteLine("  panel {0} \"{1}\"", ctl.GetType().Name, ctl.Text);
                else if ((ctl is TextBox && !((TextBox)ctl).UseSystemPasswordChar && ((TextBox)ctl).PasswordChar == '\0' || ctl is Label)
                         && ctl.Visible && ctl.Text.Trim().Length > 0)
                    Console.WriteLine("  {0}: {1}", ctl.Name, ctl.Text.Replace("\r\n", " ").Replace("\n", " "));
            }
        }

        private static void Answer(Form _frm, string _strAnswer)
        {
            foreach (string strStep in _strAnswer.Split(new[] { "&&" }, StringSplitOptions.None))
            {
                int iEquals = strStep.IndexOf('=');
                if (iEquals > 0)
                {
                    Find(_frm, strStep.Substring(0, iEquals)).Text = strStep.Substring(iEquals + 1);
                    continue;
                }

                DialogResult result;
                bool fResult = Enum.TryParse(strStep, out result);
                Button btn = Find(_frm, strStep) as Button ?? Find(_frm, "btn" + strStep) as Button
                    ?? AllControls(_frm).OfType<Button>().FirstOrDefault(b => fResult && b.DialogResult == result);
                if (btn != null)
                    btn.PerformClick();
                else
                    _frm.DialogResult = result;
            }
        }

        private static Control Find(Form _frm, string _strName)
        {
            return AllControls(_frm).FirstOrDefault(c => c.Name == _strName);
        }

        private static IEnumerable<Control> AllControls(Control _ctl)
        {
            foreach (Control ctl in _ctl.Controls)
            {
                yield return ctl;
                foreach (Control ctlChild in AllControls(ctl))
                    yield return ctlChild;
            }
        }
    }
}
