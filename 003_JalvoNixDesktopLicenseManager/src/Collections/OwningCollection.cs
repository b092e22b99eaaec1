using System.Collections.Generic;
using System.Collections.ObjectModel;


namespace JalvoNix.Desktop.LicenseManager.Collections
{
    /// <summary>
    /// Provides a base class for collections that also handle the parent relation.
    /// </summary>
    public abstract class OwningCollection<TItem, TOwner> : Collection<TItem>
    {
        /// <summary>
        /// Every item added through any path gets this owner; the owner is fixed for the
        /// collection's lifetime.
        /// </summary>
        private readonly TOwner _owner;

        /// <summary>
        /// Clears the owner information of the specified item.
        /// </summary>
        protected abstract void ClearItemOwner(TItem item);

        /// <summary>
        /// Sets the owner of the specified item.
        /// </summary>
        protected abstract void SetItemOwner(TItem item, TOwner owner);

        /// <summary>
        /// Initializes a new instance of the <see cref="OwningCollection{TItem, TOwner}"/> class.
        /// </summary>
        /// <param name="owner"></param>
        protected OwningCollection(TOwner owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OwningCollection{TItem, TOwner}"/> class.
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="list"></param>
        protected OwningCollection(TOwner owner, IList<TItem> list)
            : base(list)
        {
            _owner = owner;
        }

        /// <summary>
        /// Clears the collection.
        /// </summary>
        protected override void ClearItems()
        {
            // Owners are cleared while the items are still in the list, because base.ClearItems
            // would leave nothing to iterate.
            foreach (TItem item in Items)
            {
                ClearItemOwner(item);
            }
            base.ClearItems();
        }

        /// <summary>
        /// Inserts the specified item at the specified index.
        /// </summary>
        protected override void InsertItem(int index, TItem item)
        {
            // The owner is set only after a successful insert, so an out-of-range index leaves the
            // item's owner untouched.
            base.InsertItem(index, item);
            SetItemOwner(item, _owner);
        }

        /// <summary>
        /// Removes the item at the specified index.
        /// </summary>
        protected override void RemoveItem(int index)
        {
            // The item is read before removal because afterwards the index refers to a different
            // item or is out of range.
            TItem currentItem = Items[index];
            base.RemoveItem(index);
            ClearItemOwner(currentItem);
        }

        /// <summary>
        /// Replaces the item at the specified index with the specified item.
        /// </summary>
        protected override void SetItem(int index, TItem item)
        {
            TItem currentItem = Items[index];
            base.SetItem(index, item);

            // The old owner is cleared before the new one is set, so replacing an item with itself
            // still ends with the owner set.
            ClearItemOwner(currentItem);
            SetItemOwner(item, _owner);
        }
    }
}
