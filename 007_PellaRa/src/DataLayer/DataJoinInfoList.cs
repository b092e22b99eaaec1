/*
 * Keeps a list of joins and offers lookups that ignore direction: finding the join between two
 * queries or between two tables in either order, and building a new list of the joins whose two
 * tables both belong to one query.
 */
using System.Collections.Generic;
using System.Diagnostics;


namespace PellaRa.DataLayer
{
	[DebuggerDisplay("{DebuggerDisplayInfo}")]
	public class DataJoinInfoList : List<IDataJoinInfo>, IDataJoinInfoList
	{
		/// <summary>
		/// Tests whether each query's table list contains the join's table objects, in both
		/// directions, and returns the first match or null.
		/// </summary>
		public IDataJoinInfo FindElementByDataQueryInfos ( IDataQueryInfo _infoDataQuery1, IDataQueryInfo _infoDataQuery2 )
		{
			foreach ( IDataJoinInfo infoDataJoin in this )
			{
				if ( _infoDataQuery1.DataTableInfoList.Contains ( infoDataJoin.DataTableInfoPrimary ) && _infoDataQuery2.DataTableInfoList.Contains ( infoDataJoin.DataTableInfoSecondary ) )
				{
					return infoDataJoin;
				}

				if ( _infoDataQuery2.DataTableInfoList.Contains ( infoDataJoin.DataTableInfoPrimary ) && _infoDataQuery1.DataTableInfoList.Contains ( infoDataJoin.DataTableInfoSecondary ) )
				{
					return infoDataJoin;
				}
			}
			return null;
		}


		/// <summary>
		/// Compares UniqueIDs in either order; e.g. tables A and B match a join stored as B to A.
		/// Each join's two tables are read without a null check.
		/// </summary>
		public IDataJoinInfo FindElementByDataTableInfos ( IDataTableInfo _infoDataTable1, IDataTableInfo _infoDataTable2 )
		{
			foreach ( IDataJoinInfo infoDataJoin in this )
			{
				if ( _infoDataTable1.UniqueID == infoDataJoin.DataTableInfoPrimary.UniqueID && _infoDataTable2.UniqueID == infoDataJoin.DataTableInfoSecondary.UniqueID )
				{
					return infoDataJoin;
				}
				else if ( _infoDataTable1.UniqueID == infoDataJoin.DataTableInfoSecondary.UniqueID && _infoDataTable2.UniqueID == infoDataJoin.DataTableInfoPrimary.UniqueID )
				{
					return infoDataJoin;
				}
			}
			return null;
		}


		/// <summary>
		/// Leaves this list unchanged and returns a new list with each join whose primary and
		/// secondary tables are both found by ID in the query.
		/// </summary>
		public IDataJoinInfoList RemoveNonQueryJoins ( IDataQueryInfo infoDataQuery )
		{
			IDataJoinInfoList infoDataJoinsOfQuery = new DataJoinInfoList();
			foreach ( IDataJoinInfo infoDataJoin in this )
			{
				if ( infoDataQuery.DataTableInfoList.FindElementByUniqueID ( infoDataJoin.DataTableInfoPrimary.UniqueID ) != null && infoDataQuery.DataTableInfoList.FindElementByUniqueID ( infoDataJoin.DataTableInfoSecondary.UniqueID ) != null )
				{
					infoDataJoinsOfQuery.Add ( infoDataJoin );
				}
			}
			return infoDataJoinsOfQuery;
		}


		#region DebuggerDisplayInfo
		/// <summary>
		/// Example: an A Left-join B and a C Inner-join D give "Count=2 ( A[&gt;B, C[]D )".
		/// </summary>
		public string DebuggerDisplayInfo
		{
			get
			{
				string result = "Count=";
				result += Count.ToString ();
				result += " ( ";
				bool first = true;
				foreach ( IDataJoinInfo infoDataJoin in this )
				{
					if ( first )
					{
						first = false;
					}
					else
					{
						result += ", ";
					}
					result += infoDataJoin.DataTableInfoPrimary.DataTableName;
					switch ( infoDataJoin.JoinType )
					{
						case JoinType.Inner:
							result += "[]";
							break;
						case JoinType.Left:
							result += "[>";
							break;
						case JoinType.Right:
							result += "<]";
							break;
						case JoinType.Full:
							result += "<>";
							break;
					}
					result += infoDataJoin.DataTableInfoSecondary.DataTableName;
				}
				result += " )";
				return result;
			}
		}
		#endregion DebuggerDisplayInfo


		/// <summary>
		/// Explicit interface member that returns the struct enumerator of the base List.
		/// </summary>
		List<IDataJoinInfo>.Enumerator IDataJoinInfoList.GetEnumerator ()
		{
			return GetEnumerator ();
		}
	}
}
