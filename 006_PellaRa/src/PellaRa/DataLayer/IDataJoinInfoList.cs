using System;
using System.Collections.Generic;
using System.Linq;

namespace PellaRa.DataLayer
{
    /// <summary>
    /// Interface definition for a data join info Object list.
    /// </summary>
    public interface IDataJoinInfoList
    {
        /// <summary>
        /// Adds a join info object to the list.
        /// </summary>
        /// <param name="_item">The item.</param>
        void Add(IDataJoinInfo _item);

        /// <summary>
        /// Returns the number of elements in the list.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Clears the list.
        /// </summary>
        void Clear();

        /// <summary>
        /// Gets/sets a DataJoinInfo objecty using a table index.
        /// </summary>
        IDataJoinInfo this[int _iItem] { get; set; }

        /// <summary>
        /// Returns a value indicating whether or not an object is already contained in the list.
        /// </summary>
        /// <param name="_item">Object to check.</param>
        /// <returns>True if the object is contained in the list, false if not</returns>
        bool Contains(IDataJoinInfo _item);

        /// <summary>
        /// Removes the object from the list..
        /// </summary>
        /// <param name="_item">List to be removed from the list.</param>
        /// <returns>True if successful. False if item is not in the list.</returns>
        bool Remove(IDataJoinInfo _item);

        /// <summary>
        /// Removes an object from the list using its index.
        /// </summary>
        /// <param name="_iItem">Index of the item to be removed.</param>
        void RemoveAt(int _iItem);

        /// <summary>
        /// Gets the enumerator for this list.
        /// </summary>
        List<IDataJoinInfo>.Enumerator GetEnumerator();

        /// <summary>
        /// Locates a single element in the list by using its data query info objects.
        /// </summary>
        /// <param name="_infoDataQuery1">The first data query info.</param>
        /// <param name="_infoDataQuery2">The second data query info.</param>
        /// <returns>The element object or null if not found.</returns>
        IDataJoinInfo FindElementByDataQueryInfos(IDataQueryInfo _infoDataQuery1,
                                                  IDataQueryInfo _infoDataQuery2);

        /// <summary>
        /// Locates a single element in the list by using its data table info objects.
        /// </summary>
        /// <param name="_infoDataTable1">The first table info.</param>
        /// <param name="_infoDataTable2">The second table info.</param>
        /// <returns>The element object or null if not found.</returns>
        IDataJoinInfo FindElementByDataTableInfos(IDataTableInfo _infoDataTable1,
                                                  IDataTableInfo _infoDataTable2);
        /// <summary>
        /// Returns a join info list without the joins that do not belong to the supplied query.
        /// </summary>
        /// <param name="infoDataQuery">The data query info.</param>
        /// <returns>The resulting join info list</returns>
        IDataJoinInfoList RemoveNonQueryJoins(IDataQueryInfo infoDataQuery);
    }
}
