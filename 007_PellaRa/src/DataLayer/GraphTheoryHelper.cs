using System.Collections;
using System.Collections.Generic;
using IZLocalization;

namespace PellaRa.DataLayer
{
    /// <summary>
    /// This class holds the known algorithms using graph theory
    /// Each method should be for a single concept
    /// </summary>
    public class GraphTheoryHelper
    {
        /// <summary>
        /// This method primarily involves graph theory algorithms
        /// Within the context of this operational it determines whether
        /// there is a cycle (loop) in the graph.
        /// It will do this by picking nodes with links to only one other
        /// element in the graph, and then removing that node. It then
        /// repeats until there are no such node. All nodes that remain
        /// constitute a cycle.
        /// </summary>
        /// <param name="_lstDataTableInfo">The list of Tables</param>
        /// <param name="_lstDataJoinInfo">The list of joints</param>
        /// <returns>Whether there is a cycle in the graph</returns>
        public static bool CheckForJoinCycle(IDataTableInfoList _lstDataTableInfo, IDataJoinInfoList _lstDataJoinInfo)
        {
            // Loops are found by stripping leaves. A table with exactly one remaining link is cut
            // off and its neighbour loses that link, until a full pass cuts nothing. Whatever
            // still has links lies on a loop or between loops. Example: A-B, B-C, C-A, C-D strips
            // D, and A, B and C stay, so the result is true.
            bool fCycle = false;
            // No tables or no joins means no edges, so there is nothing that can form a loop.
            if (_lstDataTableInfo.Count == 0 || _lstDataJoinInfo.Count == 0)
            {
                return false;
            }

            int i = 0;

            Hashtable ht = new Hashtable();

            // Get the adjacency matrix
            List<List<int>> lstlst = new List<List<int>>();

            foreach (IDataTableInfo inf in _lstDataTableInfo)
            {
                lstlst.Add(new List<int>());
                // Hashtable.Add throws on a repeated UniqueID, so every table must have a distinct
                // ID. There is no try block here, so the exception reaches the caller.
                ht.Add(inf.UniqueID, i);
                i++;
            }

            foreach (IDataJoinInfo inf in _lstDataJoinInfo)
            {
                // A join whose table is not in the table list gives a null lookup, and the cast to
                // int then throws.
                int i1 = (int)ht[inf.DataTableInfoPrimary.UniqueID];
                int i2 = (int)ht[inf.DataTableInfoSecondary.UniqueID];
                // Each join is stored in both directions. Two joins between the same pair of
                // tables give each table two entries, so neither is ever stripped and the pair
                // counts as a loop. A join from a table to itself adds two entries to one list and
                // also counts as a loop.
                lstlst[i1].Add(i2);
                lstlst[i2].Add(i1);
            }

            // Find a node with only one connection
            bool fRemoved = true;

            // Cutting one leaf can turn its neighbour into a leaf, so passes repeat until one pass
            // removes nothing. A neighbour with a lower index that becomes a leaf is only handled
            // on the next pass.
            while (fRemoved)
            {
                fRemoved = false;

                // Remove all nodes with only one connection
                for (int j = 0; j < lstlst.Count; j++)
                {
                    if (lstlst[j].Count == 1)
                    {
                        fRemoved = true;
                        // Remove takes out only the first matching entry, so one link is dropped
                        // per leaf. The leaf's own list is then cleared so it is not counted
                        // again.
                        lstlst[lstlst[j][0]].Remove(j);
                        lstlst[j].Clear();
                    }
                }
            }

            // Any table that still has links was never reduced to a leaf, which means it sits in a
            // loop or on a path between loops.
            for (int j = 0; j < lstlst.Count; j++)
            {
                if (lstlst[j].Count > 0)
                {
                    fCycle = true;
                }
            }

            return fCycle;
        }

        /// <summary>
        /// This method primarily involves graph theory algorithms
        /// Within the context of this operational it determines
        /// the set of paths that must be passed to optimize the visits
        /// between tables when performing joints.
        /// 
        /// It will do depth-first-search (DFS) to iterate through the joins 
        /// so that all tables that are in the query will be visited through 
        /// the joins in an efficient manner.
        /// 
        /// </summary>
        /// <param name="_lstDataTableInfo">The list of all tables in the project</param>
        /// <param name="_lstDataJoinInfo">The list of all joins in the project</param>
        /// <param name="_htTableToIndex">The index of a table in the _lstDataTableInfo</param>
        /// <returns>An ordered list of the tables used in the query and their routes</returns>
        public static List<int> GetTableVisitingRoute(IDataTableInfoList _lstDataTableInfo, IDataJoinInfoList _lstDataJoinInfo, Hashtable _htTableToIndex)
        {
            // On any exception the route built so far is returned, which may be empty or partial,
            // and the exception is dumped instead of thrown.
            List<int> lstnRoute = new List<int>();

            try
            {
                // Create a hash table that contains the index of an
                // ID in the list of all the IDs
                Hashtable ht = new Hashtable();
                int i = 0;

                foreach (IDataTableInfo inf in _lstDataTableInfo)
                {
                    // Indexes follow the order of _lstDataTableInfo, and every index in the
                    // returned route refers to that order. A repeated UniqueID makes Add throw.
                    ht.Add(inf.UniqueID, i);
                    i++;
                }

                // Get the adjacency matrix
                bool[] afTableUsed = GetTableUsage(_lstDataTableInfo, _lstDataJoinInfo, ht);
                int[] aiCountPrimary = new int[afTableUsed.Length];
                int[] aiCountSecondary = new int[afTableUsed.Length];
                // aiCountIs0 counts, per primary table, its joins flagged IsJalvoNixJoin. Only the
                // primary side is counted.
                int[] aiCountIs0 = new int[afTableUsed.Length];

                for (int j = 0; j < afTableUsed.Length; j++)
                {
                    aiCountPrimary[j] = 0;
                    aiCountSecondary[j] = 0;
                    aiCountIs0[j] = 0;
                }

                List<List<int>> lstlstTableIndex = new List<List<int>>();

                foreach (IDataTableInfo inf in _lstDataTableInfo)
                {
                    lstlstTableIndex.Add(new List<int>());
                }

                // Are there any IZ joins between the tables
                bool fJalvoNixJoin = false;

                // Build an adjacency matrix for the table joins
                foreach (IDataJoinInfo inf in _lstDataJoinInfo)
                {
                    int i1 = (int)ht[inf.DataTableInfoPrimary.UniqueID];
                    int i2 = (int)ht[inf.DataTableInfoSecondary.UniqueID];
                    lstlstTableIndex[i1].Add(i2);
                    lstlstTableIndex[i2].Add(i1);

                    // Determine which are connected to how many tables
                    aiCountPrimary[i1]++;
                    aiCountSecondary[i2]++;

                    // This could be an IZ join which needs special care
                    if (inf.IsJalvoNixJoin)
                    {
                        fJalvoNixJoin = true;
                        aiCountIs0[i1]++;
                    }
                }

                foreach (List<int> lst in lstlstTableIndex)
                {
                    // Sorting makes the depth-first walk visit neighbours in ascending table
                    // index, so the same project always yields the same route.
                    lst.Sort();
                }

                // Do we have a starting node. There may not be one
                // if all the tables have a single connection
                bool[] afTableVisited = new bool[_lstDataTableInfo.Count];

                int iStartTable = -1;

                // Find one table with more than one link
                int iNodeIndex = -1;
                int iMax = 0;
                // The start is the table with the most links, and it needs at least two. The
                // strict greater-than keeps the lowest index on a tie. If every table has one link
                // or none, iStartTable stays -1.
                foreach (List<int> inf in lstlstTableIndex)
                {
                    iNodeIndex++;
                    if (inf.Count > iMax)
                    {
                        if (inf.Count >= 2)
                        {
                            iStartTable = iNodeIndex;
                            iMax = inf.Count;
                        }
                    }
                }

                // Didn't find a good starting point
                if (iStartTable == -1)
                {
                    // With no joins at all, GetTableUsage marks only table 0 as used, so table 0
                    // is the start.
                    iStartTable = 0;

                    // Not item zero, find out which items is used.
                    if (_lstDataJoinInfo.Count > 0)
                    {
                        // This picks the first used table that is the primary side of some join.
                        // If none qualifies the scan wraps back to 0. A table with two or more
                        // links never reaches this branch.
                        while (!afTableUsed[iStartTable] || aiCountPrimary[iStartTable] == 0)
                        {
                            iStartTable++;
                            if (iStartTable >= afTableUsed.Length)
                            {
                                iStartTable = 0;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // We have multiple joins per node, start with a node
                    // that has multiple joins per node and is not an IZ join
                    // since it is likely the join to the fact tables.
                    if (fJalvoNixJoin)
                    {
                        // Despite its name, this holds the largest IZ-join count of any table. It
                        // starts at int.MinValue so the first table always replaces it.
                        int iIs0Min = int.MinValue;

                        int iPrimaryMax = int.MinValue;

                        for (int j = 0; j < afTableUsed.Length; j++)
                        {
                            if (iPrimaryMax < aiCountPrimary[j])
                            {
                                iPrimaryMax = aiCountPrimary[j];
                            }

                            if (iIs0Min < aiCountIs0[j])
                            {
                                iIs0Min = aiCountIs0[j];
                            }
                        }

                        List<int> lstMax = new List<int>();

                        // If there are max keep track of the ones with that value
                        // of the maximum connections for non-IZ joins.
                        if (iIs0Min > 0)
                        {
                            for (int j = 0; j < afTableUsed.Length; j++)
                            {
                                if (aiCountIs0[j] == iIs0Min)
                                {
                                    lstMax.Add(j);
                                }
                            }
                        }

                        // Didn't find any tables with IZ Joins so now
                        // find the table with the maximum connections
                        if (lstMax.Count == 0)
                        {
                            for (int j = 0; j < afTableUsed.Length; j++)
                            {
                                if (aiCountPrimary[j] == iPrimaryMax)
                                {
                                    lstMax.Add(j);
                                }
                            }
                        }

                        // If only one table matches then use it
                        if (lstMax.Count == 1)
                        {
                            iStartTable = lstMax[0];
                        }
                        else
                        {
                            // Example
                            // Table | Primary Ref | Secondary Ref | IsZ
                            // MD1   |     2       |    0          |  1
                            // MD2   |     2       |    0          |  1
                            // MD3   |     0       |    2          |  0
                            // GEO   |     0       |    2          |  0
                            // VCust |     0       |    1          |  0
                            // Fact  |     2       |    1          |  1
                            //
                            //    MD3 <- VCust -> GEO     with arrows pointing to secondary
                            //    ^
                            //    |
                            // MD1 -> Fact <- MD2
                            //
                            int iMaxInZScore = int.MinValue;
                            // iStartTable is reset because the candidates replace the table found
                            // earlier by link count.
                            iStartTable = 0;

                            // Candidates are scanned from the highest index down with a strict
                            // greater-than, so on a tied score the higher table index wins. In the
                            // example above, MD1, MD2 and Fact each have one IZ join. Fact scores
                            // 1000*2-1=1999, MD2 scores 2000 and MD1 scores 2000, so MD2 is
                            // chosen.
                            for (int j = lstMax.Count - 1; j >= 0; j--)
                            {
                                int iTable = lstMax[j];

                                // Add the primary tables to it (the ones without an arrow)
                                // The add the zero joins
                                int iScore = 1000 * aiCountPrimary[iTable] - aiCountSecondary[iTable];

                                if (iScore > iMaxInZScore)
                                {
                                    iMaxInZScore = iScore;
                                    iStartTable = iTable;
                                }
                            }
                        }
                    }
                    else
                    {
                        // There is a table with multiple links, but it is not an
                        // Information zoom join. Almost all standard joins
                        // are from the fact table to dimension tables.
                        // We want to pick the leaf nodes in preference.
                        foreach (int i2 in lstlstTableIndex[iStartTable])
                        {
                            // Leaf nodes are ordered first
                            if (lstlstTableIndex[i2].Count == 1)
                            {
                                afTableVisited[i2] = true;
                                lstnRoute.Add(i2);
                            }
                        }
                    }
                }

                // Make sure this is marked as visited
                afTableVisited[iStartTable] = true;

                // The start is always added, even when no joins exist and it is only table 0.
                lstnRoute.Add(iStartTable);

                // Recursive method to visit tables through joins.
                VisitTableNeighbors(ref lstnRoute, iStartTable, lstlstTableIndex, afTableUsed, afTableVisited);
            }
            catch (System.Exception ex)
            {
                IZDumpManager.DumpException(ex);
            }

            return lstnRoute;
        }

        /// <summary>
        /// This method primarily involves graph theory algorithms
        /// Within the context of this operational it determines
        /// the set of paths that must be passed to optimize the visits
        /// between tables when performing joints.
        /// 
        /// It will do depth-first-search (DFS) to iterate through the joins 
        /// so that all tables that are in the query will be visited through 
        /// the joins in an efficient manner.
        /// 
        /// </summary>
        /// <param name="_lstDataTableInfo">The list of all tables in the project</param>
        /// <param name="_lstDataJoinInfo">The list of all joins in the project</param>
        /// <param name="_htTableToIndex">The index of a table in the _lstDataTableInfo</param>
        /// <returns>An ordered list of the tables used in the query and their routes</returns>
        public static List<int> GetTableVisitingRouteOriginal(IDataTableInfoList _lstDataTableInfo, IDataJoinInfoList _lstDataJoinInfo, Hashtable _htTableToIndex)
        {
            List<int> lstnRoute = new List<int>();

            try
            {
                // Create a hash table that contains the index of an
                // ID in the list of all the IDs
                Hashtable ht = new Hashtable();
                int i = 0;

                foreach (IDataTableInfo inf in _lstDataTableInfo)
                {
                    ht.Add(inf.UniqueID, i);
                    i++;
                }

                // Get the adjacency matrix
                bool[] afTableUsed = GetTableUsage(_lstDataTableInfo, _lstDataJoinInfo, ht);
                int[] aiCountPrimary = new int[afTableUsed.Length];
                int[] aiCountSecondary = new int[afTableUsed.Length];
                int[] aiCountIs0 = new int[afTableUsed.Length];

                for (int j = 0; j < afTableUsed.Length; j++)
                {
                    aiCountPrimary[j] = 0;
                    aiCountSecondary[j] = 0;
                    aiCountIs0[j] = 0;
                }

                List<List<int>> lstlstTableIndex = new List<List<int>>();

                foreach (IDataTableInfo inf in _lstDataTableInfo)
                {
                    lstlstTableIndex.Add(new List<int>());
                }

                // Are there any IZ joins between the tables
                bool fJalvoNixJoin = false;

                // Build an adjacency matrix for the table joins
                foreach (IDataJoinInfo inf in _lstDataJoinInfo)
                {
                    int i1 = (int)ht[inf.DataTableInfoPrimary.UniqueID];
                    int i2 = (int)ht[inf.DataTableInfoSecondary.UniqueID];
                    lstlstTableIndex[i1].Add(i2);
                    lstlstTableIndex[i2].Add(i1);

                    // Determine which are connected to how many tables
                    aiCountPrimary[i1]++;
                    aiCountSecondary[i2]++;

                    // This could be an IZ join which needs special care
                    if (inf.IsJalvoNixJoin)
                    {
                        fJalvoNixJoin = true;
                        aiCountIs0[i1]++;
                    }
                }

                foreach (List<int> lst in lstlstTableIndex)
                {
                    lst.Sort();
                }

                // Do we have a starting node. There may not be one
                // if all the tables have a single connection
                bool[] afTableVisited = new bool[_lstDataTableInfo.Count];

                int iStartTable = -1;

                // Find one table with more than one link
                int iNodeIndex = -1;
                int iMax = 0;
                foreach (List<int> inf in lstlstTableIndex)
                {
                    iNodeIndex++;
                    if (inf.Count > iMax)
                    {
                        if (inf.Count >= 2)
                        {
                            iStartTable = iNodeIndex;
                            iMax = inf.Count;
                        }
                    }
                }

                // Didn't find a good starting point
                if (iStartTable == -1)
                {
                    iStartTable = 0;

                    // Not item zero, find out which items is used.
                    if (_lstDataJoinInfo.Count > 0)
                    {
                        while (!afTableUsed[iStartTable] || aiCountPrimary[iStartTable] == 0)
                        {
                            iStartTable++;
                            if (iStartTable >= afTableUsed.Length)
                            {
                                iStartTable = 0;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // We have multiple joins per node, start with a node
                    // that has multiple joins per node and is not an IZ join
                    // since it is likely the join to the fact tables.
                    if (fJalvoNixJoin)
                    {
                        int iIs0Min = int.MinValue;

                        int iPrimaryMax = int.MinValue;

                        for (int j = 0; j < afTableUsed.Length; j++)
                        {
                            if (iPrimaryMax < aiCountPrimary[j])
                            {
                                iPrimaryMax = aiCountPrimary[j];
                            }

                            if (iIs0Min < aiCountIs0[j])
                            {
                                iIs0Min = aiCountIs0[j];
                            }
                        }

                        List<int> lstMax = new List<int>();

                        // If there are max keep track of the ones with that value
                        // of the maximum connections for non-IZ joins.
                        if (iIs0Min > 0)
                        {
                            for (int j = 0; j < afTableUsed.Length; j++)
                            {
                                if (aiCountIs0[j] == iIs0Min)
                                {
                                    lstMax.Add(j);
                                }
                            }
                        }

                        // Didn't find any tables with IZ Joins so now
                        // find the table with the maximum connections
                        if (lstMax.Count == 0)
                        {
                            for (int j = 0; j < afTableUsed.Length; j++)
                            {
                                if (aiCountPrimary[j] == iPrimaryMax)
                                {
                                    lstMax.Add(j);
                                }
                            }
                        }

                        // If only one table matches then use it
                        if (lstMax.Count == 1)
                        {
                            iStartTable = lstMax[0];
                        }
                        else
                        {
                            // Example
                            // Table | Primary Ref | Secondary Ref | IsZ
                            // MD1   |     2       |    0          |  1
                            // MD2   |     2       |    0          |  1
                            // MD3   |     0       |    2          |  0
                            // GEO   |     0       |    2          |  0
                            // VCust |     0       |    1          |  0
                            // Fact  |     2       |    1          |  1
                            //
                            //    MD3 <- VCust -> GEO     with arrows pointing to secondary
                            //    ^
                            //    |
                            // MD1 -> Fact <- MD2
                            //
                            int iMaxInZScore = int.MinValue;
                            iStartTable = 0;

                            for (int j = lstMax.Count - 1; j >= 0; j--)
                            {
                                int iTable = lstMax[j];

                                // Add the primary tables to it (the ones without an arrow)
                                // The add the zero joins
                                int iScore = 1000 * aiCountPrimary[iTable] - aiCountSecondary[iTable];

                                if (iScore > iMaxInZScore)
                                {
                                    iMaxInZScore = iScore;
                                    iStartTable = iTable;
                                }
                            }
                        }
                    }
                    else
                    {
                        // There is a table with multiple links, but it is not an
                        // Information zoom join. Almost all standard joins
                        // are from the fact table to dimension tables.
                        // We want to pick the leaf nodes in preference.
                        foreach (int i2 in lstlstTableIndex[iStartTable])
                        {
                            // Leaf nodes are ordered first
                            if (lstlstTableIndex[i2].Count == 1)
                            {
                                afTableVisited[i2] = true;
                                lstnRoute.Add(i2);
                            }
                        }
                    }
                }

                // Make sure this is marked as visited
                afTableVisited[iStartTable] = true;

                lstnRoute.Add(iStartTable);

                // Recursive method to visit tables through joins.
                VisitTableNeighbors(ref lstnRoute, iStartTable, lstlstTableIndex, afTableUsed, afTableVisited);
            }
            catch (System.Exception ex)
            {
                IZDumpManager.DumpException(ex);
            }

            return lstnRoute;
        }

        /// <summary>
        /// This is a utility method used to help with graph traversals.
        /// This is a recursive method that will visit nodes (_iTable)
        /// and all its neighbors, and their neighbors, and so on
        /// </summary>
        /// <param name="_lstnRoute">The tables visited so far</param>
        /// <param name="_iTable">The current table</param>
        /// <param name="_lstlstTableIndex">A table containing sets of neighbors for each table</param>
        /// <param name="_afTableUsed">Which tables are used in the query</param>
        /// <param name="_afTableVisited">Have we already visited that table</param>
        /// <returns>The number of links added in this method</returns>
        private static int VisitTableNeighbors(ref List<int> _lstnRoute,
                                               int _iTable,
                                               List<List<int>> _lstlstTableIndex,
                                               bool[] _afTableUsed,
                                               bool[] _afTableVisited)
        {
            // Depth-first walk over the adjacency lists. A table is appended the first time it is
            // reached, only if it is used, and never twice because it is marked before recursing.
            // Recursion depth can reach the number of tables.
            int iVisitCount = 0;

            for (int i = 0; i < _lstlstTableIndex[_iTable].Count; i++)
            {
                int iTable = _lstlstTableIndex[_iTable][i];

                // If we should use it and we haven't used it yet, then mark it and visit
                // it neighbors
                if (_afTableUsed[iTable] && !_afTableVisited[iTable])
                {
                    // The table is marked before recursing so that loops in the join graph cannot
                    // cause endless recursion.
                    _afTableVisited[iTable] = true;

                    _lstnRoute.Add(iTable);
                    iVisitCount++;

                    iVisitCount += VisitTableNeighbors(ref _lstnRoute, iTable, _lstlstTableIndex, _afTableUsed, _afTableVisited);
                }
            }

            // The return value counts the tables appended by this call and all calls below it.
            return iVisitCount;
        }

        /// <summary>
        /// With a graph of all tables in the query determined earlier
        /// this method will then find a spanning tree used to visit the
        /// joins from the root table to all child tables.
        /// </summary>
        /// <param name="_lstnTables">The tables used in the query in the order computed earlier</param>
        /// <param name="_lstDataTableInfo">The list of all tables in the project</param>
        /// <param name="_lstDataJoinInfo">The list of all joins in the project</param>
        /// <param name="_htTableToIndex">The index of a table in the _lstDataTableInfo</param>
        /// <returns>An ordered list of joins to use in the query</returns>
        public static List<int> GetJoinVisitingRoute(List<int> _lstnTables, IDataTableInfoList _lstDataTableInfo, IDataJoinInfoList _lstDataJoinInfo, Hashtable _htTableToIndex)
        {
            // On an exception the joins found so far are returned and the exception is dumped.
            List<int> lstnJoinOrder = new List<int>();

            // IndexOf comes from DataJoinInfoList. If the list is another IDataJoinInfoList, this
            // is null and the first join found throws, which is caught below.
            DataJoinInfoList lstIDataJoinInfo = _lstDataJoinInfo as DataJoinInfoList;

            try
            {
                // Every pair of tables is tried with the earlier route table first, so the joins
                // come out in route order. The cost is n*(n-1)/2 lookups for n route tables.
                for (int i = 0; i < _lstnTables.Count; i++)
                {
                    for (int j = i + 1; j < _lstnTables.Count; j++)
                    {
                        IDataTableInfo infPrim = _lstDataTableInfo[_lstnTables[i]];
                        IDataTableInfo infSec = _lstDataTableInfo[_lstnTables[j]];
                        IDataJoinInfo infDataJoin = _lstDataJoinInfo.FindElementByDataTableInfos(infPrim, infSec);
                        if (infDataJoin != null)
                        {
                            // The index refers to the position of the join in _lstDataJoinInfo.
                            lstnJoinOrder.Add(lstIDataJoinInfo.IndexOf(infDataJoin));
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                IZDumpManager.DumpException(ex);
            }

            return lstnJoinOrder;
        }

        /// <summary>
        /// This returns a BitArray that is the same size as the tables in the projects.
        /// The BitArray has Boolean values that matche the index of a Table in the _lstDataTableInfo.
        /// If a table is used in a Join it will be true.  Otherwise false.
        /// </summary>
        /// <param name="_lstDataTableInfo">The list of all tables in the project</param>
        /// <param name="_lstDataJoinInfo">The list of all joins in the project</param>
        /// <param name="_htTableToIndex">The index of a table in the _lstDataTableInfo</param>
        /// <returns>The BitArray of whether a table is used in the project</returns>
        public static bool[] GetTableUsage(IDataTableInfoList _lstDataTableInfo, IDataJoinInfoList _lstDataJoinInfo, Hashtable _htTableToIndex)
        {
            // Build a Marking matrix.
            bool[] afVisited = new bool[_lstDataTableInfo.Count];
            try
            {
                // With no joins only table 0 counts as used, so a single-table query still has one
                // table. An empty table list makes this throw, the exception is caught, and an
                // empty array is returned.
                if (_lstDataJoinInfo.Count == 0)
                {
                    afVisited[0] = true;
                }
                else
                {
                    // A table that appears in no join stays false and is skipped by the route
                    // walk.
                    foreach (IDataJoinInfo inf in _lstDataJoinInfo)
                    {
                        int i1 = (int)_htTableToIndex[inf.DataTableInfoPrimary.UniqueID];
                        int i2 = (int)_htTableToIndex[inf.DataTableInfoSecondary.UniqueID];
                        afVisited[i1] = true;
                        afVisited[i2] = true;
                    }
                }
            }
            catch (System.Exception ex)
            {
                IZDumpManager.DumpException(ex);
            }


            return afVisited;
        }

        /// <summary>
        /// This takes a single table (_infoDataTable) and determines if
        /// it is in any path with tables declared as destination tables.
        /// 
        /// _infoDataTable : Is the source
        /// _lstDataTableInfoAll : Are all tables
        /// _lstDataTableInfoDestination : Are the destination tables
        /// _lstDataJoinInfo : Are the joins between the tables
        /// </summary>
        /// <param name="_infoDataTable">The single table to check</param>
        /// <param name="_lstDataTableInfoAll">All of the tables in the project</param>
        /// <param name="_lstDataTableInfoDestination">The destination tables</param>
        /// <param name="_lstDataJoinInfo">The joins</param>
        /// <returns>Whether the table is in the path</returns>
        public static bool FindLink(IDataTableInfo _infoDataTable,
                                    IDataTableInfoList _lstDataTableInfoAll,
                                    IDataTableInfoList _lstDataTableInfoDestination,
                                    IDataJoinInfoList _lstDataJoinInfo)
        {
            // The result is false when there are no destinations and whenever an exception is
            // caught.
            bool fFound = false;
            try
            {
                if (_lstDataTableInfoDestination != null && _lstDataTableInfoDestination.Count > 0)
                {
                    Hashtable ht = new Hashtable();
                    int i = 0;

                    foreach (IDataTableInfo inf in _lstDataTableInfoAll)
                    {
                        ht.Add(inf.UniqueID, i);
                        i++;
                    }

                    // Get the adjacency matrix
                    List<List<int>> lstlst = new List<List<int>>();
                    List<bool> lstfVisited = new List<bool>();

                    foreach (IDataTableInfo inf in _lstDataTableInfoAll)
                    {
                        lstlst.Add(new List<int>());
                        lstfVisited.Add(false);
                    }

                    List<int> lstnDest = new List<int>();
                    foreach (IDataTableInfo inf in _lstDataTableInfoDestination)
                    {
                        // Each destination must also be in _lstDataTableInfoAll, or the cast of
                        // the null lookup throws and the result is false.
                        int i1 = (int)ht[inf.UniqueID];
                        lstnDest.Add(i1);
                    }

                    // Modify all the joins. We will use them if they are not
                    // an Information Zoom Join.
                    foreach (IDataJoinInfo inf in _lstDataJoinInfo)
                    {
                        int i1 = (int)ht[inf.DataTableInfoPrimary.UniqueID];
                        int i2 = (int)ht[inf.DataTableInfoSecondary.UniqueID];
                        // IZ joins are left out, so only standard joins can make a path to a
                        // destination.
                        if (!inf.IsJalvoNixJoin)
                        {
                            lstlst[i1].Add(i2);
                            lstlst[i2].Add(i1);
                        }
                    }


                    int iMain = (int)ht[_infoDataTable.UniqueID];
                    // The source is marked visited first, so the search never returns through it.
                    // A source that is itself a destination still needs a path to another
                    // destination.
                    lstfVisited[iMain] = true;
                    fFound = FindLink(iMain, lstnDest, lstlst, lstfVisited, ht);
                }
            }
            catch (System.Exception ex)
            {
                IZDumpManager.DumpException(ex);
            }

            return fFound;
        }

        /// <summary>
        /// This is a utility method used to help with finding a link
        /// for a table.
        /// 
        /// _iTableIndexMain : The main table to check for a link
        /// _lstnDestination : The destination tables being searched
        /// _lstlstTableIndex : The link matrix between all tables
        /// _lstfTableVisited : The Visited table indicies
        /// _htTableToIndex : The hashtable to find a table in the list
        /// </summary>
        /// <param name="_iTableIndexMain">The main table to check for a link</param>
        /// <param name="_lstnDestination">The destination tables being searched</param>
        /// <param name="_lstlstTableIndex">The link matrix between all tables</param>
        /// <param name="_lstfTableVisited">The visited table indicies</param>
        /// <param name="_htTableToIndex">The hashtable to find a table in the list</param>
        /// <returns>Whether a link to a destination table was found</returns>
        public static bool FindLink(int _iTableIndexMain, 
                                    List<int> _lstnDestination,
                                    List<List<int>> _lstlstTableIndex,
                                    List<bool> _lstfTableVisited,
                                    Hashtable _htTableToIndex)
        {
            // Neighbours are checked for being a destination before any deeper search, so a direct
            // link is found without recursing. Visited marks stay set across branches, so each
            // table is expanded at most once per search.
            try
            {
                // Search the list of table indexes to see if we have a direct connection
                // between the main table and the list of destination tables
                foreach (int i in _lstlstTableIndex[_iTableIndexMain])
                {
                    // We haven't visited it yet
                    if (!_lstfTableVisited[i])
                    {
                        // Is in the list of tables we are looking for
                        if (_lstnDestination.Contains(i))
                        {
                            // We found a link to one of the main tables
                            return true;
                        }
                    }
                }

                // Since it wasn't found above now search on the neighbors
                // Search the list of table indexes to see if we have any
                // tables that could lead to a connection to a main table
                foreach (int i in _lstlstTableIndex[_iTableIndexMain])
                {
                    // We haven't visited it yet
                    if (!_lstfTableVisited[i])
                    {
                        // The neighbour is marked before recursing so that loops among the joins
                        // cannot recurse forever.
                        _lstfTableVisited[i] = true;
                        if (FindLink(i, _lstnDestination, _lstlstTableIndex, _lstfTableVisited, _htTableToIndex))
                        {
                            return true;
                        }
                    }
                }

            }
            catch (System.Exception ex)
            {
                IZDumpManager.DumpException(ex);
            }

            return false;
        }
    }
}
