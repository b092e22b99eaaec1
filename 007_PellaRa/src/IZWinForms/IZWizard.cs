using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace IZWinForms
{
    /// <summary>
    /// A wizard control: it shows one of its pages at a time above a row of Back, Next and Cancel
    /// buttons. The pages are its child controls and are listed in Pages; that order presets the
    /// page each CloseFromNext / CloseFromBack handler may replace.
    /// </summary>
    public class IZWizard : UserControl
    {
        /// <summary>
        /// The pages of a wizard, in their order.
        /// </summary>
        public class PageCollection : Collection<IZWizardPage>
        {
            public void AddRange(IZWizardPage[] _pages)
            {
                foreach (IZWizardPage page in _pages)
                    Add(page);
            }
        }

        private readonly PageCollection m_colPages = new PageCollection();
        private IZWizardPage m_pageActive;

        private Panel pnlButtons;
        private Button btnBack;
        private Button btnNext;
        private Button btnCancel;

        public IZWizard()
        {
            InitializeComponent();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public PageCollection Pages
        {
            get { return m_colPages; }
        }

        [DefaultValue(true)]
        public bool BackEnabled
        {
            get { return btnBack.Enabled; }
            set { btnBack.Enabled = value; }
        }

        [DefaultValue(true)]
        public bool NextEnabled
        {
            get { return btnNext.Enabled; }
            set { btnNext.Enabled = value; }
        }

        /// <summary>
        /// Shows the page and hides all others. The page's data is not touched here.
        /// </summary>
        public void ActivatePage(IZWizardPage _page)
        {
            if (_page == null)
                return;

            if (!Controls.Contains(_page))
                Controls.Add(_page);

            foreach (IZWizardPage page in m_colPages)
            {
                if (page != _page)
                    page.Visible = false;
            }

            m_pageActive = _page;
            _page.Dock = DockStyle.Fill;
            _page.Visible = true;
            _page.BringToFront();
            pnlButtons.SendToBack();

            btnNext.Enabled = true;
            btnNext.Text = _page.IsFinishPage ? "Finish" : "Next >";
            _page.Focus();
        }

        /// <summary>
        /// Leaves the active page backwards: its CloseFromBack handler gets the page before it in
        /// Pages and may replace it; the page it leaves is shown and filled.
        /// </summary>
        public void Back()
        {
            IZWizardPage page = m_pageActive;
            if (page == null)
                return;

            int i = m_colPages.IndexOf(page);
            IZWizardPage pagePreset = (i > 0) ? m_colPages[i - 1] : null;

            IZWizardPage pageBack = page.RaiseCloseFromBack(pagePreset);
            if (pageBack == null || pageBack == page)
                return;

            ActivatePage(pageBack);
            pageBack.DataToPresentation();
        }

        /// <summary>
        /// Leaves the active page forwards: the page checks and stores its data; on a finish page
        /// the wizard then ends, otherwise the CloseFromNext handler gets the page after it in
        /// Pages and may replace it, and that page is shown and filled.
        /// </summary>
        public void Next()
        {
            IZWizardPage page = m_pageActive;
            if (page == null)
                return;

            if (page.IsFinishPage)
            {
                Finish();
                return;
            }

            if (!page.IsDataValid())
                return;
            if (!page.PresentationToData())
                return;

            int i = m_colPages.IndexOf(page);
            IZWizardPage pagePreset = (i >= 0 && i < m_colPages.Count - 1) ? m_colPages[i + 1] : null;

            IZWizardPage pageNext = page.RaiseCloseFromNext(pagePreset);
            if (pageNext == null || pageNext == page)
                return;

            ActivatePage(pageNext);
            pageNext.DataToPresentation();
        }

        /// <summary>
        /// Checks and stores the data of the active page and closes the form with OK. A finish page
        /// has no successor, so no CloseFromNext is raised.
        /// </summary>
        public void Finish()
        {
            IZWizardPage page = m_pageActive;
            if (page != null)
            {
                if (!page.IsDataValid())
                    return;
                if (!page.PresentationToData())
                    return;
            }

            CloseForm(DialogResult.OK);
        }

        /// <summary>
        /// Closes the form with Cancel; nothing of the active page is stored.
        /// </summary>
        public void Cancel()
        {
            CloseForm(DialogResult.Cancel);
        }

        private void CloseForm(DialogResult _result)
        {
            Form frm = FindForm();
            if (frm == null)
                return;

            frm.DialogResult = _result;
            if (!frm.Modal)
                frm.Close();
        }

        private void btnBack_Click(object _sender, EventArgs _e)
        {
            Back();
        }

        private void btnNext_Click(object _sender, EventArgs _e)
        {
            Next();
        }

        private void btnCancel_Click(object _sender, EventArgs _e)
        {
            Cancel();
        }

        private void InitializeComponent()
        {
            this.pnlButtons = new Panel();
            this.btnBack = new Button();
            this.btnNext = new Button();
            this.btnCancel = new Button();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnCancel.Location = new Point(372, 10);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(88, 25);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // btnNext
            // 
            this.btnNext.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnNext.Location = new Point(274, 10);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new Size(88, 25);
            this.btnNext.TabIndex = 1;
            this.btnNext.Text = "Next >";
            this.btnNext.Click += new EventHandler(this.btnNext_Click);
            // 
            // btnBack
            // 
            this.btnBack.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnBack.Location = new Point(180, 10);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new Size(88, 25);
            this.btnBack.TabIndex = 0;
            this.btnBack.Text = "< Back";
            this.btnBack.Click += new EventHandler(this.btnBack_Click);
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnBack);
            this.pnlButtons.Controls.Add(this.btnNext);
            this.pnlButtons.Controls.Add(this.btnCancel);
            this.pnlButtons.Dock = DockStyle.Bottom;
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new Size(470, 45);
            this.pnlButtons.TabIndex = 100;
            // 
            // IZWizard
            // 
            this.Controls.Add(this.pnlButtons);
            this.Name = "IZWizard";
            this.Size = new Size(470, 400);
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
