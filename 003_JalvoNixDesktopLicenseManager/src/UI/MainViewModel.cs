/*
 * Holds the container list view model that MainView assigns, and through which the main window
 * reaches it.
 */
using JalvoNix.Desktop.LicenseManager.UI.ContainerList;

namespace JalvoNix.Desktop.LicenseManager.UI
{
    internal class MainViewModel
    {
        #region Constructors
        public MainViewModel()
        {
        }
        #endregion

        #region Properties
        internal ContainerListViewModel ContainerList { get; set; }
        #endregion
    }
}
