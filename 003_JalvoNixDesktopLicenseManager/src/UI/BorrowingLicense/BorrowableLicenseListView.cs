/*
 * Shows BorrowableLicenseListViewModel.Items in a read-only grid that allows one selected row at a
 * time. Each selection change writes the selected item back to the view model as CurrentItem.
 */
using System;
using System.Windows.Forms;
using JalvoNix.Desktop.LicenseManager.UI.Mvvm;

namespace JalvoNix.Desktop.LicenseManager.UI.BorrowingLicense
{
    public partial class BorrowableLicenseListView : MvvmUserControl
    {
        public BorrowableLicenseListView()
        {
            this.ViewModel = MvvmUtils.CreateViewModel<BorrowableLicenseListViewModel>();
            this.InitializeComponent();
        }

        internal BorrowableLicenseListViewModel ViewModel { get; }

        protected override void InitializeViewModel()
        {
            this.ViewModel.Initialize();
        }

        protected override void InitializeBindings()
        {
            this.itemsBindingSource.DataSource = this.ViewModel.Items;
        }

        protected override void UnsubscribeEvents()
        {
        }

        protected override void SubscribeEvents()
        {
            this.dataGridView1.SelectionChanged += this.DataGridView1_SelectionChanged;
        }

        private void DataGridView1_SelectionChanged(object sender, EventArgs e)
        {
            // CurrentRow is null when the grid is empty, and the cast yields null for any other
            // row object, so CurrentItem becomes null in both cases.
            this.ViewModel.CurrentItem = this.dataGridView1.CurrentRow?.DataBoundItem as BorrowableLicenseListItem;
        }
    }
}
