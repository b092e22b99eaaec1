using System;
using System.Collections.Generic;

namespace PellaRa.DataLayer
{
    /// <summary>
    /// Defines a data Table Info list.
    /// </summary>
    public interface IDataTableInfoList
    {
        /// <summary>
        /// Adds a table to the list.
        /// </summary>
        /// <param name="_item">The item.</param>
        void Add(IDataTableInfo _item);

        /// <summary>
        /// Returns the number of tables
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Clears the list.
        /// </summary>
        void Clear();

        /// <summary>
        /// Gets/sets a DataTable Info objecty using a table index.
        /// </summary>
        IDataTableInfo this[int _iItem] { get; set; }

        /// <summary>
        /// Returns a value indicating whether or not an object is already contained in the list.
        /// </summary>
        /// <param name="_item">Object to check.</param>
        /// <returns>True if the object is contained in the list, false if not</returns>
        bool Contains(IDataTableInfo _item);

        /// <summary>
        /// Removes the object from the list..
        /// </summary>
        /// <param name="_item">List to be removed from the list.</param>
        /// <returns>True if successful. False if item is not in the list.</returns>
        bool Remove(IDataTableInfo _item);

        /// <summary>
        /// Removes an object from the list using its index.
        /// </summary>
        /// <param name="_iItem">Index of the item to be removed.</param>
        void RemoveAt(int _iItem);

        /// <summary>
        /// Gets the enumerator for this list.
        /// </summary>
        List<IDataTableInfo>.Enumerator GetEnumerator();

        /// <summary>
        /// Returns a single element by its unique ID.
        /// </summary>
        /// <param name="_guidUniqueID">The unique ID.</param>
        /// <returns>The table object or null if not found</returns>
        IDataTableInfo FindElementByUniqueID(Guid _guidUniqueID);

        /// <summary>
        /// Finds a table my its name
        /// </summary>
        /// <param name="tableName">the table to find</param>
        /// <returns>The table or null if not found</returns>
        IDataTableInfo FindElementByName(string tableName);

        /// <summary>
        /// Searches for a column that is visible by JalvoNix by its uniqueid
        /// </summary>
        /// <param name="_guidUniqueID">The unique ID.</param>
        /// <returns>The column info object or null if not found</returns>
        IDataColumnInfo FindVisibleDataColumnInfoByUniqueID(Guid _guidUniqueID);
    }
}
