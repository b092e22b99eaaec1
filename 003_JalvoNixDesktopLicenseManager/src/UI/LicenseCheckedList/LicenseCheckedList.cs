/*
 * Shows ticket licenses as a grid of check boxes and reports which ones the user ticked.
 * LicenseCheckedListViewModel owns a BindingList of per-license item view models, and the view
 * binds its grid to that list. Each check-box click is committed at once, which runs the item's
 * Checked setter, and the list's change notification then becomes ItemsChanged. Callers fill the
 * list with Update and read the ticked licenses back with GetCheckedItems.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using JalvoNix.Desktop.LicenseManager.UI.Mvvm;
using JalvoNix.Desktop.LicenseManager.Wibu;

// ReSharper disable InconsistentNaming

namespace JalvoNix.Desktop.LicenseManager.UI.LicenseCheckedList
{
    internal class LicenseCheckedItemViewModel : BindingBase
    {
        private bool _checked;

        internal LicenseCheckedItemViewModel(TicketLicense ticketLicense)
        {
            // A null license throws here, so LicenseName can read it without a check.
            TicketLicense = ticketLicense ?? throw new ArgumentNullException(nameof(ticketLicense));
        }

        [Browsable(false)] internal TicketLicense TicketLicense { get; }

        public string LicenseName => TicketLicense.Name;

        public bool Checked
        {
            get => _checked;
            set
            {
                // Raises the change even when the value is unchanged.
                _checked = value;
                OnPropertyChanged(nameof(Checked));
            }
        }
    }

    public partial class LicenseCheckedListView : MvvmUserControl
    {
        public LicenseCheckedListView()
        {
            ViewModel = MvvmUtils.CreateViewModel<LicenseCheckedListViewModel>();
            InitializeComponent();
        }

        // ReSharper disable once InconsistentNaming
        internal LicenseCheckedListViewModel ViewModel { get; }

        protected override void InitializeBindings()
        {
            bindingSource1.DataSource = ViewModel.Items;
            dataGridView1.DataBindings.Add(nameof(Enabled), ViewModel, nameof(ViewModel.Enabled));
        }

        protected override void SubscribeEvents()
        {
            dataGridView1.CurrentCellDirtyStateChanged += DataGridView1_CurrentCellDirtyStateChanged;
            dataGridView1.CurrentCellChanged += DataGridView1_CurrentCellChanged;
        }

        private void DataGridView1_CurrentCellChanged(object sender, EventArgs e)
        {
            // CurrentRow is null when the grid has no current cell, which clears CurrentItem.
            var curItem = (LicenseCheckedItemViewModel) dataGridView1.CurrentRow?.DataBoundItem;
            ViewModel.CurrentItem = curItem;
        }

        private void DataGridView1_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // Committing on the dirty state pushes each check-box toggle to Checked at once,
            // instead of only when the cell loses focus.
            if (dataGridView1.IsCurrentCellDirty)
                dataGridView1.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }
    }

    // ReSharper disable once InconsistentNaming
    internal class LicenseCheckedListViewModel : BindingBase
    {
        public event EventHandler ItemsChanged;

        public LicenseCheckedListViewModel()
        {
            Items = new BindingList<LicenseCheckedItemViewModel>();
            Items.ListChanged += Items_ListChanged;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        internal void Update(IEnumerable<TicketLicense> ticketLicenses)
        {
            // Events are off while the list is rebuilt, so bound controls get one reset rather
            // than one notification per item. An empty sequence leaves an empty list and still
            // raises ItemsChanged.
            Items.RaiseListChangedEvents = false;
            Items.Clear();

            ticketLicenses
                .Select(tl => new LicenseCheckedItemViewModel(tl))
                .ToList()
                .ForEach(it => Items.Add(it));

            Items.RaiseListChangedEvents = true;
            Items.ResetBindings();

            ItemsChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Returns a read-only snapshot of the ticked licenses in list order; later toggles do not
        /// change it.
        /// </summary>
        internal IList<TicketLicense> GetCheckedItems() => Items.Where(it => it.Checked).Select(it => it.TicketLicense).ToList().AsReadOnly();

        private void Items_ListChanged(object sender, ListChangedEventArgs e)
        {
            // Only item changes to Checked count; list resets and other item changes are ignored.
            if ((e.ListChangedType == ListChangedType.ItemChanged) && (e.PropertyDescriptor.Name == nameof(LicenseCheckedItemViewModel.Checked)))
                ItemsChanged?.Invoke(this, EventArgs.Empty);
        }

        public BindingList<LicenseCheckedItemViewModel> Items { get; }

        public LicenseCheckedItemViewModel CurrentItem { get; set; }

        public bool Enabled => true;
    }
}
