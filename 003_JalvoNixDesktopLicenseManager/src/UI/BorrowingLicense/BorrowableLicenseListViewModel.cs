/*
 * Keeps the full list of borrowable licenses and a filtered BindingList that the grid shows.
 * Update(remoteLicenses) replaces the full list, raises AllItemsChanged and then filters; Update()
 * alone only filters again, using the text that FilterFactory returns. CurrentItem is set from
 * outside and announced through PropertyChanged and CurrentItemChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using JalvoNix.Desktop.LicenseManager.UI.Mvvm;
using JalvoNix.Desktop.LicenseManager.Wibu;

namespace JalvoNix.Desktop.LicenseManager.UI.BorrowingLicense
{
    internal class BorrowableLicenseListViewModel : BindingBase
    {
        private BorrowableLicenseListItem _currentItem;
        /// <summary>
        /// Starts empty, so the Update call in Initialize leaves Items empty and AllItemsCount at
        /// 0.
        /// </summary>
        private List<BorrowableLicenseListItem> _allItems = new List<BorrowableLicenseListItem>();

        public BorrowableLicenseListViewModel()
        {
            this.Items = new BindingList<BorrowableLicenseListItem>();
        }

        public int AllItemsCount => this._allItems.Count;

        public Func<string> FilterFactory { get; set; }

        public event EventHandler AllItemsChanged;

        public event EventHandler ItemsChanged;

        public event EventHandler CurrentItemChanged;

        internal void Initialize()
        {
            this.Update();
        }

        internal void Update(IEnumerable<SystemLicense> remoteLicenses)
        {
            // ToList builds the wrappers once; each later filter pass reuses them.
            this._allItems = remoteLicenses.Select(rl => new BorrowableLicenseListItem(rl)).ToList();
            this.AllItemsChanged?.Invoke(this, EventArgs.Empty);
            this.Update();
        }

        /// <summary>
        /// Synchronized locks on this instance, so concurrent calls rebuild Items one after the
        /// other.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        internal void Update()
        {
            var items = this.FilterItems(this._allItems);

            // List events are switched off during the clear and refill, then one ResetBindings
            // makes the grid redraw once instead of once per item.
            this.Items.RaiseListChangedEvents = false;
            this.Items.Clear();

            foreach (var item in items)
            {
                this.Items.Add(item);
            }

            this.Items.RaiseListChangedEvents = true;
            this.Items.ResetBindings();

            this.ItemsChanged?.Invoke(this, EventArgs.Empty);
            this.UpdateButtons();
        }

        private IEnumerable<BorrowableLicenseListItem> FilterItems(IEnumerable<BorrowableLicenseListItem> items)
        {
            string filter = this.FilterFactory?.Invoke();
            
            // Filters shorter than two characters show everything: "a" keeps all rows, while "ab"
            // keeps only names that contain "ab".
            if (filter == null || filter.Length < 2)
            {
                return items;
            }

            return items.Where(it => this.IsVisible(it, filter));
        }

        private bool IsVisible(BorrowableLicenseListItem item, string filter)
        {
            // Substring match that ignores case under the current culture, so "pro" matches
            // "Professional".
            return item.Name.IndexOf(filter, StringComparison.CurrentCultureIgnoreCase) > -1;
        }

        public BindingList<BorrowableLicenseListItem> Items { get; }

        public BorrowableLicenseListItem CurrentItem
        {
            get => this._currentItem;
            set
            {
                // There is no equality check, so setting the same item again raises both
                // notifications again.
                this._currentItem = value;
                this.OnCurrentItemChanged();
            }
        }

        private void UpdateButtons()
        {
        }

        private void OnCurrentItemChanged()
        {
            this.RaisePropertyChanged(nameof(this.CurrentItem));
            this.CurrentItemChanged?.Invoke(this, EventArgs.Empty);
        }

        public bool Enabled
        {
            get => true;
        }
    }
}
