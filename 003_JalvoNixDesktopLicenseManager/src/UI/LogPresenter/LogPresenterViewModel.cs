/*
 * An empty view model; its parameterless constructor satisfies CreateViewModel's new() constraint.
 */
namespace JalvoNix.Desktop.LicenseManager.UI.LogPresenter
{
    internal class LogPresenterViewModel
    {
        public LogPresenterViewModel()
        {}
    }
}
