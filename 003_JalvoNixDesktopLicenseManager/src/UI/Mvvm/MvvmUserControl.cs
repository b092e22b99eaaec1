/*
 * Base user control with the same setup hooks as the form base, run at most once per instance,
 * plus teardown hooks run from Dispose.
 */
using System;
using System.Windows.Forms;

namespace JalvoNix.Desktop.LicenseManager.UI.Mvvm
{
    public partial class MvvmUserControl : UserControl
    {
        public MvvmUserControl()
        {
        }

        private bool _firstLoaded;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (DesignMode)
                return;

            // Stops a second OnLoad from adding bindings and subscriptions twice.
            if (_firstLoaded)
                return;

            _firstLoaded = true;

            InitializeViewModel();
            InitializeBindings();
            SubscribeEvents();
            OnFirstLoaded();
        }

        protected override void Dispose(bool disposing)
        {
            // These hooks run on every Dispose call, for either value of disposing, and
            // UnsubscribeEvents runs even if the control never loaded.
            OnDisposing();
            UnsubscribeEvents();
            base.Dispose(disposing);
            OnDisposed();
        }

        protected virtual void InitializeViewModel() { }

        protected virtual void InitializeBindings() { }

        protected virtual void OnFirstLoaded() { }

        protected virtual void SubscribeEvents() { }

        protected virtual void UnsubscribeEvents() { }

        protected virtual void OnDisposing() { }

        protected virtual void OnDisposed() { }
    }
}
