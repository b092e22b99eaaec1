/*
 * Adds a per-container callback that decides whether a downloaded update is applied; left unset or
 * set to null, it approves every container.
 */
using System;

namespace JalvoNix.Desktop.LicenseManager.Wibu.Handlers
{
    internal class SynchronizationHandlerConfig : AdvancedHandlerBaseConfig
    {
        private Func<string, bool> _confirmUpdate;

        public Func<string, bool> ConfirmUpdate
        {
            get { return _confirmUpdate ?? (_confirmUpdate = (containerSerial) => true); }
            set { _confirmUpdate = value; }
        }
    }
}
