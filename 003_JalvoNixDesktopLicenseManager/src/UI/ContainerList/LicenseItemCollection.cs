/*
 * Keeps each LicenseItem's Container back-reference in step with the collection that holds it.
 * Setting Container reassigns it on every held item, and insertion stamps the new item with the
 * current Container. Removal or clearing resets it to null. Replacing an item through the indexer
 * is rejected.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace JalvoNix.Desktop.LicenseManager.UI.ContainerList
{
    internal class LicenseItemCollection : System.Collections.ObjectModel.Collection<LicenseItem>
    {
        #region Instanzfelder

        ContainerItem _container;

        #endregion Instanzfelder

        #region Instanzkonstruktoren

        public LicenseItemCollection() { }

        /// <summary>
        /// Collection&lt;T&gt; wraps the given list without copying it, so items already in it get
        /// no Container until the Container property is set.
        /// </summary>
        public LicenseItemCollection(System.Collections.Generic.IList<LicenseItem> list) : base(list) { }

        #endregion Instanzkonstruktoren

        #region Instanzeigenschaften

        internal ContainerItem Container
        {
            get
            {
                return this._container;
            }
            set
            {
                this._container = value;
                // Pushes the new value, null included, to every item already held.
                this.UpdateLicenses(value);
            }
        }

        #endregion Instanzeigenschaften

        #region Instanzmethoden

        void UpdateLicenses(ContainerItem container)
        {
            foreach (LicenseItem item in this.Items)
            {
                item.Container = container;
            }
        }
        /// <summary>
        /// Adds items one by one through Add, so each passes through InsertItem and receives the
        /// Container.
        /// </summary>
        public void AddRange(System.Collections.Generic.IEnumerable<LicenseItem> items)
        {
            foreach (LicenseItem item in items)
            {
                this.Add(item);
            }
        }

        protected override void ClearItems()
        {
            // Back-references are cleared before the base call, because the items cannot be
            // reached afterwards.
            this.UpdateLicenses(null);
            base.ClearItems();
        }

        protected override void InsertItem(Int32 index, LicenseItem item)
        {
            base.InsertItem(index, item);
            if (item != null)
            {
                item.Container = this.Container;
            }
        }

        protected override void RemoveItem(Int32 index)
        {
            // Read before removal, because afterwards the index no longer refers to this item.
            LicenseItem oldItem = this.Items[index];
            base.RemoveItem(index);
            if (oldItem != null)
            {
                oldItem.Container = null;
            }
        }

        protected override void SetItem(Int32 index, LicenseItem item)
        {
            // Any indexer assignment throws NotSupportedException, so an item can only be replaced
            // by removing it and inserting another.
            throw new NotSupportedException();
        }

        #endregion Instanzmethoden
    }
}
