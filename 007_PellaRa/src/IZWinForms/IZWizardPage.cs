using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace IZWinForms
{
    /// <summary>
    /// Handler of the page events. The handler may replace e.Page with the page to go to.
    /// </summary>
    public delegate void PageEventHandler(object sender, IZWizardPageEventArgs e);

    /// <summary>
    /// Carries the page the wizard goes to when the current page is left. The wizard presets it
    /// with the neighbour in its page order; a handler may set another page, or null to stay.
    /// </summary>
    public class IZWizardPageEventArgs : EventArgs
    {
        public IZWizardPageEventArgs(IZWizardPage _page)
        {
            Page = _page;
        }

        public IZWizardPage Page { get; set; }
    }

    /// <summary>
    /// One page of an IZWizard. Derived pages take their business object in InitData, fill their
    /// controls in DataToPresentation, check them in IsDataValid and store them in
    /// PresentationToData.
    /// </summary>
    public class IZWizardPage : UserControl
    {
        public IZWizardPage()
        {
        }

        /// <summary>
        /// Raised by the wizard when the user leaves the page with Back.
        /// </summary>
        [Category("Wizard")]
        public event PageEventHandler CloseFromBack;

        /// <summary>
        /// Raised by the wizard when the user leaves the page with Next, after the page data was
        /// checked and stored.
        /// </summary>
        [Category("Wizard")]
        public event PageEventHandler CloseFromNext;

        /// <summary>
        /// On a finish page Next ends the wizard instead of going on.
        /// </summary>
        [DefaultValue(false), Category("Wizard")]
        public bool IsFinishPage { get; set; }

        /// <summary>
        /// The wizard that holds this page, or null when the page stands on its own.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IZWizard Wizard
        {
            get { return Parent as IZWizard; }
        }

        /// <summary>
        /// Hands the page its business object.
        /// </summary>
        public virtual void InitData(object _objBusiness)
        {
        }

        /// <summary>
        /// Checks the input of the page; false keeps the wizard on this page.
        /// </summary>
        public virtual bool IsDataValid()
        {
            return true;
        }

        /// <summary>
        /// Fills the controls from the business object.
        /// </summary>
        public virtual bool DataToPresentation()
        {
            return true;
        }

        /// <summary>
        /// Stores the input in the business object; false keeps the wizard on this page.
        /// </summary>
        public virtual bool PresentationToData()
        {
            return true;
        }

        /// <summary>
        /// True when the page has nothing to ask in the current state and the chain passes it by.
        /// </summary>
        public virtual bool SkipPageInPageChain()
        {
            return false;
        }

        /// <summary>
        /// Moves the wizard on, as the Next button does.
        /// </summary>
        protected void Next()
        {
            IZWizard wizard = Wizard;
            if (wizard != null)
                wizard.Next();
        }

        /// <summary>
        /// Enables or disables the Next button of the wizard while this page is shown.
        /// </summary>
        protected void EnableNextButton(bool _fEnable)
        {
            IZWizard wizard = Wizard;
            if (wizard != null)
                wizard.NextEnabled = _fEnable;
        }

        internal IZWizardPage RaiseCloseFromBack(IZWizardPage _pagePreset)
        {
            IZWizardPageEventArgs e = new IZWizardPageEventArgs(_pagePreset);
            CloseFromBack?.Invoke(this, e);
            return e.Page;
        }

        internal IZWizardPage RaiseCloseFromNext(IZWizardPage _pagePreset)
        {
            IZWizardPageEventArgs e = new IZWizardPageEventArgs(_pagePreset);
            CloseFromNext?.Invoke(this, e);
            return e.Page;
        }
    }
}
