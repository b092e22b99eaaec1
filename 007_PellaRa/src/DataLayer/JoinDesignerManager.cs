// Inclusion of external namespaces

using System;
using System.Text;
using System.Linq;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using PrinoNex;
using PellaRa;

using IZLocalization;

namespace PellaRa.DataLayer
{
	/// <summary>
	/// Join manager object
	/// </summary>
	public class JoinDesignerManager : IJoinDesignerManager, IDisposable
    {
        /// <summary>
        /// Gets / sets data table info list. 
        /// </summary>
        /// <value>
        /// Data table info list.
        /// </value>
        public IDataTableInfoList DataTableInfoList { get; set; } = PellaRaFactory.CreateDataTableInfoList();
        /// <summary>
        /// Gets / sets data join info list. 
        /// </summary>
        /// <value>
        /// Data join info list.
        /// </value>
        public IDataJoinInfoList DataJoinInfoList { get; set; } = new DataJoinInfoList();
        /// <summary>
        /// Gets / sets inter query data join info list.
        /// Inter query joins are joins over query boundaries.
        /// They are created and managed separately.
        /// </summary>
        /// <value>
        /// Inter query data join info list.
        /// </value>
        public IDataJoinInfoList InterQueryDataJoinInfoList { get; set; } = new DataJoinInfoList();
        /// <summary>
        /// Gets / sets a value indicating whether [SQL in errors allowed].
        /// </summary>
        /// <value>
        /// <c>true</c> if [SQL in errors allowed]; otherwise, <c>false</c>.
        /// </value>
        public bool SqlInErrorsAllowed { get; set; } = true;
        /// <summary>
        /// Gets / sets work path. 
        /// </summary>
        /// <value>
        /// The work path.
        /// </value>
        public string WorkPath { get; set; } = Application.ExecutablePath;
        /// <summary>
        /// Gets / sets last error.
        /// </summary>
        /// <value>
        /// The last error.
        /// </value>
        public string LastError { get; set; } = string.Empty;
        /// <summary>
        /// Gets / sets dynamic filter list. 
        /// </summary>
        /// <value>
        /// The dynamic filter list.
        /// </value>
        public IDictionary<IDataTableInfo, IDataFilterInfo> DynamicFilterList { get; set; } = new Dictionary<IDataTableInfo, IDataFilterInfo>();

		/// <summary>
		///  Initializes a new instance of JoinDesignerManager
		/// </summary>
		/// <param name="_fNoVisibleGui">Just create, no design editor should use this instance</param>
		/// <param name="_fEditSqlAllowed">The edit SQL allowed.</param>
		internal JoinDesignerManager(bool _fNoVisibleGui, bool _fEditSqlAllowed)
		{
		    NoVisibleGui = _fNoVisibleGui;
		    EditSqlAllowed = _fEditSqlAllowed;

            // The error manager is static, so the most recently constructed manager becomes the
            // one it reports to.
            PellaRaErrorManager.HasVisibleGui = !_fNoVisibleGui;
            PellaRaErrorManager.JoinDesignManager = this;

            ManageAllJoinsByJalvoNix  = false;
            HasOwnGroupForEachTable = false;

            DataQueryInfoList = PellaRaFactory.CreateDataQueryInfoList();
		}

        /// <summary>
        /// This creation creates the DataQueryInfoList which is later used to create the SQL statements. 
        /// Queries are only created if necessary, i.e. if the tables can not be joined in one query if can be split into smaller queries.
        /// </summary>
        /// <returns></returns>
        public bool CreateQueryInfoList()
        {
            // The cycle check runs before the empty check, so the cyclic-join error can be
            // reported even when the designer holds no tables.
            if (GraphTheoryHelper.CheckForJoinCycle(DataTableInfoList, DataJoinInfoList))
            {
                this.LastError = IZResourceManager.GetString("Database.CyclicJoinsError");
                return false;
            }
            if (DataTableInfoList.Count == 0)
                return true;

            // The old route, queries and inter-query joins are discarded before regrouping.
            // Nothing from an earlier call survives into the new grouping.
            this.TableVisitingRoute = null;

            this.DataQueryInfoList.Clear();

            this.InterQueryDataJoinInfoList.Clear();

            if (HasJalvoNixJoins())
            {
                // When every join is managed by JalvoNix, or there are no joins at all, each table
                // gets its own query. Otherwise, tables are grouped by reachability through joins.
                if (this.ManageAllJoinsByJalvoNix || this.DataJoinInfoList.Count == 0)
                {
                    for (int i = 0; i < DataTableInfoList.Count; i++)
                    {
                        IDataTableInfo dataTableInfoStart = this.DataTableInfoList[i];

                        IDataQueryInfo dataQueryInfoNew = PellaRaFactory.CreateDataQueryInfo(this, dataTableInfoStart.DataSourceInfo);
                        dataQueryInfoNew.DataTableInfoList.Add(dataTableInfoStart);
                        this.DataQueryInfoList.Add(dataQueryInfoNew);
                    }
                }
                else
                {
                    // Create a query for each data source
                    for (int i = 0; i < DataTableInfoList.Count; i++)
                    {
                        IDataTableInfo dataTableInfoStart = this.DataTableInfoList[i];
                        bool                   fLinkFound = false;
                        IDataQueryInfo dataQueryInfoForTable = null;
                        foreach (IDataQueryInfo dataQueryInfo in this.DataQueryInfoList)
                        {
                            if (GraphTheoryHelper.FindLink(dataTableInfoStart, this.DataTableInfoList, dataQueryInfo.DataTableInfoList, this.DataJoinInfoList))
                            {
                                dataQueryInfoForTable = dataQueryInfo;
                                fLinkFound = true;
                            }
                        }
                        if (!fLinkFound)
                        {
                            dataQueryInfoForTable = PellaRaFactory.CreateDataQueryInfo(this, dataTableInfoStart.DataSourceInfo);
                            this.DataQueryInfoList.Add(dataQueryInfoForTable);
                        }
                        dataQueryInfoForTable.DataTableInfoList.Add(dataTableInfoStart);
                    }
                }

                // The grouping built above is used only by the call below, because that method
                // clears DataQueryInfoList again and rebuilds it.
                return CreateQueryInfoListHavingJalvoNixJoins();
            }
            else
            {
                // Without JalvoNix joins, everything goes into one query seeded by the first
                // table. A later table joins this query only if a link to tables already in it is
                // found at the moment it is visited. A table that is linked only through a table
                // listed after it is not picked up.
                IDataTableInfo dataTableInfoStart = this.DataTableInfoList[0];

                IDataQueryInfo dataQueryInfoDefault = PellaRaFactory.CreateDataQueryInfo(this, dataTableInfoStart.DataSourceInfo);
                dataQueryInfoDefault.DataTableInfoList.Add(dataTableInfoStart);

                for (int i = 1; i < DataTableInfoList.Count; i++)
                {
                    IDataTableInfo dataTableInfoCurrent = this.DataTableInfoList[i];
                    if (GraphTheoryHelper.FindLink(dataTableInfoCurrent, this.DataTableInfoList, dataQueryInfoDefault.DataTableInfoList, this.DataJoinInfoList))
                    {
                        dataQueryInfoDefault.DataTableInfoList.Add(dataTableInfoCurrent);
                    }
                }

                // The query receives clones of all joins, so that sorting and reversing inside the
                // query leave DataJoinInfoList untouched.
                IDataJoinInfoList dataJoinInfoListClone = PellaRaFactory.CreateDataJoinInfoList();
                foreach (IDataJoinInfo dataJoinInfo in this.DataJoinInfoList)
                {
                    IDataJoinInfo dataJoinInfoClone = dataJoinInfo.Clone();
                    dataJoinInfoListClone.Add(dataJoinInfoClone);
                }

                dataQueryInfoDefault.DataJoinInfoList = dataJoinInfoListClone;
                this.DataQueryInfoList.Add(dataQueryInfoDefault);

                bool fOk = CreateQueryInfoListOnlyOneQuery(dataQueryInfoDefault);

                // In the single-query case, the manager's route is the route computed for that one
                // query.
                this.TableVisitingRoute = dataQueryInfoDefault.TableVisitingRoute;

                return fOk;
            }
        }

        /// <summary>
        /// Determines whether [has information zoom joins].
        /// </summary>
        /// <returns><c>true</c> if [has information zoom joins]; otherwise, <c>false</c>.</returns>
        internal bool HasJalvoNixJoins()
        {
            // Starting from ManageAllJoinsByJalvoNix makes that setting alone enough to take the
            // JalvoNix path, even with no joins at all.
            bool fJalvoNixJoins = ManageAllJoinsByJalvoNix;
            foreach (IDataJoinInfo dataJoin in this.DataJoinInfoList)
                if (dataJoin.IsJalvoNixJoin)
                    fJalvoNixJoins = true;

            return fJalvoNixJoins;
        }

        /// <summary>
        /// Sorts the joins of the given query along its table visiting route and checks that each query has visible columns.
        /// </summary>
        /// <param name="_infoDataQuery"></param>
        /// <returns></returns>
        public bool CreateQueryInfoListOnlyOneQuery(IDataQueryInfo _infoDataQuery)
        {
            bool fOk = true;

            LastError = string.Empty;

            // Table positions are keyed by UniqueID, so the GraphTheoryHelper routes are lists of
            // positions in this query's table list.
            Hashtable      htDataTableInfoToIndex = CreateHashtableDataTableInfoToIndex(_infoDataQuery.DataTableInfoList);
            List<int> visitingRoute = GraphTheoryHelper.GetTableVisitingRoute(_infoDataQuery.DataTableInfoList, _infoDataQuery.DataJoinInfoList, htDataTableInfoToIndex);
            _infoDataQuery.TableVisitingRoute = visitingRoute;
            List<int> nJoinVisitingRoute = GraphTheoryHelper.GetJoinVisitingRoute(_infoDataQuery.TableVisitingRoute, _infoDataQuery.DataTableInfoList, _infoDataQuery.DataJoinInfoList, htDataTableInfoToIndex);

            IDataJoinInfoList dataJoinInfoListSorted = new DataJoinInfoList();
            foreach (int nJoin in nJoinVisitingRoute)
            {
                IDataJoinInfo dataJoin = _infoDataQuery.DataJoinInfoList[nJoin];
                // These indexes are local to this query's table list, because the hashtable was
                // built from _infoDataQuery.DataTableInfoList. A join whose tables are not both in
                // this query would make the unboxing cast throw.
                int nIndexPrimary = (int)htDataTableInfoToIndex[dataJoin.DataTableInfoPrimary.UniqueID];
                int nIndexSecondary = (int)htDataTableInfoToIndex[dataJoin.DataTableInfoSecondary.UniqueID];
                bool fJoinReversed = visitingRoute.IndexOf(nIndexPrimary) > visitingRoute.IndexOf(nIndexSecondary);
                // The join is kept only if it stays within one data source, is not an JalvoNix
                // join, and its primary table already belongs to some query of the manager. Joins
                // that fail this test are dropped from the query's list.
                if (!ManageAllJoinsByJalvoNix && dataJoin.IsSameDataSource() && !dataJoin.IsJalvoNixJoin && this.DataQueryInfoList.FindElementByDataTableInfo(dataJoin.DataTableInfoPrimary) != null)
                {
                    // The clone is reversed, not the stored join, so the query's sorted list never
                    // mutates the joins it was built from.
                    dataJoinInfoListSorted.Add(fJoinReversed ? dataJoin.Clone().Reverse() : dataJoin.Clone());
                }
            }

            _infoDataQuery.DataJoinInfoList = dataJoinInfoListSorted;

            // Each query must have at least one column.
            if (fOk)
            {
                // Every query of the manager is checked, not only the one passed in. Each call can
                // therefore overwrite LastError with the last query found without visible columns.
                foreach (IDataQueryInfo dataQueryInfo in this.DataQueryInfoList)
                {
                    if (dataQueryInfo.GetNumVisibleColumns(true) == 0)
                    {
                        fOk = false;
                        LastError = string.Format(IZResourceManager.GetString("Database.QueryHasNoColumnsError"), dataQueryInfo.DisplayName);
                    }
                }
            }

            return fOk;
        }
        public bool CreateQueryInfoListOnlyOneQueryOld(IDataQueryInfo _infoDataQuery)
        {
            bool fOk = true;

            LastError = string.Empty;

            // A null argument means the whole query list is rebuilt. A non-null argument limits
            // the work to that one query.
            bool fCreateQueryInfoListOnlyOneQuery = _infoDataQuery == null;
            if (fCreateQueryInfoListOnlyOneQuery)
            {
                this.TableVisitingRoute = null;

                this.DataQueryInfoList.Clear();

                this.InterQueryDataJoinInfoList.Clear();
            }

            if (GraphTheoryHelper.CheckForJoinCycle(DataTableInfoList, DataJoinInfoList))
            {
                this.LastError = IZResourceManager.GetString("Database.CyclicJoinsError");
                return false;
            }
            if (DataTableInfoList.Count == 0)
                return fOk;

            Hashtable htDataTableInfoToIndex = CreateHashtableDataTableInfoToIndex(this.DataTableInfoList);
            List<int> nlTableVisitingRoute = GraphTheoryHelper.GetTableVisitingRoute(this.DataTableInfoList, this.DataJoinInfoList, htDataTableInfoToIndex);

            if (fCreateQueryInfoListOnlyOneQuery)
                this.TableVisitingRoute = nlTableVisitingRoute;

            else
            {
                // The loop runs backwards so that removals do not disturb the indexes still to be
                // visited.
                for (int i = nlTableVisitingRoute.Count - 1; i >= 0; i--)
                {
                    if (_infoDataQuery.DataTableInfoList.FindElementByUniqueID(this.DataTableInfoList[i].UniqueID) == null)
                    {
                        htDataTableInfoToIndex.Remove(this.DataTableInfoList[i].UniqueID);
                        nlTableVisitingRoute.Remove(i);
                    }
                }
            }

            if (fCreateQueryInfoListOnlyOneQuery)
            {
                if (this.ManageAllJoinsByJalvoNix || this.DataJoinInfoList.Count == 0)
                {
                    // Create a query for each table.
                    foreach (int i in nlTableVisitingRoute)
                    {
                        IDataTableInfo dataTableInfoStart = this.DataTableInfoList[i];

                        IDataQueryInfo dataQueryInfoNew = PellaRaFactory.CreateDataQueryInfo(this, dataTableInfoStart.DataSourceInfo);

                        dataQueryInfoNew.DataTableInfoList.Add(dataTableInfoStart);
                        dataQueryInfoNew.TableVisitingRoute.Add(i);
                        this.DataQueryInfoList.Add(dataQueryInfoNew);
                    }
                }
                else
                {
                    // Create a query for each data source
                    foreach (int i in nlTableVisitingRoute)
                    {
                        IDataTableInfo dataTableInfoStart = this.DataTableInfoList[i];
                        bool fLinkFound = false;
                        IDataQueryInfo dataQueryInfoForTable = null;
                        foreach (IDataQueryInfo dataQueryInfo in this.DataQueryInfoList)
                        {
                            if (GraphTheoryHelper.FindLink(dataTableInfoStart, this.DataTableInfoList, dataQueryInfo.DataTableInfoList, this.DataJoinInfoList))
                            {
                                dataQueryInfoForTable = dataQueryInfo;
                                fLinkFound = true;
                            }
                        }
                        if (!fLinkFound)
                        {
                            dataQueryInfoForTable = PellaRaFactory.CreateDataQueryInfo(this, dataTableInfoStart.DataSourceInfo);
                            this.DataQueryInfoList.Add(dataQueryInfoForTable);
                        }
                        dataQueryInfoForTable.DataTableInfoList.Add(dataTableInfoStart);
                        dataQueryInfoForTable.TableVisitingRoute.Add(i);
                    }
                }
            }

            if (fOk)
            {
                List<int> nlJoinVisitingRoute = fCreateQueryInfoListOnlyOneQuery ?
                    GraphTheoryHelper.GetJoinVisitingRoute(nlTableVisitingRoute, this.DataTableInfoList, this.DataJoinInfoList, htDataTableInfoToIndex) :
                    GraphTheoryHelper.GetJoinVisitingRoute(_infoDataQuery.TableVisitingRoute, _infoDataQuery.DataTableInfoList, this.DataJoinInfoList, htDataTableInfoToIndex);

                // Global indexes are used unless a single query is given. In that case, indexes
                // are rebuilt from that query's own table list.
                Hashtable htDataTableInfoToIndexNew = htDataTableInfoToIndex;

                if (_infoDataQuery != null)
                {
                    _infoDataQuery.DataJoinInfoList.Clear();

                    htDataTableInfoToIndexNew = CreateHashtableDataTableInfoToIndex(_infoDataQuery.DataTableInfoList);

                    IDataJoinInfoList dataJoinInfoList = PellaRaFactory.CreateDataJoinInfoList();
                    foreach (int nJoin in nlJoinVisitingRoute)
                    {
                        IDataJoinInfo dataJoin = this.DataJoinInfoList[nJoin];
                        if (!ManageAllJoinsByJalvoNix && dataJoin.IsSameDataSource() && !dataJoin.IsJalvoNixJoin && _infoDataQuery.DataTableInfoList.FindElementByUniqueID(dataJoin.DataTableInfoPrimary.UniqueID) != null)
                        {
                            dataJoinInfoList.Add(dataJoin);
                        }
                    }
                    nlTableVisitingRoute = GraphTheoryHelper.GetTableVisitingRoute(_infoDataQuery.DataTableInfoList, dataJoinInfoList, htDataTableInfoToIndexNew); ;
                }

                //
                // sort table joins by numerical order of the tables, so that the primary table is always before the secondary table.
                //
                foreach (int nJoin in nlJoinVisitingRoute)
                {
                    IDataJoinInfo dataJoin = this.DataJoinInfoList[nJoin];

                    int nIndexPrimary = (int)htDataTableInfoToIndexNew[dataJoin.DataTableInfoPrimary.UniqueID];
                    int nIndexSecondary = (int)htDataTableInfoToIndexNew[dataJoin.DataTableInfoSecondary.UniqueID];

                    bool fJoinReversed = nlTableVisitingRoute.IndexOf(nIndexPrimary) > nlTableVisitingRoute.IndexOf(nIndexSecondary);

                    if (!ManageAllJoinsByJalvoNix && dataJoin.IsSameDataSource() && !dataJoin.IsJalvoNixJoin)
                    {
                        IDataQueryInfo dataQueryInfo = this.DataQueryInfoList.FindElementByDataTableInfo(dataJoin.DataTableInfoPrimary);
                        if (dataQueryInfo != null)
                            dataQueryInfo.DataJoinInfoList.Add(fJoinReversed ? dataJoin.Reverse() : dataJoin);
                    }
                    else if (fCreateQueryInfoListOnlyOneQuery)
                        InterQueryDataJoinInfoList.Add(fJoinReversed ? dataJoin.Reverse() : dataJoin);
                }
            }

            if (fOk)
            {
                // Each query must have at least one column.
                foreach (IDataQueryInfo dataQueryInfo in this.DataQueryInfoList)
                {
                    if (dataQueryInfo.GetNumVisibleColumns(true) == 0)
                    {
                        fOk = false;
                        LastError = string.Format(IZResourceManager.GetString("Database.QueryHasNoColumnsError"), dataQueryInfo.DisplayName);
                    }

                    dataQueryInfo.TableVisitingRoute = GraphTheoryHelper.GetTableVisitingRoute(dataQueryInfo.DataTableInfoList, dataQueryInfo.DataJoinInfoList, htDataTableInfoToIndex);
                }
            }

            return fOk;
        }

        /// <summary>
        /// Creates the query information list having information zoom joins.
        /// </summary>
        /// <returns></returns>
        public bool CreateQueryInfoListHavingJalvoNixJoins()
        {
            bool fOk = true;

            LastError = string.Empty;

            this.TableVisitingRoute = null;

            this.DataQueryInfoList.Clear();

            this.InterQueryDataJoinInfoList.Clear();

            if (GraphTheoryHelper.CheckForJoinCycle(DataTableInfoList, DataJoinInfoList))
            {
                this.LastError = IZResourceManager.GetString("Database.CyclicJoinsError");
                return false;
            }

            if (DataTableInfoList.Count == 0)
                return fOk;

            // Each table's position in DataTableInfoList becomes its index. The routes computed
            // below refer to tables by these positions.
            Hashtable htDataTableInfoToIndex = CreateHashtableDataTableInfoToIndex(this.DataTableInfoList);

            // The table usage computed here is not used by any later step in this method.
            GraphTheoryHelper.GetTableUsage(this.DataTableInfoList, this.DataJoinInfoList, htDataTableInfoToIndex);

            List<int> nlTableVisitingRoute = GraphTheoryHelper.GetTableVisitingRoute(this.DataTableInfoList, this.DataJoinInfoList, htDataTableInfoToIndex);
            this.TableVisitingRoute = nlTableVisitingRoute;

            if (this.ManageAllJoinsByJalvoNix || this.DataJoinInfoList.Count == 0)
            {
                // Create a query for each table.
                foreach (int i in nlTableVisitingRoute)
                {
                    IDataTableInfo dataTableInfoStart = this.DataTableInfoList[i];
                    
                    IDataQueryInfo dataQueryInfoNew = PellaRaFactory.CreateDataQueryInfo(this, dataTableInfoStart.DataSourceInfo);

                    dataQueryInfoNew.DataTableInfoList.Add(dataTableInfoStart);
                    // The route is seeded with the global index i here. Each query holds exactly
                    // one table, and it is re-derived per query by CreateQueryInfoListOnlyOneQuery
                    // further down.
                    dataQueryInfoNew.TableVisitingRoute.Add(i);
                    this.DataQueryInfoList.Add(dataQueryInfoNew);
                }
            }
            else
            {
                // Create a query for each data source
                for (int i = 0; i < DataTableInfoList.Count; i++)
                {
                    IDataTableInfo dataTableInfoStart = this.DataTableInfoList[i];
                    bool fLinkFound = false;
                    IDataQueryInfo dataQueryInfoForTable = null;
                    // There is no break, so if the table links to several existing queries, the
                    // last matching query in list order wins. The table is added to only that one
                    // query.
                    foreach (IDataQueryInfo dataQueryInfo in this.DataQueryInfoList)
                    {
                        if (GraphTheoryHelper.FindLink(dataTableInfoStart, this.DataTableInfoList, dataQueryInfo.DataTableInfoList, this.DataJoinInfoList))
                        {
                            dataQueryInfoForTable = dataQueryInfo;
                            fLinkFound = true;
                        }
                    }
                    if (!fLinkFound)
                    {
                        dataQueryInfoForTable = PellaRaFactory.CreateDataQueryInfo(this, dataTableInfoStart.DataSourceInfo);
                        this.DataQueryInfoList.Add(dataQueryInfoForTable);
                    }
                    // The route entry is the position the table is about to take in this query's
                    // own table list, i.e. the list Count before the Add below. The route
                    // therefore holds indexes local to the query, not indexes into the manager's
                    // DataTableInfoList. Swapping these two lines would shift every entry by one.
                    dataQueryInfoForTable.TableVisitingRoute.Add(dataQueryInfoForTable.DataTableInfoList.Count);
                    dataQueryInfoForTable.DataTableInfoList.Add(dataTableInfoStart);
                }
            }

            if (fOk)
            {
                foreach (IDataQueryInfo dataQueryInfo in this.DataQueryInfoList)
                {
                    // The join lists are rebuilt from scratch on every call. A query receives a
                    // join only when the join stays within one data source, is not an JalvoNix
                    // join, and its primary table belongs to this query. All other joins are
                    // handled as inter-query joins below.
                    dataQueryInfo.DataJoinInfoList.Clear();

                    foreach (IDataJoinInfo dataJoin in this.DataJoinInfoList)
                    {
                        if (!ManageAllJoinsByJalvoNix && dataJoin.IsSameDataSource() && !dataJoin.IsJalvoNixJoin && dataQueryInfo.DataTableInfoList.FindElementByUniqueID(dataJoin.DataTableInfoPrimary.UniqueID) != null)
                        {
                            dataQueryInfo.DataJoinInfoList.Add(dataJoin);
                        }
                    }
                }

                foreach (IDataQueryInfo dataQueryInfo in this.DataQueryInfoList)
                {
                    // This re-sorts each query's joins along that query's own visiting route, and
                    // replaces its DataJoinInfoList with the sorted copy. The bool result is
                    // ignored here, so a query without visible columns only sets LastError and
                    // does not change fOk.
                    CreateQueryInfoListOnlyOneQuery(dataQueryInfo);
                }

                List<int> nlJoinVisitingRoute = GraphTheoryHelper.GetJoinVisitingRoute(nlTableVisitingRoute, this.DataTableInfoList, this.DataJoinInfoList, htDataTableInfoToIndex);

                foreach (int iJoin in nlJoinVisitingRoute)
                {
                    IDataJoinInfo dataJoin = this.DataJoinInfoList[iJoin];
                    // This is the exact complement of the condition used for per-query joins.
                    // Every join therefore ends up either inside a query or in
                    // InterQueryDataJoinInfoList, never in both.
                    if (this.ManageAllJoinsByJalvoNix || !dataJoin.IsSameDataSource() || dataJoin.IsJalvoNixJoin)
                    {
                        int nIndexPrimary = (int)htDataTableInfoToIndex[dataJoin.DataTableInfoPrimary.UniqueID];
                        int nIndexSecondary = (int)htDataTableInfoToIndex[dataJoin.DataTableInfoSecondary.UniqueID];
                        // A join is reversed when its secondary table appears earlier on the
                        // global route than its primary table. For example, with route [2,0,1], a
                        // join with primary 1 and secondary 0 is reversed, because position 2 >
                        // position 1. As a result, the first-visited table is always on the
                        // primary side. Clone is taken first so that reversing does not change the
                        // designer's own join objects.
                        bool fJoinReversed = nlTableVisitingRoute.IndexOf(nIndexPrimary) > nlTableVisitingRoute.IndexOf(nIndexSecondary);
                        this.InterQueryDataJoinInfoList.Add(fJoinReversed ? dataJoin.Clone().Reverse() : dataJoin.Clone());
                    }
                }
            }

            return fOk;
        }

        /// <summary>
        /// Creates the hashtable data table information to index.
        /// </summary>
        /// <param name="dataTableInfoList">The data table information list.</param>
        /// <returns></returns>
        private Hashtable CreateHashtableDataTableInfoToIndex(IDataTableInfoList dataTableInfoList)
        {
            // Hashtable.Add throws on a duplicate key, so two tables with the same UniqueID in one
            // list make this method throw.
            Hashtable htDataTableInfoToIndex = new Hashtable();
            int index = 0;
            foreach (IDataTableInfo dataTableInfo in dataTableInfoList)
            {
                htDataTableInfoToIndex.Add(dataTableInfo.UniqueID, index);
                index++;
            }

            return htDataTableInfoToIndex;
        }

        public bool CreateQueryFromSqlStatement(string _strSqlStatement, bool _fInitQueriesFromTableInfos, IDataSourceInfo _infoDataSource)
        {
            bool fOk = true;

            LastError = string.Empty;

            TableVisitingRoute = null;

            // When starting from the table infos, a query is created only if a route exists. It
            // takes the first table's data source and carries the raw SQL statement.
            if (_fInitQueriesFromTableInfos)
            {
                this.DataQueryInfoList.Clear();

                Hashtable htDataTableInfoToIndex = CreateHashtableDataTableInfoToIndex(this.DataTableInfoList);
                List<int> ndxQueryTableUsage = GraphTheoryHelper.GetTableVisitingRoute(this.DataTableInfoList, this.DataJoinInfoList, htDataTableInfoToIndex);
                if (ndxQueryTableUsage.Count > 0)
                {
                    IDataTableInfo dataTableInfo = this.DataTableInfoList[0];
                    IDataQueryInfo dataQueryInfoNew = PellaRaFactory.CreateDataQueryInfo(this, dataTableInfo.DataSourceInfo);
                    dataQueryInfoNew.SqlStatement = _strSqlStatement;
                    dataQueryInfoNew.DisplayName = "SQL Query";
                    this.DataQueryInfoList.Add(dataQueryInfoNew);
                }
            }
            else if (this.DataQueryInfoList.Count > 0)
            {
                this.DataQueryInfoList[0].SqlStatement = _strSqlStatement;
            }
            else
            {
                // When no query exists and no data source is given, the statement is not stored
                // anywhere.
                if (_infoDataSource != null)
                {
                    IDataQueryInfo dataQueryInfoNew = PellaRaFactory.CreateDataQueryInfo(this, _infoDataSource);
                    dataQueryInfoNew.SqlStatement = _strSqlStatement;
                    dataQueryInfoNew.DisplayName = "SQL Query";
                    this.DataQueryInfoList.Add(dataQueryInfoNew);
                }
            }

            // After any of the branches above, the table, join and inter-query join lists are
            // always emptied. From here on, the designer is driven only by the SQL text in the
            // query.
            this.DataTableInfoList.Clear();
            this.DataJoinInfoList.Clear();
            this.InterQueryDataJoinInfoList.Clear();

            return fOk;
        }

        public string GetUserDefinedSqlStatement()
        {
            string strSqlStatement = string.Empty;
            // The statement is returned only while UserDefinedSqlStatement is set. Otherwise the
            // result is an empty string, even if the first query holds SQL.
            if (UserDefinedSqlStatement && this.DataQueryInfoList.Count > 0)
            {
                IDataQueryInfo dataQueryInfo = this.DataQueryInfoList[0];

                strSqlStatement = dataQueryInfo.SqlStatement;
            }

            return strSqlStatement;
        }

		/// <summary>
		/// gets the serialize info
		/// </summary>
		/// <param name="_fIncludePasswords">if true passwords are included</param>
		/// <param name="_strSerializeInfoVersion">the serialize info version</param>
		/// <returns>the serialized info</returns>
		public string GetSerializeInfo(bool _fIncludePasswords, string _strSerializeInfoVersion)
        {
            return Serializer.Serialize(this, _fIncludePasswords, _strSerializeInfoVersion);
        }

		/// <summary>
		/// Gets display info
		/// </summary>
		/// <param name="_fShortInfoOnly">if true short information only</param>
		/// <returns>the display info</returns>
		public string GetDisplayInfo(bool _fShortInfoOnly)
        {
			StringBuilder sbText = new StringBuilder();

			bool fFirstTable = true;
			foreach (IDataQueryInfo dataQueryInfo in this.DataQueryInfoList)
			{
				// Queries are separated by a blank line in long form and by " + " in short form.
				// The table list is appended only in long form.
				if (fFirstTable)
				{
					fFirstTable = false;
				}
				else if (!_fShortInfoOnly)
				{
					sbText.AppendLine();
					sbText.AppendLine();
				}
				else
				{
					sbText.Append(" + ");
				}

				IDataSourceInfo dataSourceInfo = dataQueryInfo.DataSourceInfo;
				sbText.Append(dataSourceInfo.Database.GetDisplayInfo(dataSourceInfo.CatalogName, _fShortInfoOnly));

				if (!_fShortInfoOnly)
				{
					sbText.AppendLine();
					sbText.Append("    ");

					int nTableCount = dataQueryInfo.DataTableInfoList.Count;
					for (int i = 0; i < nTableCount; i++)
					{
						var dataTableInfo = dataQueryInfo.DataTableInfoList[i];

						if (i == 0)
						{
							sbText.Append(IZResourceManager.GetString("Database.TablesAndViews"));
							sbText.Append(": ");
						}
						sbText.Append("[");
						sbText.Append(dataTableInfo.DataTableName);
						sbText.Append("]");
						if (i < nTableCount - 1)
						{
							sbText.Append(", ");
						}
					}
				}
			}

			return sbText.ToString();
        }

        /// <summary>
        /// Adds a data table information.
        /// </summary>
        /// <param name="_infoDataTable">The data table information.</param>
        public void AddDataTableInfo(IDataTableInfo _infoDataTable)
        {
            DataTableInfoList.Add(_infoDataTable);
            // The table is also registered in its data source's column order list.
            // RemoveDataTableInfo undoes both steps.
            _infoDataTable.DataSourceInfo.AddDataTableToDataColumnInfoOrderList(_infoDataTable);
        }

		/// <summary>
		///  Called on removing of table
		/// </summary>
		/// <param name="_infoDataTable">Data table</param>
		public void RemoveDataTableInfo(IDataTableInfo _infoDataTable)
        {
            // Joins that reference the table are removed first, iterating backwards so that
            // removal does not skip entries. This keeps DataJoinInfoList from holding joins to a
            // table that is no longer listed.
            for (int i = this.DataJoinInfoList.Count - 1; i >= 0; i--)
            {
                IDataJoinInfo dataJoinInfo = this.DataJoinInfoList[i];
                if (dataJoinInfo.DataTableInfoPrimary.UniqueID == _infoDataTable.UniqueID || dataJoinInfo.DataTableInfoSecondary.UniqueID == _infoDataTable.UniqueID)
                {
                    this.DataJoinInfoList.Remove(dataJoinInfo);
                }
            }


            DataTableInfoList.Remove(_infoDataTable);
            _infoDataTable.DataSourceInfo.RemoveDataTableFromDataColumnInfoOrderList(_infoDataTable);
        }

        #region Public Properties

		/// <summary>
		/// Gets/sets query information. 
		/// </summary>
		/// <value>The query information.</value>
		public IDataQueryInfoList DataQueryInfoList { get; set; }

		/// <summary>
		/// Gets and sets table visiting route
		/// </summary>
        public List<int> TableVisitingRoute { get; set; } = null; 

		/// <summary>
		/// /Gets/sets a value indicating whether [manage all joins by information zoom].
		/// </summary>
		/// <value><c>true</c> if [manage all joins by information zoom]; otherwise, <c>false</c>.</value>
		public bool ManageAllJoinsByJalvoNix { get; set; }

		/// <summary>
		/// Gets and sets flag for having own group for each table
		/// </summary>
		public bool HasOwnGroupForEachTable { get; set; }

		/// <summary>
		/// Gets and sets flag for having edit sql allowed.
		/// </summary>
		public bool EditSqlAllowed { get; set; }

		/// <summary>
		/// Gets and sets flag for having user defined SQL statement.
		/// </summary>
		public bool UserDefinedSqlStatement { get; set; } = false;

		#endregion

		#region Events

        /// <summary>
        /// Raised when the joins changed.
        /// </summary>
        public event EventHandler JoinChanged;
        /// <summary>
        /// Signals the join changed.
        /// </summary>
        public void SignalJoinChanged()
        {
            // This raises JoinChanged synchronously on the calling thread with empty event
            // arguments. When nobody is subscribed, nothing happens.
            if (JoinChanged != null) JoinChanged.Invoke(this, EventArgs.Empty); 
        }

        /// <summary>
        /// Raised when the column visibility changed.
        /// </summary>
        public event EventHandler ColumnVisibilityChanged;

        /// <summary>
        /// Signals the column visibility changed.
        /// </summary>
        public void SignalColumnVisibilityChanged() { if (ColumnVisibilityChanged != null) ColumnVisibilityChanged.Invoke(this, EventArgs.Empty); ; } 

		#endregion

		#region Utilities

		/// <summary>
		/// Gets provider information list
		/// </summary>
		/// <param name="_fOnlySqlProvider">If true the CSV file provider is left out</param>
		/// <returns>the provider information list</returns>
		public List<IProviderInfo> GetProviderInfoList(bool _fOnlySqlProvider)
        {
            List<IProviderInfo> lstProviderInfos = new List<IProviderInfo>();
            lstProviderInfos.Add(new ProviderInfo(ProviderType.MSSqlServer, IZResourceManager.GetString("Database.ProviderTypeMSSqlServer")));
            lstProviderInfos.Add(new ProviderInfo(ProviderType.Oracle, IZResourceManager.GetString("Database.ProviderTypeOracle")));
            lstProviderInfos.Add(new ProviderInfo(ProviderType.MySQL, IZResourceManager.GetString("Database.ProviderTypeMySQL")));
            lstProviderInfos.Add(new ProviderInfo(ProviderType.MSAccess, IZResourceManager.GetString("Database.ProviderTypeMSAccess")));

            if (!_fOnlySqlProvider)
            {
                lstProviderInfos.Add(new ProviderInfo(ProviderType.CsvFile, IZResourceManager.GetString("Database.ProviderTypeCsvFile")));
            }

            lstProviderInfos.Add(new ProviderInfo(ProviderType.MSExcel, IZResourceManager.GetString("Database.ProviderTypeMSExcel")));
            lstProviderInfos.Add(new ProviderInfo(ProviderType.JalvoNixFox, IZResourceManager.GetString("Database.ProviderTypeJalvoNixFox")));

			lstProviderInfos.Add(new ProviderInfo(ProviderType.ODBC, IZResourceManager.GetString("Database.ProviderTypeODBC")));

            lstProviderInfos.Add(new ProviderInfo(ProviderType.XmlFile, IZResourceManager.GetString("Database.ProviderTypeXml")));

            lstProviderInfos.Add(new ProviderInfo(ProviderType.JsonFile, IZResourceManager.GetString("Database.ProviderTypeJson")));

            lstProviderInfos.Add(new ProviderInfo(ProviderType.GalvelioApi, IZResourceManager.GetString("Database.ProviderTypeGalvelioApi")));

            return lstProviderInfos;
        }

        /// <summary>
        /// Determines whether joinable data type the specified type is.
        /// </summary>
        /// <param name="_type">The type.</param>
        /// <returns>
        /// <c>true</c> if joinable data type; otherwise, <c>false</c>.
        /// </returns>
        public bool IsJoinableDataType(ColumnDataType _type)
        {
            bool fJoinable = true;
            // Object, ByteArray and Unknown can never be used in a join. Every other type is
            // joinable.
            if (_type == ColumnDataType.Object || _type == ColumnDataType.ByteArray || _type == ColumnDataType.Unknown)
                fJoinable = false;

            return fJoinable;
        }

        /// <summary>
        /// Determines whether [is compatible join data type] [the specified type1].
        /// </summary>
        /// <param name="_type1">The type1.</param>
        /// <param name="_type2">The type2.</param>
        /// <returns>
        /// <c>true</c> if [is compatible join data type] [the specified type1]; otherwise, <c>false</c>.
        /// </returns>
        public bool AreCompatibleJoinDataTypes(ColumnDataType _type1, ColumnDataType _type2)
        {
            bool fCompatible = false;
            bool fType1IsLongKey = false;
            bool fType2IsLongKey = false;
            // This relies on the declared order of ColumnDataType. Every value up to and including
            // Int8 counts as an integer-like key, and any two of them may be joined with each
            // other. For example, Int32 against Int8 is compatible, while Int32 against
            // Double is not.
            if (_type1 <= ColumnDataType.Int8)
                fType1IsLongKey = true;
            if (_type2 <= ColumnDataType.Int8)
                fType2IsLongKey = true;
            if (fType1IsLongKey && fType2IsLongKey)
                fCompatible = true;
            else
            {
                // The same two flags are reused for the second family: every value from Double
                // through Decimal in enum order. Two members of that range are compatible
                // with each other, but a float is never compatible with an integer key.
                fType1IsLongKey = false;
                fType2IsLongKey = false;
                if (_type1 >= ColumnDataType.Double && _type1 <= ColumnDataType.Decimal)
                    fType1IsLongKey = true;
                if (_type2 >= ColumnDataType.Double && _type2 <= ColumnDataType.Decimal)
                    fType2IsLongKey = true;
                if (fType1IsLongKey && fType2IsLongKey)
                    fCompatible = true;
                else if (_type1 == _type2 && _type1 != ColumnDataType.Unknown)
                    fCompatible = true;
            }

            return fCompatible;
        }

        /// <summary>
        /// Filter information is kept, even if the column is removed from work table. 
        /// This method is used to proof if the column is still needed in work table.
        /// </summary>
        /// <param name="_infoDataColumn">The data column information.</param>
        /// <returns></returns>
        public bool CheckIfColumnIsNecessary(IDataColumnInfo _infoDataColumn)
        {
            bool fNecessary = true;
            try
            {
                // A column is necessary if it has a valid JalvoNix type and is either a composite
                // key or a key of an JalvoNix join. Failing that, it is still necessary if any
                // composite key column in any table lists it as a base column.
                fNecessary =
                    _infoDataColumn.ValidJalvoNixDataType &&
                    ( _infoDataColumn.IsCompositeKey || CheckIfColumnIsJalvoNixJoinKey(_infoDataColumn) );

                if (!fNecessary)
                {
                    // check if column is used as base column for CompositeKey columns
                    foreach (IDataTableInfo dataTableInfo in this.DataTableInfoList)
                    {
                        foreach (IDataCompositeKeyColumnInfo dataCompositeKeyColumnInfo in dataTableInfo.GetCompositeKeyColumns())
                        {
                            foreach (Guid guid in dataCompositeKeyColumnInfo.BaseColumnList)
                            {
                                if (_infoDataColumn.UniqueID == guid)
                                {
                                    fNecessary = true;
                                    // The break leaves only the innermost loop. The outer loops
                                    // continue, but the result stays true.
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                string strMessage = exc.Message;
            }

            return fNecessary;
        }

		/// <summary>
		/// Checks if column is jalvonix join key.
		/// </summary>
		/// <param name="_infoDataColumn">The data column information.</param>
		/// <returns></returns>
		public bool CheckIfColumnIsJalvoNixJoinKey(IDataColumnInfo _infoDataColumn)
        {
            try
            {
                foreach (IDataJoinInfo dataJoinInfo in DataJoinInfoList)
                {
                    if (dataJoinInfo.IsJalvoNixJoin)
                    {
                        // Only the first item of each JalvoNix join is checked, because JalvoNix
                        // joins are meant to use a single key column. An JalvoNix join without
                        // items throws, and that exception is caught below, which yields false.
                        DataJoinInfoItem joinInfoItem = dataJoinInfo.JoinInfoItems[0];
                        // This compares references, not unique IDs, so a matching column from
                        // another column list does not count.
                        if (joinInfoItem.KeyColumnPrimary == _infoDataColumn)
                            return true;
                        if (joinInfoItem.KeyColumnSecondary == _infoDataColumn)
                            return true;
                    }
                }
            }

            catch (Exception exc)
            {
                string strMessage = exc.Message;
            }

            return false;
        }

        /// <summary>
        /// Compares the column infos.
        /// </summary>
        /// <param name="_lstDataColumnInfoOld">The data column info old.</param>
        /// <param name="_lstDataColumnInfoNew">The data column info new.</param>
        /// <param name="_lstDataColumnInfoUnchanged">The data column info unchanged.</param>
        /// <param name="_lstDataColumnInfoAdded">The data column info added.</param>
        /// <param name="_lstDataColumnInfoRemoved">The data column info removed.</param>
        /// <param name="_lstDataColumnInfoChanged">The data column info changed.</param>
        /// <returns></returns>
        public bool CompareColumnInfos(IDataColumnInfoList _lstDataColumnInfoOld, IDataColumnInfoList _lstDataColumnInfoNew,
            out IDataColumnInfoList _lstDataColumnInfoUnchanged,
            out IDataColumnInfoList _lstDataColumnInfoAdded,
            out IDataColumnInfoList _lstDataColumnInfoRemoved,
            out IDataColumnInfoList _lstDataColumnInfoChanged)
        {
            bool fChanged = false;
            _lstDataColumnInfoAdded = new DataColumnInfoList();
            _lstDataColumnInfoRemoved = new DataColumnInfoList();
            _lstDataColumnInfoChanged = new DataColumnInfoList();
            _lstDataColumnInfoUnchanged = new DataColumnInfoList();

            foreach (IDataColumnInfo dataColumnInfoOld in _lstDataColumnInfoOld)
            {
                // Composite key columns are not compared, because they are not part of the
                // database schema. They never appear in the removed, changed or unchanged lists.
                if (!dataColumnInfoOld.IsCompositeKey)
                {
                    // Old and new columns are matched by column name. A renamed column therefore
                    // shows up as one removal plus one addition.
                    IDataColumnInfo dataColumnInfoNew = _lstDataColumnInfoNew.FindElementByColumnName(dataColumnInfoOld.ColumnName);
                    if (dataColumnInfoNew == null)
                    {
                        _lstDataColumnInfoRemoved.Add(dataColumnInfoOld);
                        fChanged = true;
                    }
                    else
                    {
                        if (dataColumnInfoOld.DataType == dataColumnInfoNew.DataType)
                        {
                            _lstDataColumnInfoUnchanged.Add(dataColumnInfoOld);
                        }
                        else
                        {
                            _lstDataColumnInfoChanged.Add(dataColumnInfoOld);
                            fChanged = true;
                        }
                    }
                }
            }

            // check for added columns
            foreach (IDataColumnInfo dataColumnInfoNew in _lstDataColumnInfoNew)
            {
                // Added columns are detected by name against the full old list, including
                // composite keys. A new column that shares a composite key's name is not reported
                // as added.
                IDataColumnInfo dataColumnInfoOld = _lstDataColumnInfoOld.FindElementByColumnName(dataColumnInfoNew.ColumnName);
                if (dataColumnInfoOld == null)
                {
                    _lstDataColumnInfoAdded.Add(dataColumnInfoNew);
                    fChanged = true;
                }
            }

            return fChanged;
        }

        /// <summary>
        /// Checks if removed columns after refresh schema are used in joins.
        /// </summary>
        /// <returns></returns>
        public bool CheckIfRemovedColumnsAfterRefreshSchemaAreUsedInJoins()
        {
            foreach (IDataJoinInfo joinInfo in this.DataJoinInfoList)
            {
                foreach (DataJoinInfoItem joinInfoItem in joinInfo.JoinInfoItems)
                {
                    if (joinInfoItem.KeyColumnPrimary.SchemaRefreshRemovedColumn || joinInfoItem.KeyColumnSecondary.SchemaRefreshRemovedColumn)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Checks if removed columns after refresh schema are used in filter.
        /// </summary>
        /// <returns></returns>
        public bool CheckIfRemovedColumnsAfterRefreshSchemaAreUsedInFilter()
        {
            foreach (IDataTableInfo dataTableInfo in this.DataTableInfoList)
            {
                if (dataTableInfo.DataFilterInfo != null)
                {
                    // Only the table's single column filter is inspected. A table without a filter
                    // is skipped.
                    if (dataTableInfo.DataFilterInfo.ColumnFilter.SchemaRefreshRemovedColumn)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Checks if changed columns after refresh schema are used in filter with incompatible data type.
        /// </summary>
        /// <returns></returns>
        public bool CheckIfChangedColumnsAfterRefreshSchemaAreUsedInFilterWithIncompatibleDataType()
        {
            foreach (IDataTableInfo dataTableInfo in this.DataTableInfoList)
            {
                if (dataTableInfo.DataFilterInfo != null)
                {
                    if (dataTableInfo.DataFilterInfo.ColumnFilter.SchemaRefreshDataTypeChanged)
                    {
                        // Only FilterValue1 is tested against the changed type.
                        if (!CheckIfValueCompatibleToDataType(dataTableInfo.DataFilterInfo.ColumnFilter.DataType, dataTableInfo.DataFilterInfo.FilterValue1))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Checks if changed columns after refresh schema are used in joins with incompatible data type.
        /// </summary>
        /// <returns></returns>
        public bool CheckIfChangedColumnsAfterRefreshSchemaAreUsedInJoinsWithIncompatibleDataType()
        {
            foreach (IDataJoinInfo joinInfo in this.DataJoinInfoList)
            {
                foreach (DataJoinInfoItem joinInfoItem in joinInfo.JoinInfoItems)
                {
                    // This check runs over every join item, not only items whose type changed, so
                    // any incompatible key pair reports true.
                    if (!AreCompatibleJoinDataTypes(joinInfoItem.KeyColumnPrimary.DataType, joinInfoItem.KeyColumnSecondary.DataType))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// JalvoNix joins can only performed on Data Tables with a unique Key column. Composite Key columns are accepted.
        /// In the editor join over multiple columns is allowed. 
        /// However creating SQL statements join over multiple columns is not allowed for JalvoNix joins.
        /// </summary>
        /// <returns></returns>
        public bool CheckIfJoinOverMultipleColumnsIsNotAllowed()
        {
            if (ManageAllJoinsByJalvoNix)
            {
                // When JalvoNix manages all joins, any join over several columns makes the design
                // invalid. Otherwise, only JalvoNix joins are limited to one column.
                if (!CanManageAllJoinsByJalvoNix())
                {
                    return true;
                }
            }
            else
            {
                foreach (IDataJoinInfo joinInfo in this.DataJoinInfoList)
                {
                    if (joinInfo.IsJalvoNixJoin)
                    {
                        if (joinInfo.JoinInfoItems.Count > 1)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        public bool GetOrCreateJoin(IDataTableInfo primaryTableInfo, IDataTableInfo secondaryTableInfo, out IDataJoinInfo join)
        {
            bool found = true;
            IDataJoinInfo dataJoin = this.DataJoinInfoList.FindElementByDataTableInfos(primaryTableInfo, secondaryTableInfo);
            // The join is looked up in both directions, so an existing join is found whichever
            // table is passed as primary. A newly created join is returned but not added to
            // DataJoinInfoList; the caller must add it.
            if (dataJoin == null) dataJoin = this.DataJoinInfoList.FindElementByDataTableInfos(secondaryTableInfo, primaryTableInfo);
            if (dataJoin == null)

            {
                found = false;
                dataJoin = PellaRaFactory.CreateDataJoinInfo(this);
                dataJoin.DataTableInfoPrimary = primaryTableInfo;
                dataJoin.DataTableInfoSecondary = secondaryTableInfo;
            }

            join = dataJoin;

            return found;
        }
        /// <summary>
        /// Determines whether [is join is information zoom] [the specified data join].
        /// </summary>
        /// <param name="dataJoin">The data join.</param>
        /// <returns>
        /// <c>true</c> if [is join is information zoom] [the specified data join]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsJoinIsJalvoNix(IDataJoinInfo dataJoin)
        {
            // A join counts as JalvoNix when it crosses data sources, when all joins are managed
            // by JalvoNix, or when its first key column on either side is a composite key. A join
            // without items throws here.
            bool fJoinIsJalvoNix = dataJoin.DataTableInfoPrimary.DataSourceInfo.UniqueID != dataJoin.DataTableInfoSecondary.DataSourceInfo.UniqueID || ManageAllJoinsByJalvoNix || dataJoin.JoinInfoItems[0].KeyColumnPrimary.IsCompositeKey || dataJoin.JoinInfoItems[0].KeyColumnSecondary.IsCompositeKey;
            return fJoinIsJalvoNix;
        }

        /// <summary>
        /// Checks if [has only single Key joins].
        /// </summary>
        /// <returns></returns>
        public bool CanManageAllJoinsByJalvoNix()
        {
            foreach (IDataJoinInfo dataJoinInfo in this.DataJoinInfoList)
            {
                if (dataJoinInfo.JoinInfoItems.Count > 1)
                {
                    return false;
                }
            }

            return true;
        }


        /// <summary>
        /// Checks if removed columns after refresh schema are used in composite keys.
        /// </summary>
        /// <returns></returns>
        public bool CheckIfRemovedColumnsAfterRefreshSchemaAreUsedInCompositeKeys()
        {
            foreach (IDataTableInfo dataTableInfo in this.DataTableInfoList)
            {
                if (dataTableInfo.GetCompositeKeyColumns() != null)
                {
                    foreach (IDataCompositeKeyColumnInfo dataCompositeKeyColumnInfo in dataTableInfo.GetCompositeKeyColumns())
                    {
                        foreach (string strBaseColumnName in dataCompositeKeyColumnInfo.BaseColumnNameList)
                        {
                            IDataColumnInfo dataColumnInfoBase = dataTableInfo.DataColumnInfoList.FindElementByColumnName(strBaseColumnName);
                            if (dataColumnInfoBase != null)
                            {
                                if (dataColumnInfoBase.SchemaRefreshRemovedColumn)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Deletes the removed columns.
        /// </summary>
        public void DeleteRemovedColumns()
        {
            foreach (IDataTableInfo dataTableInfo in this.DataTableInfoList)
            {
                // Columns are removed by index from the end, so that removal does not skip the
                // next column. Each removed column is also taken out of the data source's column
                // order, so that the order list keeps no ID of a deleted column.
                for (int i = dataTableInfo.DataColumnInfoList.Count - 1; i >= 0; i--)
                {
                    IDataColumnInfo dataColumnInfo = dataTableInfo.DataColumnInfoList[i];
                    if (dataColumnInfo.SchemaRefreshRemovedColumn)
                    {
                        if (dataTableInfo.DataSourceInfo != null)
                        {
                            if (dataTableInfo.DataSourceInfo.DataColumnInfoOrderList != null)
                            {
                                dataTableInfo.DataSourceInfo.DataColumnInfoOrderList.Remove(dataColumnInfo.UniqueID);
                            }
                        }
                        dataTableInfo.DataColumnInfoList.RemoveAt(i);
                    }
                }
            }
        }

        /// <summary>
        /// Clears the refresh schema infos.
        /// </summary>
        public void ClearRefreshSchemaInfos()
        {
            // This resets all three refresh markers on every column. Call it only after the Check
            // and Delete methods above have used them.
            foreach (IDataTableInfo dataTableInfo in this.DataTableInfoList)
            {
                foreach (IDataColumnInfo dataColumnInfo in dataTableInfo.DataColumnInfoList)
                {
                    dataColumnInfo.SchemaRefreshRemovedColumn = false;
                    dataColumnInfo.SchemaRefreshNewColumn = false;
                    dataColumnInfo.SchemaRefreshDataTypeChanged = false;
                }
            }
        }

        /// <summary>
        /// Gets the SQL view text.
        /// </summary>
        /// <returns></returns>
        public string GetSqlViewText()
        {
            if (this.DataQueryInfoList.Count == 0)
                return string.Empty;

            // The sort order flag is added only when more than one query is combined.
            SqlCreationFlags flagsSqlCreation = SqlCreationFlags.IncludeDate | SqlCreationFlags.Translate | SqlCreationFlags.NoJalvoNixValueFormatting;

            if (this.DataQueryInfoList.Count > 1)
                flagsSqlCreation |= SqlCreationFlags.UseSortOrder;
            StringBuilder sqlTextBuilder = new StringBuilder();

            try
            {
                Hashtable hashQueryIDToIndex = new Hashtable();
                int index = 0;
                foreach (IDataQueryInfo dataQueryInfo in this.DataQueryInfoList)
                {
                    hashQueryIDToIndex.Add(dataQueryInfo.UniqueID, index);
                    index++;
                }

                if (this.DataQueryInfoList.Count > 1)
                    sqlTextBuilder.Append("(\r\n");

                // With inter-query joins, the text takes the form "( Q1 ) JOIN ( Q2 ) JOIN ( Q3
                // )". The first primary query is emitted once, and each join then adds its
                // secondary query. This relies on the joins being ordered along the visiting
                // route, so that each secondary query follows the query before it.
                if (this.InterQueryDataJoinInfoList.Count > 0)
                {
                    for (int i = 0; i < this.InterQueryDataJoinInfoList.Count; i++)
                    {
                        IDataJoinInfo dataJoinInfo = this.InterQueryDataJoinInfoList[i];

                        if (i == 0)
                        {
                            IDataQueryInfo  dataQueryInfo = this.DataQueryInfoList.FindElementByDataTableInfo(dataJoinInfo.DataTableInfoPrimary);
                            if (dataQueryInfo != null)
                            {
                                sqlTextBuilder.Append(SqlGenerator.GenerateSQLStatementForQuery(dataQueryInfo, flagsSqlCreation));
                            }
                        }
                        sqlTextBuilder.Append("\r\n)\r\n");

                        sqlTextBuilder.Append(GetInterQueryJoinSqlText(dataJoinInfo, flagsSqlCreation));
                        sqlTextBuilder.Append("\r\n");
                        sqlTextBuilder.Append("(\r\n");

                        IDataQueryInfo dataQueryInfoSecondary = this.DataQueryInfoList.FindElementByDataTableInfo(dataJoinInfo.DataTableInfoSecondary);
                        if (dataQueryInfoSecondary != null)
                        {
                            sqlTextBuilder.Append(SqlGenerator.GenerateSQLStatementForQuery(dataQueryInfoSecondary, flagsSqlCreation));
                        }
                        if (i == this.InterQueryDataJoinInfoList.Count - 1)
                        {
                            sqlTextBuilder.Append("\r\n)\r\n");
                        }
                    }
                }
                else
                {
                    // Without inter-query joins, the query texts are concatenated with no
                    // separator.
                    for (int i = 0; i < this.DataQueryInfoList.Count; i++)
                    {
                        IDataQueryInfo dataQueryInfo = this.DataQueryInfoList[i];
                        string         sqlText = SqlGenerator.GenerateSQLStatementForQuery(dataQueryInfo, flagsSqlCreation);
                        sqlTextBuilder.Append(sqlText);
                    }
                }
            }

            catch (Exception exc)
            {
                string strMessage = exc.Message;
                IZDumpManager.DumpException(exc);

                return string.Empty;
            }

            return sqlTextBuilder.ToString();
        }

        /// <summary>
        /// Gets the inter query join SQL text.
        /// </summary>
        /// <param name="_infoDataJoin">The data join information.</param>
        /// <param name="_flagsSqlCreation">The SQL Creation flags.</param>
        /// <returns></returns>
        public string GetInterQueryJoinSqlText(IDataJoinInfo _infoDataJoin, SqlCreationFlags _flagsSqlCreation)
        {
            // Only the first key pair of the join is written, because JalvoNix joins are
            // restricted to a single column.
            DataJoinInfoItem joinInfoItem = _infoDataJoin.JoinInfoItems[0];

            StringBuilder sqlTextBuilder = new StringBuilder();
            sqlTextBuilder.Append("JALVONIX ");
            // The join type enum name is upper-cased, so a value named Left produces "JALVONIX
            // LEFT JOIN".
            sqlTextBuilder.Append(_infoDataJoin.JoinType.ToString().ToUpper());
            sqlTextBuilder.Append(" JOIN ( ");
            sqlTextBuilder.Append(_infoDataJoin.DataTableInfoPrimary.JalvoNixJoinDisplayName);
            sqlTextBuilder.Append(" , ");
            sqlTextBuilder.Append(_infoDataJoin.DataTableInfoSecondary.JalvoNixJoinDisplayName);
            sqlTextBuilder.Append(" ) ");
            sqlTextBuilder.Append(" ON [");
            sqlTextBuilder.Append(_infoDataJoin.DataTableInfoPrimary.DataTableName);
            sqlTextBuilder.Append("].[");
            sqlTextBuilder.Append(joinInfoItem.KeyColumnPrimary.ColumnName);
            sqlTextBuilder.Append("] = [");
            sqlTextBuilder.Append(_infoDataJoin.DataTableInfoSecondary.DataTableName);
            sqlTextBuilder.Append("].[");
            sqlTextBuilder.Append(joinInfoItem.KeyColumnSecondary.ColumnName);
            sqlTextBuilder.Append("]");

            return sqlTextBuilder.ToString();
        }

        /// <summary>
        /// Checks if value compatible to data type.
        /// </summary>
        /// <param name="_type">The type.</param>
        /// <param name="_objValue">The object value.</param>
        /// <returns></returns>
        public static bool CheckIfValueCompatibleToDataType(ColumnDataType _type, object _objValue)
        {
            // A type with no branch below is always reported as compatible. Only a conversion that
            // throws turns the result to false. The converted value is thrown away, because the
            // conversion is only a probe. Convert maps a null object to the type's default value,
            // so a null filter value passes every check here.
            bool fCompatible = true;
            try
            {
                if (_type == ColumnDataType.Int32)
                {
                    Convert.ToInt32(_objValue);
                }
                else if (_type == ColumnDataType.Int64)
                {
                    Convert.ToInt64(_objValue);
                }
                else if (_type == ColumnDataType.Int16)
                {
                    Convert.ToInt16(_objValue);
                }
                else if (_type == ColumnDataType.Int8)
                {
                    Convert.ToByte(_objValue);
                }
                else if (_type == ColumnDataType.Boolean)
                {
                    if (_objValue != null)
                    {
                        string strValue = _objValue.ToString();
                        // The strings "0" and "1" are accepted as yes/no values without
                        // conversion, because Convert.ToBoolean only parses "True" and "False".
                        // Any other non-null value must parse as a boolean, or the check fails.
                        if (strValue != "0" && strValue != "1")
                        {
                            Convert.ToBoolean(_objValue);
                        }
                    }
                }
                else if (_type == ColumnDataType.DateTime || _type == ColumnDataType.Date)
                {
                    // Both date types are probed the same way, as DateTime, with the current
                    // culture's parsing rules.
                    Convert.ToDateTime(_objValue);
                }
                else if (_type == ColumnDataType.Double)
                {
                    Convert.ToDouble(_objValue);
                }
                else if (_type == ColumnDataType.Decimal)
                {
                    // Decimals are probed as decimal, not double. A value like 1e300
                    // passes as Double but throws an overflow here and is reported
                    // incompatible.
                    Convert.ToDecimal(_objValue);
                }
                else if (_type == ColumnDataType.Float)
                {
                    Convert.ToSingle(_objValue);
                }
            }

            catch
            {
                fCompatible = false;
            }

            return fCompatible;
        }

        #endregion

        #region Member variables

		/// <summary>
		/// Gets NoVisibleGui
		/// </summary>
		/// <value>The NoVisibleGui.</value>
		public bool NoVisibleGui { get; }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Disposes all resources
        /// </summary>
        public void Dispose()
        {
            // The lists are dropped without disposing their elements. Any call that iterates these
            // lists after Dispose throws.
            DataTableInfoList = null;
            DataJoinInfoList = null;
            InterQueryDataJoinInfoList = null;
            DataQueryInfoList = null;
        } 
        #endregion
    }
}
