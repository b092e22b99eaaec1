/*
 * Keeps the data queries in a list and finds the one that owns a given data source, join or table
 * by comparing UniqueID values. Each lookup walks the list in order and returns the first match,
 * or null, or -1 for the index lookup, when none is found.
 */
using System.Collections.Generic;

using PrinoNex;

namespace PellaRa.DataLayer
{
    class DataQueryInfoList : List<IDataQueryInfo>, IDataQueryInfoList
    {
        public IDataQueryInfo FindElementByDataSourceInfo(IDataSourceInfo _infoDataSource)
        {
            foreach (IDataQueryInfo dataQuery in this)
            {
                if (dataQuery.DataSourceInfo.UniqueID == _infoDataSource.UniqueID)
                    return dataQuery;
            }

            return null;
        }

        public IDataQueryInfo FindElementByDataJoinInfo(IDataJoinInfo _infoDataJoin)
        {
            foreach (IDataQueryInfo dataQuery in this)
            {
                foreach (IDataJoinInfo dataJoin in dataQuery.DataJoinInfoList)
                {
                    // A join matches in either direction, so a stored join from Orders to
                    // Customers is found for a given join from Customers to Orders.
                    if ((dataJoin.DataTableInfoPrimary.UniqueID == _infoDataJoin.DataTableInfoPrimary.UniqueID &&
                        dataJoin.DataTableInfoSecondary.UniqueID == _infoDataJoin.DataTableInfoSecondary.UniqueID)
                        ||
                        (dataJoin.DataTableInfoPrimary.UniqueID == _infoDataJoin.DataTableInfoSecondary.UniqueID &&
                        dataJoin.DataTableInfoSecondary.UniqueID == _infoDataJoin.DataTableInfoPrimary.UniqueID))
                        return dataQuery;
                }
            }

            return null;
        }

        public IDataQueryInfo FindElementByDataTableInfo(IDataTableInfo _infoDataTable)
        {
            foreach (IDataQueryInfo dataQuery in this)
            {
                foreach (IDataTableInfo dataTable in dataQuery.DataTableInfoList)
                {
                    if (dataTable.UniqueID == _infoDataTable.UniqueID)
                        return dataQuery;
                }
            }

            return null;
        }

        /// <summary>
        /// Same search as FindElementByDataTableInfo, but returns the query's index in the list.
        /// </summary>
        public int GetElementIndexByDataTableInfo(IDataTableInfo _infoDataTable)
        {
            for (int iList =0;iList<Count;iList++)
            {
                IDataQueryInfo dataQuery = this[iList];
                foreach (IDataTableInfo dataTable in dataQuery.DataTableInfoList)
                {
                    if (dataTable.UniqueID == _infoDataTable.UniqueID)
                        return iList;
                }
            }

            return -1;
        }
    }
}
