using System.Windows.Forms;

namespace IZLocalization
{
    /// <summary>
    /// The message boxes of the JalvoNix programs: all carry the same title.
    /// </summary>
    public static class IZErrorManager
    {
        public static string MessageBoxTitle => "JalvoNix";

        public static void ShowErrorMessageBox(string _strMessage)
        {
            MessageBox.Show(_strMessage, MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void ShowErrorMessageBox(IWin32Window _owner, string _strMessage)
        {
            MessageBox.Show(_owner, _strMessage, MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void ShowInformationMessageBox(string _strMessage)
        {
            MessageBox.Show(_strMessage, MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>Asks a Yes/No question; returns DialogResult.Yes or DialogResult.No.</summary>
        public static DialogResult ShowQuestionMessageBox(string _strQuestion)
        {
            return MessageBox.Show(_strQuestion, MessageBoxTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }
    }
}
