/*
 * A WPF user control that wraps a list box and copies its selection into a FilterListViewModel
 * held as the DataContext, which the ViewModel property reads and writes.
 */
using System.Windows.Controls;
using PrinoNex;

using PellaRa.GUI;

namespace SearchListBox
{
    /// <summary>
    /// Interaction logic for FilterListBoxControl
    /// </summary>
    public partial class FilterListBoxControl : UserControl
    {
        public FilterListBoxControl()
        {
            InitializeComponent();
        }

        public ListBox FilterListBox
        {
            get { return this.lbxFilter; }
        }

        #region DataContext Get-Set-Dependency

        public FilterListViewModel ViewModel
        {
            get
            {
                // Yields null when DataContext is not a FilterListViewModel.
                return this.DataContext as FilterListViewModel;
            }
            set
            {
                this.DataContext = value;
            }
        }

        #endregion DataContext Get-Set-Dependency

        #region Event handling

        private void lbxFilter_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Clearing first, then re-adding every selected item, keeps SelectedItems an exact
            // mirror of the list box selection after each change.
            this.ViewModel.SelectedItems.Clear();

            foreach (var o in this.lbxFilter.SelectedItems)
            {
                this.ViewModel.SelectedItems.Add(o as TableInfo);
            }
        }

        #endregion Event handling

    }


}
