using System;
using System.Collections.Generic;
using System.Linq;

namespace PellaRa.DataLayer
{
    /// <summary>
    /// Interface definition for a query Info Object list.
    /// </summary>
    public interface IDataQueryInfoList
    {
        /// <summary>
        /// Adds a query info object to the list.
        /// </summary>
        /// <param name="_item">The item.</param>
        void Add(IDataQueryInfo _item);

        /// <summary>
        /// Returns the number of elements in the list.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Clears the list.
        /// </summary>
        void Clear();

        /// <summary>
        /// Gets/sets a DataQueryInfo objecty using a table index.
        /// </summary>
        IDataQueryInfo this[int _iItem] { get; set; }

        /// <summary>
        /// Returns a value indicating whether or not an object is already contained in the list.
        /// </summary>
        /// <param name="_item">Object to check.</param>
        /// <returns>True if the object is contained in the list, false if not</returns>
        bool Contains(IDataQueryInfo _item);

        /// <summary>
        /// Removes the object from the list..
        /// </summary>
        /// <param name="_item">List to be removed from the list.</param>
        /// <returns>True if successful. False if item is not in the list.</returns>
        bool Remove(IDataQueryInfo _item);

        /// <summary>
        /// Removes an object from the list using its index.
        /// </summary>
        /// <param name="_iItem">Index of the item to be removed.</param>
        void RemoveAt(int _iItem);

        /// <summary>
        /// Gets the enumerator for this list.
        /// </summary>
        List<IDataQueryInfo>.Enumerator GetEnumerator();

        /// <summary>
        /// Locates a single element in the list by using its data source info.
        /// </summary>
        /// <param name="_infoDataSource">The data source info.</param>
        /// <returns>The element object or null if not found.</returns>
        IDataQueryInfo FindElementByDataSourceInfo(IDataSourceInfo _infoDataSource);

        /// <summary>
        /// Locates a single element in the list by using its data join info.
        /// </summary>
        /// <param name="_infoDataJoin">The data join info.</param>
        /// <returns>The element object or null if not found.</returns>
        IDataQueryInfo FindElementByDataJoinInfo(IDataJoinInfo _infoDataJoin);

        /// <summary>
        /// Locates a single element in the list by using its data table info.
        /// </summary>
        /// <param name="_infoDataTable">The data table info.</param>
        /// <returns>The element object or null if not found.</returns>
        IDataQueryInfo FindElementByDataTableInfo(IDataTableInfo _infoDataTable);

        /// <summary>
        /// Gets the index of a query info object using its data table info.
        /// </summary>
        /// <param name="_infoDataTable">The table info.</param>
        int GetElementIndexByDataTableInfo(IDataTableInfo _infoDataTable);

    }
}
