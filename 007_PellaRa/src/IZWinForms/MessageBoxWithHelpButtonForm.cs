/*
 * Shows a given message with an information icon under the shared message box title. OK, Enter and
 * Escape all close it with OK, and the help button opens the help file.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using IZLocalization;

namespace IZWinForms
{
    /// <summary>
    /// A message box with an information icon, an OK button and a Help button that opens the
    /// help topic of the message.
    /// </summary>
    public class MessageBoxWithHelpButtonForm : Form
    {
        private PictureBox pbxIcon;
        private Label lblMessage;
        private Button btnOK;
        private Button btnHelp;

        public MessageBoxWithHelpButtonForm(string _strMessage)
        {
            InitializeComponent();
            Text = IZErrorManager.MessageBoxTitle;
            lblMessage.Text = _strMessage;
        }

        private void btnHelp_Click(object _sender, EventArgs _e)
        {
            // The topic is this form's type name as a page below the help folder.
            Help.ShowHelp(this, IZHelpManager.GetJalvoNixHelpFileName(true),
                          IZHelpManager.GetJalvoNixHelpKeyword(typeof(MessageBoxWithHelpButtonForm)));
        }

        private void InitializeComponent()
        {
            this.pbxIcon = new PictureBox();
            this.lblMessage = new Label();
            this.btnOK = new Button();
            this.btnHelp = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.pbxIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // pbxIcon
            // 
            this.pbxIcon.Image = SystemIcons.Information.ToBitmap();
            this.pbxIcon.Location = new Point(12, 12);
            this.pbxIcon.Name = "pbxIcon";
            this.pbxIcon.Size = new Size(32, 32);
            this.pbxIcon.TabStop = false;
            // 
            // lblMessage
            // 
            this.lblMessage.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lblMessage.Location = new Point(56, 12);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new Size(316, 86);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(196, 108);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(85, 25);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnHelp.Location = new Point(287, 108);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new Size(85, 25);
            this.btnHelp.TabIndex = 1;
            this.btnHelp.Text = "?";
            this.btnHelp.Click += new EventHandler(this.btnHelp_Click);
            // 
            // MessageBoxWithHelpButtonForm
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnOK;
            this.ClientSize = new Size(384, 145);
            this.Controls.Add(this.pbxIcon);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnHelp);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MessageBoxWithHelpButtonForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.pbxIcon)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
