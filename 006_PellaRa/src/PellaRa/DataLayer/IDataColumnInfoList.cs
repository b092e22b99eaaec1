using System;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Linq;

namespace PellaRa.DataLayer
{
    /// <summary>
    /// Defines a column info list.
    /// </summary>
    public interface IDataColumnInfoList
    {
        /// <summary>
        /// Adds a column to the list.
        /// </summary>
        /// <param name="_item">The item.</param>
        void Add(IDataColumnInfo _item);

        /// <summary>
        /// Returns the number of columns
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Clears the list.
        /// </summary>
        void Clear();

        /// <summary>
        /// Gets/sets a Column info objecty using a table index.
        /// </summary>
        IDataColumnInfo this[int _iItem] { get; set; }

        /// <summary>
        /// Returns a value indicating whether or not an object is already contained in the list.
        /// </summary>
        /// <param name="_item">Object to check.</param>
        /// <returns>True if the object is contained in the list, false if not</returns>
        bool Contains(IDataColumnInfo _item);

        /// <summary>
        /// Removes the object from the list..
        /// </summary>
        /// <param name="_item">List to be removed from the list.</param>
        /// <returns>True if successful. False if item is not in the list.</returns>
        bool Remove(IDataColumnInfo _item);

        /// <summary>
        /// Removes an object from the list using its index.
        /// </summary>
        /// <param name="_iItem">Index of the item to be removed.</param>
        void RemoveAt(int _iItem);

        /// <summary>
        /// Gets the enumerator for this list.
        /// </summary>
        List<IDataColumnInfo>.Enumerator GetEnumerator();

        /// <summary>
        /// Gets the number of visible columns to be displayed in JalvoNix.
        /// </summary>
        /// <param name="_fDontIncludeCompositeKeys">True if composite keys should not be included, false if they should be</param>
        int GetNumVisibleColumns(bool _fDontIncludeCompositeKeys);

        /// <summary>
        /// Returns the name of a visible column.
        /// </summary>
        /// <param name="_fDontIncludeCompositeKeys">True if composite keys should not be included, false if they should be</param>
        string GetVisibleColumnName(int _iColumn,
                                             bool _fDontIncludeCompositeKeys);

        /// <summary>
        /// Returns a collsction containing the names of all visible columns.
        /// </summary>
        /// <param name="_fDontIncludeCompositeKeys">True if composite keys should not be included, false if they should be</param>
        /// <returns>The names of the visible columns</returns>
        StringCollection GetVisibleColumnNames(bool _fDontIncludeCompositeKeys);

        /// <summary>
        /// Returns a single element by its unique ID.
        /// </summary>
        /// <param name="_guid">The unique ID.</param>
        /// <returns>The column info object or null if not found</returns>
        IDataColumnInfo FindElementByUniqueID(Guid _guid);

        /// <summary>
        /// Returns a single elemnt by its name.
        /// </summary>
        /// <param name="_strColumnName">The column name.</param>
        /// <returns>The column info object or null if not found</returns>
        IDataColumnInfo FindElementByColumnName(string _strColumnName);

        /// <summary>
        /// Returns a string containing all column names separated by the separator string.
        /// </summary>
        /// <param name="_strSeparator">Separator string.</param>
        /// <returns>The column names separated by the separator string.</returns>
        string GetColumnNames(string _strSeparator);

    }
}
