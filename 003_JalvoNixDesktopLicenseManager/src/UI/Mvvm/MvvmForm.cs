/*
 * Base form that runs its derived class's setup hooks after the base Load handling, in the order
 * view model, bindings, event subscriptions, first-load work, and that unsubscribes when the form
 * closes. In the designer no hook runs.
 */
using System;
using System.Windows.Forms;

namespace JalvoNix.Desktop.LicenseManager.UI.Mvvm
{
    public partial class MvvmForm : Form
    {
        public MvvmForm()
        {
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (DesignMode)
                return;

            InitializeViewModel();
            InitializeBindings();
            SubscribeEvents();
            OnFirstLoaded();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            UnsubscribeEvents();
            base.OnFormClosed(e);
        }

        protected virtual void InitializeViewModel() { }

        protected virtual void InitializeBindings() { }

        protected virtual void OnFirstLoaded() { }

        protected virtual void SubscribeEvents() { }

        protected virtual void UnsubscribeEvents() { }
    }
}
