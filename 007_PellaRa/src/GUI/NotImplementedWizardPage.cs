/*
 * Shows a wizard page made of a single header with a fixed title, description and image, and
 * otherwise does no work. InitData keeps the business object when it is an IConnectManager. The
 * validation and both transfer overrides always return true.
 */
using System.ComponentModel;

using PellaRa.DataLayer;

namespace PellaRa.GUI
{
	public class NotImplementedWizardPage : IZWinForms.IZWizardPage
	{
        IConnectManager m_mngrConnect;

        private System.ComponentModel.IContainer components = null;
        private IZWinForms.IZWizardHeader wzhNotImplemented;

        #region constructor
        public NotImplementedWizardPage()
		{
            // This call is required by the Windows Form Designer.
            InitializeComponent();
		}
        #endregion constructor

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer-created components are released only on an explicit Dispose call, not when
            // disposing is false as in a finalizer run.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion Dispose

        #region Component Designer generated code
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(NotImplementedWizardPage));
            this.wzhNotImplemented = new IZWinForms.IZWizardHeader();
            this.SuspendLayout();
            // 
            // wzhNotImplemented
            // 
            this.wzhNotImplemented.BackColor = System.Drawing.SystemColors.Control;
            this.wzhNotImplemented.CausesValidation = false;
            this.wzhNotImplemented.Description = "Es dauert nur noch einen winzigen Augenblick!";
            this.wzhNotImplemented.Image = PellaRa.Properties.Resources.JalvoNix_Logo_2011_150px;
            resources.ApplyResources(this.wzhNotImplemented, "wzhNotImplemented");
            this.wzhNotImplemented.Name = "wzhNotImplemented";
            this.wzhNotImplemented.Title = "Funktionalität leider noch nicht implementiert";
            // 
            // NotImplementedWizardPage
            // 
            this.Controls.Add(this.wzhNotImplemented);
            this.Name = "NotImplementedWizardPage";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }
        #endregion Component Designer generated code

       #region IZDBLogin
        public override void InitData(object _objBusiness)
        {
            // The as cast leaves the field null instead of throwing when the business object is
            // not an IConnectManager.
            m_mngrConnect = _objBusiness as IConnectManager;
        }

        public override bool IsDataValid()
        {
            return true;
        }

        public override bool DataToPresentation()
        {
            return true;
        }
        public override bool PresentationToData()
        {
            return true;
        }

        /// <summary>
        /// Lets the owner read or replace the connect manager directly, without going through
        /// InitData.
        /// </summary>
        public IConnectManager ConnectManager
        {
            get {return m_mngrConnect;}
            set {m_mngrConnect = value;}
        }
        #endregion IZDBLogin
	}
}
