/*
 * Ties views to view models. ShowDialog derives a form type from a view model's type name, builds
 * it around that instance and shows it modally. CreateViewModel constructs a view model and runs
 * its ISupportInitialize pair. The BindClick overloads route Click events to plain or async
 * actions.
 */
using System;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace JalvoNix.Desktop.LicenseManager.UI.Mvvm
{
    internal static class MvvmUtils
    {
        public static DialogResult ShowDialog(object viewModel)
        {
            if (viewModel == null)
                throw new ArgumentNullException("viewModel");

            // Every "ViewModel" in the full name is replaced by "View", so
            // ...DeactivatingLicense.DeactivateLicenseViewModel becomes
            // ...DeactivatingLicense.DeactivateLicenseView. Type.GetType with no assembly name
            // searches the calling assembly and mscorlib.
            Type viewType = Type.GetType(viewModel.GetType().FullName.Replace("ViewModel", "View"));

            // NonPublic lets an internal constructor that takes the view model match, and the
            // using block disposes the form once the dialog closes.
            using (Form view = (Form)Activator.CreateInstance(viewType, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { viewModel }, System.Globalization.CultureInfo.CurrentUICulture))
                return view.ShowDialog();
        }

        public static TViewModel CreateViewModel<TViewModel>() where TViewModel : new()
        {
            var viewModel = new TViewModel();

            var initializable = viewModel as System.ComponentModel.ISupportInitialize;
            // BeginInit and EndInit run back to back, and only for view models that implement
            // ISupportInitialize.
            initializable?.BeginInit();

            initializable?.EndInit();

            return viewModel;
        }

        public static void BindClick(ToolStripItem source, Action action)
        {
            source.Click += (s, e) => action();
        }

        public static void BindClick(ToolStripItem source, Func<Task> action)
        {
            // The Func<Task> overloads attach async void lambdas, so an exception from the awaited
            // task is rethrown from the event handler rather than returned to the caller of
            // BindClick.
            source.Click += async (s, e) => await action();
        }

        public static void BindClick(ToolStripButton source, Action action)
        {
            source.Click += (s, e) => action();
        }

        public static void BindClick(ToolStripButton source, Func<Task> action)
        {
            source.Click += async (s, e) => await action();
        }

        public static void BindClick(Button source, Action action)
        {
            source.Click += (s, e) => action();
        }

        public static void BindClick(Button source, Func<Task> action)
        {
            source.Click += async (s, e) => await action();
        }
    }
}
