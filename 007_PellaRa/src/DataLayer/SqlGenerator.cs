/*
 * Builds SQL SELECT text from query, table, column, join and filter descriptions, with each choice
 * steered by bit tests on SqlCreationFlags. GenerateSQLStatementForQuery merges the database's
 * flags with the caller's, then appends SELECT, TOP, the column list, FROM with joins, the filter
 * and the row-limit clause to one StringBuilder. Joins come out in one of three styles: a comma
 * table list plus WHERE conditions, chained explicit JOINs, or nested parenthesised JOINs. A
 * parallel set of private builders makes a preview statement from fixed sample names. Static
 * counters and dictionaries keyed by data source UniqueID hand out "tN" table prefixes and "[#N]"
 * source prefixes, shared by every caller in the process.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using PrinoNex;
using IZLocalization;

namespace PellaRa.DataLayer
{
	public static class SqlGenerator
	{
		/// <summary>
		/// Builds " ON a = b AND c = d" from the join's key pairs. Each primary key column is
		/// qualified with the join's primary table and each secondary one with its secondary table,
		/// not with the column's own DataTableInfo as GetSqlJoinAsWhereText does. Example: two
		/// pairs (x,x) and (y,y) between A and B give " ON A.x = B.x AND A.y = B.y". A join with no
		/// items yields just " ON ".
		/// </summary>
		internal static string GetOnClauseText(IDataJoinInfo dataJoinInfo, SqlCreationFlags _flagsSqlCreation)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(" ON ");
			IDataTableInfo table1 = dataJoinInfo.DataTableInfoPrimary;
			IDataTableInfo table2 = dataJoinInfo.DataTableInfoSecondary;
			int count = dataJoinInfo.JoinInfoItems.Count;
			for (int i = 0; i < count; i++)
			{
				IDataColumnInfo column1 = dataJoinInfo.JoinInfoItems[i].KeyColumnPrimary;
				IDataColumnInfo column2 = dataJoinInfo.JoinInfoItems[i].KeyColumnSecondary;

				AppendColumn(sb, _flagsSqlCreation, dataJoinInfo, table1, column1);
				sb.Append(" = ");
				AppendColumn(sb, _flagsSqlCreation, dataJoinInfo, table2, column2);
				// The separator goes only between pairs, so the clause never ends in a dangling
				// AND.
				if (i < count - 1)
				{
					sb.Append(" AND ");
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// Returns the join keyword plus " JOIN ", preceded by a tab under UseIndention. When
		/// _fFirstToSecond is false the primary table is the one written after JOIN, so LEFT and
		/// RIGHT swap to keep the outer side on the same table. Example: a Left join with
		/// _fFirstToSecond false gives "RIGHT JOIN ". Inner and Full don't depend on direction.
		/// </summary>
		public static string GetSqlJoinTypeText(IDataJoinInfo dataJoinInfo, bool _fFirstToSecond, SqlCreationFlags _flagsSqlCreation, bool fFirstToSecond)
		{
			StringBuilder sb = new StringBuilder();
			if (SqlCreationFlagsHelper.TestFlag(_flagsSqlCreation, SqlCreationFlags.UseIndention))
			{
				sb.Append("\t");
			}
			bool fReversed = dataJoinInfo.IsReversed;
			switch (dataJoinInfo.JoinType)
			{
				case JoinType.Inner:
					sb.Append("INNER");
					break;
				case JoinType.Left:
					sb.Append(_fFirstToSecond ? "LEFT" : "RIGHT");
					break;
				case JoinType.Right:
					sb.Append(_fFirstToSecond ? "RIGHT" : "LEFT");
					break;
				case JoinType.Full:
					sb.Append("FULL");
					break;
				// Unknown and other types give a bare " JOIN " with no keyword.
				case JoinType.Unknown:
				default:
					break;
			}
			sb.Append(" JOIN ");
			return sb.ToString();
		}

		/// <summary>
		/// Writes "FROM" with the first join's primary table, then one "JOIN table ON ..." line per
		/// join in list order. Tables are tracked by their position in _dataTableInfoList, so every
		/// table a join names must be in that list. On any exception the text built so far is
		/// returned.
		/// </summary>
		public static string GetSqlJoinListExplicitText(SqlCreationFlags _flagsSqlCreation, IDataTableInfoList _dataTableInfoList, IDataJoinInfoList _dataJoinInfoList, IList<int> _tableVisitingRoute)
		{
			StringBuilder sb = new StringBuilder();
			try
			{
				// Maps each table's UniqueID to its list position. A duplicate UniqueID makes Add
				// throw, and the catch then returns an empty string.
				Hashtable hashtable = new Hashtable();
				int index = 0;
				foreach (IDataTableInfo dataTableInfo in _dataTableInfoList)
				{
					hashtable.Add(dataTableInfo.UniqueID, index);
					index++;
				}
				bool[] tableReferenced = new bool[_dataTableInfoList.Count];
				bool[] tableJoined = new bool[_dataTableInfoList.Count];

				int joinListIndex = 0;
				for (int iIndexInJoinInfoList = 0; iIndexInJoinInfoList < _dataJoinInfoList.Count; iIndexInJoinInfoList++)
				{
					IDataJoinInfo joinInfo = _dataJoinInfoList[iIndexInJoinInfoList];
					// A table missing from the list makes the Hashtable indexer return null, and
					// the unboxing cast throws, which cuts the output off at the previous join.
					int nIndexPrimaryTable = (int)hashtable[joinInfo.DataTableInfoPrimary.UniqueID];
					int nIndexSecondaryTable = (int)hashtable[joinInfo.DataTableInfoSecondary.UniqueID];
					// Only the first join opens the FROM clause, and its primary table counts as
					// already written.
					if (iIndexInJoinInfoList == 0)
					{
						sb.Append("\r\n");
						if (SqlCreationFlagsHelper.TestFlag(_flagsSqlCreation, SqlCreationFlags.UseIndention))
						{
							sb.Append("\t");
						}
						sb.Append("FROM ");
						sb.Append(joinInfo.DataTableInfoPrimary.GetSqlTableText(_flagsSqlCreation));
						tableReferenced[nIndexPrimaryTable] = true;
					}
					bool fFirstToSecond = tableReferenced[nIndexPrimaryTable];
					sb.Append("\r\n");
					sb.Append(GetSqlJoinTypeText(joinInfo, fFirstToSecond, _flagsSqlCreation, fFirstToSecond));
					IDataTableInfo tableInfoJoin = fFirstToSecond ? joinInfo.DataTableInfoSecondary : joinInfo.DataTableInfoPrimary;
					sb.Append(tableInfoJoin.GetSqlTableText(_flagsSqlCreation));
					sb.Append(GetOnClauseText(joinInfo, _flagsSqlCreation));
					joinListIndex++;
					// Both tables are marked after each join so that later joins can decide which
					// side is new.
					tableReferenced[nIndexPrimaryTable] = true;
					tableReferenced[nIndexSecondaryTable] = true;
				}
			}
			catch (Exception ex)
			{
                IZDumpManager.DumpException(ex);
				string s = ex.Message;
			}
			return sb.ToString();
		}


		/// <summary>
		/// Builds the nested form. Tables are taken in _tableVisitingRoute order, not from the join
		/// objects, and a " (" is opened before the right table of every join but the last. A
		/// second pass then appends the ON clauses in reverse join order so that each one closes
		/// its own parenthesis. Example with two joins and route [0,1,2]: "FROM T0 INNER JOIN  (T1
		/// INNER JOIN T2 ON J1) ON J0". The route must hold at least one more entry than there are
		/// joins, or the index throws and the partial text is returned.
		/// </summary>
		public static string GetSqlJoinListTraditionalText(SqlCreationFlags _flagsSqlCreation, IDataTableInfoList _dataTableInfoList, IDataJoinInfoList _dataJoinInfoList, IList<int> _tableVisitingRoute)
		{
			StringBuilder sb = new StringBuilder();
			try
			{
				Hashtable hashtable = new Hashtable();
				int index = 0;
				foreach (IDataTableInfo dataTableInfo in _dataTableInfoList)
				{
					hashtable.Add(dataTableInfo.UniqueID, index);
					index++;
				}
				bool[] tableReferenced = new bool[_dataTableInfoList.Count];
				bool[] tableJoined = new bool[_dataTableInfoList.Count];
				
				int joinListIndex = 0;
				for (int iIndexInJoinInfoList = 0; iIndexInJoinInfoList < _dataJoinInfoList.Count; iIndexInJoinInfoList++)
				{
					IDataJoinInfo joinInfo = _dataJoinInfoList[iIndexInJoinInfoList];
					int nIndexPrimaryTable = (int)hashtable[joinInfo.DataTableInfoPrimary.UniqueID];
					int nIndexSecondaryTable = (int)hashtable[joinInfo.DataTableInfoSecondary.UniqueID];
					// The first join writes two route tables, the FROM table and the first joined
					// one; each later join writes exactly one more.
					if (iIndexInJoinInfoList == 0)
					{
						sb.Append("\r\n");
						if (SqlCreationFlagsHelper.TestFlag(_flagsSqlCreation, SqlCreationFlags.UseIndention))
						{
							sb.Append("\t");
						}
						sb.Append("FROM ");
						sb.Append(_dataTableInfoList[_tableVisitingRoute[joinListIndex]].GetSqlTableText(_flagsSqlCreation));
						joinListIndex++;
						sb.Append(" ");
						// Passing true keeps every join keyword in its stored Left/Right direction
						// in this style.
						sb.Append(GetSqlJoinTypeText(joinInfo, true, _flagsSqlCreation, true));
						if (iIndexInJoinInfoList < _dataJoinInfoList.Count - 1)
						{
							sb.Append(" (");
						}
						sb.Append(_dataTableInfoList[_tableVisitingRoute[joinListIndex]].GetSqlTableText(_flagsSqlCreation));
						joinListIndex++;
					}
					else
					{
						bool fFirstToSecond = !tableReferenced[nIndexSecondaryTable];
						sb.Append(" ");
						sb.Append(GetSqlJoinTypeText(joinInfo, true, _flagsSqlCreation, fFirstToSecond));
						if (iIndexInJoinInfoList < _dataJoinInfoList.Count - 1)
						{
							sb.Append(" (");
						}
						sb.Append(_dataTableInfoList[_tableVisitingRoute[joinListIndex]].GetSqlTableText(_flagsSqlCreation));
						joinListIndex++;
					}
					tableReferenced[nIndexPrimaryTable] = true;
					tableReferenced[nIndexSecondaryTable] = true;
				}
				// The ON clauses run from the last join back to the first, so the innermost nested
				// join is closed first. A ")" follows every clause except the first join's, which
				// matches the n−1 openings made above for n joins. A single join therefore gets no
				// parentheses at all.
				for (int iIndexInJoinInfoList = _dataJoinInfoList.Count - 1; iIndexInJoinInfoList >= 0; iIndexInJoinInfoList--)
				{
					IDataJoinInfo joinInfo = _dataJoinInfoList[iIndexInJoinInfoList];
					int nIndexPrimaryTable = (int)hashtable[joinInfo.DataTableInfoPrimary.UniqueID];
					int nIndexSecondaryTable = (int)hashtable[joinInfo.DataTableInfoSecondary.UniqueID];

					bool fFirstToSecond = tableJoined[nIndexSecondaryTable];

					sb.Append(GetOnClauseText(joinInfo, _flagsSqlCreation));
					if (iIndexInJoinInfoList > 0)
					{
						sb.Append(")");
					}
					tableJoined[nIndexPrimaryTable] = true;
					tableJoined[nIndexSecondaryTable] = true;
				}
			}
			catch (Exception ex)
			{
                IZDumpManager.DumpException(ex);
				string s = ex.Message;
			}
			return sb.ToString();
		}
		
		/// <summary>
		/// Writes the selected columns in the data source's DataColumnInfoOrderList order, looking
		/// each UniqueID up in the query and skipping IDs it can't find. Each column is rendered by
		/// GetSqlColumnText and followed by " AS alias" when ColumnAlias is set. UseAsForAlias only
		/// decides whether the alias is wrapped in table.AliasQuoteChar; the " AS " keyword is
		/// written either way. Example: alias Total with the flag set and AliasQuoteChar " gives `
		/// AS "Total"`.
		/// </summary>
		internal static string GetSqlColumnList(IDataQueryInfo query, SqlCreationFlags _flagsSqlCreation)
		{
			StringBuilder sb = new StringBuilder();
			try
			{
				bool fUseAs = SqlCreationFlagsHelper.TestFlag(_flagsSqlCreation, SqlCreationFlags.UseAsForAlias);
				// True until the first column is written, so the comma goes before every column
				// except the first one actually selected.
				bool fFirstColumnAppended = true;
				foreach (Guid columnUniqueID in query.DataSourceInfo.DataColumnInfoOrderList)
				{
					IDataColumnInfo column = query.FindDataColumnByUniqueID(columnUniqueID);
					if (column == null)
					{
						continue;
					}
					bool fAppendThisColumn;
					// Hidden columns and columns removed by a schema refresh are never selected.
					// Composite keys are selected only with JalvoNixFieldNotation.
					fAppendThisColumn = column.VisibleInJalvoNix && !column.SchemaRefreshRemovedColumn;
					// The composite-key test can only remove a column. It never brings back one
					// that failed the visibility check above.
					if (column.IsCompositeKey)
					{
						if (SqlCreationFlagsHelper.TestFlag(_flagsSqlCreation, SqlCreationFlags.JalvoNixFieldNotation))
						{
						}
						else
						{
							fAppendThisColumn = false;
						}
					}
					if (fAppendThisColumn)
					{
						IDataTableInfo table = column.DataTableInfo;
						if (fFirstColumnAppended == false)
						{
							sb.Append(", ");
						}
						sb.Append(GetSqlColumnText(table, column, _flagsSqlCreation));
						if (!string.IsNullOrEmpty(column.ColumnAlias))
						{
							sb.Append(" AS ");
							if (fUseAs)
							{
								sb.Append(table.AliasQuoteChar);
							}
							sb.Append(column.ColumnAlias);
							if (fUseAs)
							{
								sb.Append(table.AliasQuoteChar);
							}
						}
						fFirstColumnAppended = false;
					}
				}
			}
			catch (Exception ex)
			{
				string s = ex.Message;
                IZDumpManager.DumpException(ex);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Lists tables in _tableVisitingRoute order as "T, T, T", after a newline and an optional
		/// tab. Example: route [2,0] with indentation gives "\r\n\tT2, T0". An empty route yields
		/// an empty string.
		/// </summary>
		internal static string GetSqlTableNamesCommaSeparated(SqlCreationFlags sqlCreationFlags, IDataTableInfoList _dataTableInfoList, IList<int> _tableVisitingRoute)
		{
			StringBuilder sb = new StringBuilder();
			try
			{
				Hashtable hashtableIndex = new Hashtable();
				int index = 0;
				foreach (IDataTableInfo dataTableInfo in _dataTableInfoList)
				{
					hashtableIndex.Add(dataTableInfo.UniqueID, index);
					index++;
				}
				for (int joinListIndex = 0; joinListIndex < _tableVisitingRoute.Count; joinListIndex++)
				{
					IDataTableInfo table = _dataTableInfoList[_tableVisitingRoute[joinListIndex]];
					if (joinListIndex == 0)
					{
                        AppendNewLine(sb);
                        AppendIndentation(sb, sqlCreationFlags);
					}
                    sb.Append(table.GetSqlTableText(sqlCreationFlags));
					if (joinListIndex < _tableVisitingRoute.Count - 1)
					{
						sb.Append(", ");
					}
				}
			}
			catch (Exception ex)
            {
                IZDumpManager.DumpException(ex);
				string s = ex.Message;
			}
			return sb.ToString();
		}

        /// <summary>
        /// Counts the rows of one table under the result column CalculatedNumRows, with no joins,
        /// filter or row limit.
        /// </summary>
        public static string GetSqlSelectCountText(IDataTableInfo table, SqlCreationFlags _flagsSqlCreation)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT COUNT(*) AS CalculatedNumRows FROM ");
            sb.Append(table.GetSqlTableText(_flagsSqlCreation));
            return sb.ToString();
        }

        /// <summary>
        /// Puts every join condition into one group, "WHERE ( c1 AND c2 ... ) ", with the closing
        /// parenthesis only after the last join. Example: two joins give "\r\nWHERE ( A.x = B.x AND
        /// B.y = C.y ) ". An empty join list returns an empty string. The table list itself comes
        /// from GetSqlTableNamesCommaSeparated in AppendFROM.
        /// </summary>
        public static string GetSqlJoinListJoinAsWhereText(SqlCreationFlags _flagsSqlCreation, IDataTableInfoList _dataTableInfoList, IDataJoinInfoList _dataJoinInfoList, IList<int> _tableVisitingRoute)
        {
            StringBuilder sb = new StringBuilder();
            for (int iIndexInJoinInfoList = 0; iIndexInJoinInfoList <= _dataJoinInfoList.Count - 1; iIndexInJoinInfoList++)
            {
                IDataJoinInfo joinInfo = _dataJoinInfoList[iIndexInJoinInfoList];
                if (iIndexInJoinInfoList == 0)
                {
                    sb.Append("\r\n");
                    AppendIndentation(_flagsSqlCreation, sb);
                    sb.Append("WHERE ( ");
                }
                sb.Append(GetSqlJoinAsWhereText(joinInfo, _flagsSqlCreation));
                if (iIndexInJoinInfoList == _dataJoinInfoList.Count - 1)
                {
                    sb.Append(" ) ");
                }
                else
                {
                    sb.Append(" AND ");
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Same tab rule as the public AppendIndentation, with the parameters in the other order.
        /// </summary>
        private static void AppendIndentation(SqlCreationFlags _flagsSqlCreation, StringBuilder sb)
        {
            if (SqlCreationFlagsHelper.TestFlag(_flagsSqlCreation, SqlCreationFlags.UseIndention))
            {
                sb.Append("\t");
            }
        }

		/// <summary>
		/// Writes one equality per key pair, qualifying each column with its own DataTableInfo and
		/// marking outer joins with AppendJoinSymbol. Example: a Left join gives "A.x = B.x (+)", a
		/// Right join "A.x (+) = B.x", and a Full join marks both sides.
		/// </summary>
		public static string GetSqlJoinAsWhereText(IDataJoinInfo dataJoinInfo, SqlCreationFlags _flagsSqlCreation)
		{
			StringBuilder sb = new StringBuilder();

			IDataTableInfo table1 = dataJoinInfo.DataTableInfoPrimary;
			IDataTableInfo table2 = dataJoinInfo.DataTableInfoSecondary;

			int count = dataJoinInfo.JoinInfoItems.Count;
			for (int i = 0; i < count; i++)
			{
				IDataColumnInfo column1 = dataJoinInfo.JoinInfoItems[i].KeyColumnPrimary;
				IDataColumnInfo column2 = dataJoinInfo.JoinInfoItems[i].KeyColumnSecondary;

				AppendColumn(sb, _flagsSqlCreation, dataJoinInfo, column1.DataTableInfo, column1);
				AppendJoinSymbol(sb, dataJoinInfo.JoinType, true);
				sb.Append(" = ");
				AppendColumn(sb, _flagsSqlCreation, dataJoinInfo, column2.DataTableInfo, column2);
				AppendJoinSymbol(sb, dataJoinInfo.JoinType, false);
				if (i < count - 1)
				{
					sb.Append(" AND ");
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// Counter behind GetNextTablePrefixChar when no data source is given. The dictionary below
		/// keeps a separate last-issued number per data source UniqueID.
		/// </summary>
		private static int s_indexTablePrefixChar = 0;
		private static Dictionary<Guid, int> s_dictionaryIndexTablePrefixCharPerDataSource = new Dictionary<Guid, int>();

		/// <summary>
		/// Last "[#N]" number issued. The dictionary maps each data source UniqueID to its number,
		/// so a source keeps the same prefix until InitializeDataSourcePrefix replaces it.
		/// </summary>
		private static int s_indexDataSourcePrefix = 0;
		private static Dictionary<Guid, int> s_dictionaryDataSourcePrefix = new Dictionary<Guid, int>();


		/// <summary>
		/// Builds a sample SELECT over three fixed tables, showing how the given flags, quote
		/// strings and row-limit mode shape the text without needing a real query.
		/// _nSelectMaxRowsIndex picks the limit form: 0 puts TOP after SELECT, 1 gives LIMIT, 2 a
		/// ROWNUM condition and 3 FETCH FIRST; any other value adds no limit. Example: _nMaxRows 10
		/// with index 0 starts "SELECT TOP 10 ". A null _nMaxRows adds no limit in any mode.
		/// </summary>
		public static string CreateSqlCreationFlagsPreviewStatement(SqlCreationFlags _flagsSqlCreation, string _strTableBeginQuoteChar, string _strTableEndQuoteChar, string _strColumnBeginQuoteChar, string _strColumnEndQuoteChar, string _strAliasQuoteChar, int? _nMaxRows, int _nSelectMaxRowsIndex)
		{
			StringBuilder sb = new StringBuilder();
            // The catalog, schema, table, column and alias names are fixed literals; only flags,
            // quote strings and the row limit change the output.
            string strCatalog = "Northwind", strSchema = "dbo";
			string[] astrTableName = { "Orders", "Products", "Order Details" };
			// Prefix i belongs to table i, so the second table is aliased t3 and the third t2.
			string[] astrTablePrefixName = { "t1", "t3", "t2" };
			// aastrColumnName[i] holds table i's columns. The join builders use [0][0], [1][0],
			// [2][0] and [2][1] as their key columns, so these positions must stay in place.
			string[][] aastrColumnName = new string[3][];
            aastrColumnName[0] = new string[] { "OrderID", "OrderDate" };
            aastrColumnName[1] = new string[] { "ProductID", "ProductName", "UnitPrice" };
            aastrColumnName[2] = new string[] { "OrderID", "ProductID", "Quantity" };
			
			string alias = "Total Quantity";
			
			try
			{
				bool fSpecifyTableQuoteChar = SqlCreationFlagsHelper.TestFlag(_flagsSqlCreation, SqlCreationFlags.SpecifyTableQuoteChar);
				bool fSpecifyColumnQuoteChar = SqlCreationFlagsHelper.TestFlag(_flagsSqlCreation, SqlCreationFlags.SpecifyColumnQuoteChar);
				bool fUseASForAlias = SqlCreationFlagsHelper.TestFlag(_flagsSqlCreation, SqlCreationFlags.UseAsForAlias);
				sb.Append("SELECT ");
				if (_nMaxRows.HasValue && _nSelectMaxRowsIndex == 0)
				{
					sb.Append("TOP ");
					sb.Append(_nMaxRows.Value);
					sb.Append(" ");
				}
				// i advances once per table so that the column array and prefix used inside always
				// match the current table.
				int i = 0;
				bool fFirstColumn = true;
				foreach (string table in astrTableName)
				{
					foreach (string column in aastrColumnName[i])
					{
						if (fFirstColumn == false)
						{
							sb.Append(", ");
						}
                        sb.Append(CreateColumnName(_flagsSqlCreation, column, table, strCatalog, strSchema, astrTablePrefixName[i], fSpecifyTableQuoteChar, _strTableBeginQuoteChar, _strTableEndQuoteChar, fSpecifyColumnQuoteChar, _strColumnBeginQuoteChar, _strColumnEndQuoteChar));
						fFirstColumn = false;
					}
					i++;
				}
				// The alias is written once, after the final column of the whole list, so it names
				// only that last column.
				sb.Append(" AS ");
				if (fUseASForAlias)
				{
					sb.Append(_strAliasQuoteChar);
				}
				sb.Append(alias);
				if (fUseASForAlias)
				{
					sb.Append(_strAliasQuoteChar);
				}
				sb.Append("\r\n");
				sb.Append("FROM ");
                sb.Append(CreateTableName(astrTableName[0], strCatalog, strSchema, _flagsSqlCreation, fSpecifyTableQuoteChar, _strTableBeginQuoteChar, _strTableEndQuoteChar));
				// Under UseSourcePrefixCharAsColumnPrefix the FROM table gets an alias such as
				// "t1", or "n1_t1" with DataSourcePrefixWithoutBrackets, wrapped in the table
				// quotes when set. Example: quotes "[" and "]" give " [n1_t1]". This mirrors what
				// GetTablePrefixWithSourcePrefix makes for real tables.
				if (SqlCreationFlagsHelper.TestFlag(_flagsSqlCreation, SqlCreationFlags.UseSourcePrefixCharAsColumnPrefix))
				{
					sb.Append(" ");
					sb.Append(fSpecifyTableQuoteChar ? _strTableBeginQuoteChar : "");
					if (SqlCreationFlagsHelper.TestFlag(_flagsSqlCreation, SqlCreationFlags.DataSourcePrefixWithoutBrackets))
					{
						sb.Append("n1_");
					}
					sb.Append(astrTablePrefixName[0]);
					sb.Append(fSpecifyTableQuoteChar ? _strTableEndQuoteChar : "");
				}

				// Join style precedence matches GetSqlJoinListText: WHERE-style wins over the
				// explicit chain, and the nested form is the default.
				if (SqlCreationFlagsHelper.TestFlag(_flagsSqlCreation, SqlCreationFlags.CreateJoinsAsWhereStatement))
				{
                    sb.Append(CreateJoinsAsWhereStatement(_flagsSqlCreation, strCatalog, strSchema, astrTableName, aastrColumnName, astrTablePrefixName, fSpecifyTableQuoteChar, _strTableBeginQuoteChar, _strTableEndQuoteChar, fSpecifyColumnQuoteChar, _strColumnBeginQuoteChar, _strColumnEndQuoteChar));
				}
				else if (SqlCreationFlagsHelper.TestFlag(_flagsSqlCreation, SqlCreationFlags.CreateSqlServerLikeJoinStatement))
				{
                    sb.Append(CreateSqlServerLikeJoinStatement(_flagsSqlCreation, strCatalog, strSchema, astrTableName, aastrColumnName, astrTablePrefixName, fSpecifyTableQuoteChar, _strTableBeginQuoteChar, _strTableEndQuoteChar, fSpecifyColumnQuoteChar, _strColumnBeginQuoteChar, _strColumnEndQuoteChar));
				}
				else
				{
                    sb.Append(CreateTraditionalJoinsStatement(_flagsSqlCreation, strCatalog, strSchema, astrTableName, aastrColumnName, astrTablePrefixName, fSpecifyTableQuoteChar, _strTableBeginQuoteChar, _strTableEndQuoteChar, fSpecifyColumnQuoteChar, _strColumnBeginQuoteChar, _strColumnEndQuoteChar));
				}

				if (_nMaxRows.HasValue)
				{
					if (_nSelectMaxRowsIndex == 1)
					{
						sb.Append("\r\n");
						sb.Append("LIMIT ");
						sb.Append(_nMaxRows.Value);
					}
					else if (_nSelectMaxRowsIndex == 2)
					{
						// In WHERE-style joins a WHERE group is already open, so the ROWNUM test
						// is added with AND; otherwise it starts its own WHERE. AppendLIMIT makes
						// the same choice for real queries.
						if (SqlCreationFlagsHelper.TestFlag(_flagsSqlCreation, SqlCreationFlags.CreateJoinsAsWhereStatement))
						{
							sb.Append("\r\n");
							sb.Append("AND (");
						}
						else
						{
							sb.Append("\r\n");
							sb.Append("WHERE (");
						}
						sb.Append("ROWNUM <= ");
						sb.Append(_nMaxRows.Value);
						sb.Append(")");
					}
					else if (_nSelectMaxRowsIndex == 3)
					{
						sb.Append("\r\n");
						sb.Append("FETCH FIRST ");
						sb.Append(_nMaxRows.Value);
						sb.Append(" ROWS ONLY ");
					}
				}
			}
			catch (Exception ex)
			{
				string s = ex.Message;
                IZDumpManager.DumpException(ex);
			}
			return sb.ToString();
		}

        /// <summary>
        /// Sample of the nested join form: "INNER JOIN (T1 INNER JOIN T2 ON T1.c0 = T2.c1) ON T0.c0
        /// = T2.c0", the same shape GetSqlJoinListTraditionalText produces.
        /// </summary>
        private static string CreateTraditionalJoinsStatement(SqlCreationFlags _flagsSqlCreation, string strCatalog, string strSchema, string[] astrTableName, string[][] aastrColumnName, string[] astrTablePrefixName, bool fSpecifyTableQuoteChar, string _strTableBeginQuoteChar, string _strTableEndQuoteChar, bool fSpecifyColumnQuoteChar, string _strColumnBeginQuoteChar, string _strColumnEndQuoteChar)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("\r\n");
            sb.Append("INNER JOIN (");
            sb.Append(CreateTableName(astrTableName[1], strCatalog, strSchema, _flagsSqlCreation, fSpecifyTableQuoteChar, _strTableBeginQuoteChar, _strTableEndQuoteChar));
            // Each table's alias block must match the prefix CreateColumnName writes, or the
            // column qualifiers would not name any table in the FROM.
            if (SqlCreationFlagsHelper.TestFlag(_flagsSqlCreation, SqlCreationFlags.UseSourcePrefixCharAsColumnPrefix))
            {
                sb.Append(" ");
                sb.Append(fSpecifyTableQuoteChar ? _strTableBeginQuoteChar : "");
                if (SqlCreationFlagsHelper.TestFlag(_flagsSqlCreation, SqlCreationFlags.DataSourcePrefixWithoutBrackets))
                {
                    sb.Append("n1_");
                }
                sb.Append(astrTablePrefixName[1]);
                sb.Append(fSpecifyTableQuoteChar ? _strTableEndQuoteChar : "");
            }
            sb.Append(" INNER JOIN ");
            sb.Append(CreateTableName(astrTableName[2], strCatalog, strSchema, _flagsSqlCreation, fSpecifyTableQuoteChar, _strTableBeginQuoteChar, _strTableEndQuoteChar));
            if (SqlCreationFlagsHelper.TestFlag(_flagsSqlCreation, SqlCreationFlags.UseSourcePrefixCharAsColumnPrefix))
            {
                sb.Append(" ");
                sb.Append(fSpecifyTableQuoteChar ? _strTableBeginQuoteChar : "");
                if (SqlCreationFlagsHelper.TestFlag(_flagsSqlCreation, SqlCreationFlags.DataSourcePrefixWithoutBrackets))
                {
                    sb.Append("n1_");
                }
                sb.Append(astrTablePrefixName[2]);
                sb.Append(fSpecifyTableQuoteChar ? _strTableEndQuoteChar : "");
            }
            sb.Append(" ON ");
            sb.Append(CreateColumnName(_flagsSqlCreation, aastrColumnName[1][0], astrTableName[1], strCatalog, strSchema, astrTablePrefixName[1], fSpecifyTableQuoteChar, _strTableBeginQuoteChar, _strTableEndQuoteChar, fSpecifyColumnQuoteChar, _strColumnBeginQuoteChar, _strColumnEndQuoteChar));
            sb.Append(" = ");
            sb.Append(CreateColumnName(_flagsSqlCreation, aastrColumnName[2][1], astrTableName[2], strCatalog, strSchema, astrTablePrefixName[2], fSpecifyTableQuoteChar, _strTableBeginQuoteChar, _strTableEndQuoteChar, fSpecifyColumnQuoteChar, _strColumnBeginQuoteChar, _strColumnEndQuoteChar));
            sb.Append(") ON ");
            sb.Append(CreateColumnName(_flagsSqlCreation, aastrColumnName[0][0], astrTableName[0], strCatalog, strSchema, astrTablePrefixName[0], fSpecifyTableQuoteChar, _strTableBeginQuoteChar, _strTableEndQuoteChar, fSpecifyColumnQuoteChar, _strColumnBeginQuoteChar, _strColumnEndQuoteChar));
            sb.Append(" = ");
            sb.Append(CreateColumnName(_flagsSqlCreation, aastrColumnName[2][0], astrTableName[2], strCatalog, strSchema, astrTablePrefixName[2], fSpecifyTableQuoteChar, _strTableBeginQuoteChar, _strTableEndQuoteChar, fSpecifyColumnQuoteChar, _strColumnBeginQuoteChar, _strColumnEndQuoteChar));
            return sb.ToString();
        }

        /// <summary>
        /// Sample of WHERE-style joins: appends ", T1, T2" (with aliases when enabled) to the FROM
        /// list, then "WHERE (T0.c0 = T2.c0 AND T1.c0 = T2.c1)".
        /// </summary>
        private static string CreateJoinsAsWhereStatement(SqlCreationFlags _flagsSqlCreation, string strCatalog, string strSchema, string[] astrTableName, string[][] aastrColumnName, string[] astrTablePrefixName, bool fSpecifyTableQuoteChar, string _strTableBeginQuoteChar, string _strTableEndQuoteChar, bool fSpecifyColumnQuoteChar, string _strColumnBeginQuoteChar, string _strColumnEndQuoteChar)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(", ");
            sb.Append(CreateTableName(astrTableName[1], strCatalog, strSchema, _flagsSqlCreation, fSpecifyTableQuoteChar, _strTableBeginQuoteChar, _strTableEndQuoteChar));
            if (SqlCreationFlagsHelper.TestFlag(_flagsSqlCreation, SqlCreationFlags.UseSourcePrefixCharAsColumnPrefix))
            {
                sb.Append(" ");
                sb.Append(fSpecifyTableQuoteChar ? _strTableBeginQuoteChar : "");
                if (SqlCreationFlagsHelper.TestFlag(_flagsSqlCreation, SqlCreationFlags.DataSourcePrefixWithoutBrackets))
                {
                    sb.Append("n1_");
                }
                sb.Append(astrTablePrefixName[1]);
                sb.Append(fSpecifyTableQuoteChar ? _strTableEndQuoteChar : "");
            }
            sb.Append(", ");
            sb.Append(CreateTableName(astrTableName[2], strCatalog, strSchema, _flagsSqlCreation, fSpecifyTableQuoteChar, _strTableBeginQuoteChar, _strTableEndQuoteChar));
            if (SqlCreationFlagsHelper.TestFlag(_flagsSqlCreation, SqlCreationFlags.UseSourcePrefixCharAsColumnPrefix))
            {
                sb.Append(" ");
                sb.Append(fSpecifyTableQuoteChar ? _strTableBeginQuoteChar : "");
                if (SqlCreationFlagsHelper.TestFlag(_flagsSqlCreation, SqlCreationFlags.DataSourcePrefixWithoutBrackets))
                {
                    sb.Append("n1_");
                }
                sb.Append(astrTablePrefixName[2]);
                sb.Append(fSpecifyTableQuoteChar ? _strTableEndQuoteChar : "");
            }
            sb.Append("\r\n");
            sb.Append("WHERE (");
            sb.Append(CreateColumnName(_flagsSqlCreation, aastrColumnName[0][0], astrTableName[0], strCatalog, strSchema, astrTablePrefixName[0], fSpecifyTableQuoteChar, _strTableBeginQuoteChar, _strTableEndQuoteChar, fSpecifyColumnQuoteChar, _strColumnBeginQuoteChar, _strColumnEndQuoteChar));
            sb.Append(" = ");
            sb.Append(CreateColumnName(_flagsSqlCreation, aastrColumnName[2][0], astrTableName[2], strCatalog, strSchema, astrTablePrefixName[2], fSpecifyTableQuoteChar, _strTableBeginQuoteChar, _strTableEndQuoteChar, fSpecifyColumnQuoteChar, _strColumnBeginQuoteChar, _strColumnEndQuoteChar));
            sb.Append(" AND ");
            sb.Append(CreateColumnName(_flagsSqlCreation, aastrColumnName[1][0], astrTableName[1], strCatalog, strSchema, astrTablePrefixName[1], fSpecifyTableQuoteChar, _strTableBeginQuoteChar, _strTableEndQuoteChar, fSpecifyColumnQuoteChar, _strColumnBeginQuoteChar, _strColumnEndQuoteChar));
            sb.Append(" = ");
            sb.Append(CreateColumnName(_flagsSqlCreation, aastrColumnName[2][1], astrTableName[2], strCatalog, strSchema, astrTablePrefixName[2], fSpecifyTableQuoteChar, _strTableBeginQuoteChar, _strTableEndQuoteChar, fSpecifyColumnQuoteChar, _strColumnBeginQuoteChar, _strColumnEndQuoteChar));
            sb.Append(")");
            return sb.ToString();
        }

        /// <summary>
        /// Sample of chained joins. T2 is joined to T0 first and T1 then to T2, so each ON clause
        /// refers only to tables already named.
        /// </summary>
        private static string CreateSqlServerLikeJoinStatement(SqlCreationFlags _flagsSqlCreation, string strCatalog, string strSchema, string[] astrTableName, string[][] aastrColumnName, string[] astrTablePrefixName, bool fSpecifyTableQuoteChar, string _strTableBeginQuoteChar, string _strTableEndQuoteChar, bool fSpecifyColumnQuoteChar, string _strColumnBeginQuoteChar, string _strColumnEndQuoteChar)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("\r\nINNER JOIN ");
            sb.Append(CreateTableName(astrTableName[2], strCatalog, strSchema, _flagsSqlCreation, fSpecifyTableQuoteChar, _strTableBeginQuoteChar, _strTableEndQuoteChar));
            if (SqlCreationFlagsHelper.TestFlag(_flagsSqlCreation, SqlCreationFlags.UseSourcePrefixCharAsColumnPrefix))
            {
                sb.Append(" ");
                sb.Append(fSpecifyTableQuoteChar ? _strTableBeginQuoteChar : "");
                if (SqlCreationFlagsHelper.TestFlag(_flagsSqlCreation, SqlCreationFlags.DataSourcePrefixWithoutBrackets))
                {
                    sb.Append("n1_");
                }
                sb.Append(astrTablePrefixName[2]);
                sb.Append(fSpecifyTableQuoteChar ? _strTableEndQuoteChar : "");
            }
            sb.Append(" ON ");
            sb.Append(CreateColumnName(_flagsSqlCreation, aastrColumnName[0][0], astrTableName[0], strCatalog, strSchema, astrTablePrefixName[0], fSpecifyTableQuoteChar, _strTableBeginQuoteChar, _strTableEndQuoteChar, fSpecifyColumnQuoteChar, _strColumnBeginQuoteChar, _strColumnEndQuoteChar));
            sb.Append(" = ");
            sb.Append(CreateColumnName(_flagsSqlCreation, aastrColumnName[2][0], astrTableName[2], strCatalog, strSchema, astrTablePrefixName[2], fSpecifyTableQuoteChar, _strTableBeginQuoteChar, _strTableEndQuoteChar, fSpecifyColumnQuoteChar, _strColumnBeginQuoteChar, _strColumnEndQuoteChar));
            sb.Append("\r\nINNER JOIN ");
            sb.Append(CreateTableName(astrTableName[1], strCatalog, strSchema, _flagsSqlCreation, fSpecifyTableQuoteChar, _strTableBeginQuoteChar, _strTableEndQuoteChar));
            if (SqlCreationFlagsHelper.TestFlag(_flagsSqlCreation, SqlCreationFlags.UseSourcePrefixCharAsColumnPrefix))
            {
                sb.Append(" ");
                sb.Append(fSpecifyTableQuoteChar ? _strTableBeginQuoteChar : "");
                if (SqlCreationFlagsHelper.TestFlag(_flagsSqlCreation, SqlCreationFlags.DataSourcePrefixWithoutBrackets))
                {
                    sb.Append("n1_");
                }
                sb.Append(astrTablePrefixName[1]);
                sb.Append(fSpecifyTableQuoteChar ? _strTableEndQuoteChar : "");
            }
            sb.Append(" ON ");
            sb.Append(CreateColumnName(_flagsSqlCreation, aastrColumnName[1][0], astrTableName[1], strCatalog, strSchema, astrTablePrefixName[1], fSpecifyTableQuoteChar, _strTableBeginQuoteChar, _strTableEndQuoteChar, fSpecifyColumnQuoteChar, _strColumnBeginQuoteChar, _strColumnEndQuoteChar));
            sb.Append(" = ");
            sb.Append(CreateColumnName(_flagsSqlCreation, aastrColumnName[2][1], astrTableName[2], strCatalog, strSchema, astrTablePrefixName[2], fSpecifyTableQuoteChar, _strTableBeginQuoteChar, _strTableEndQuoteChar, fSpecifyColumnQuoteChar, _strColumnBeginQuoteChar, _strColumnEndQuoteChar));
            return sb.ToString();
        }

        /// <summary>
        /// Qualifies a sample column by the first matching rule: the source prefix alias, else the
        /// bare table name under SpecifyColumnTableName, else catalog/schema/table under
        /// UseDBSettingsForColumnPrefix, else nothing. The column name then gets the column quotes
        /// when they are enabled. Example: with the prefix flags and all quotes set to "[" and "]",
        /// column OrderID of prefix t2 becomes "[n1_t2].[OrderID]".
        /// </summary>
        private static string CreateColumnName(SqlCreationFlags _flagsSqlCreation, string strColumn, string strTable, string strCatalog, string strSchema, string _strTablePrefixName, bool fSpecifyTableQuoteChar, string _strTableBeginQuoteChar, string _strTableEndQuoteChar, bool fSpecifyColumnQuoteChar, string _strColumnBeginQuoteChar, string _strColumnEndQuoteChar)
        {
            StringBuilder sb = new StringBuilder();
            bool fCatalogOrSchema = false;

            if (SqlCreationFlagsHelper.TestFlag(_flagsSqlCreation, SqlCreationFlags.UseSourcePrefixCharAsColumnPrefix))
            {
                sb.Append(fSpecifyTableQuoteChar ? _strTableBeginQuoteChar : "");
                if (SqlCreationFlagsHelper.TestFlag(_flagsSqlCreation, SqlCreationFlags.DataSourcePrefixWithoutBrackets))
                {
                    sb.Append("n1_");
                }
                sb.Append(_strTablePrefixName);
                sb.Append(fSpecifyTableQuoteChar ? _strTableEndQuoteChar : "");
                sb.Append(".");
            }
            else if (SqlCreationFlagsHelper.TestFlag(_flagsSqlCreation, SqlCreationFlags.SpecifyColumnTableName))
            {
                if (fSpecifyTableQuoteChar)
                {
                    sb.Append(_strTableBeginQuoteChar);
                }
                sb.Append(strTable);
                if (fSpecifyTableQuoteChar)
                {
                    sb.Append(_strTableEndQuoteChar);
                }
                sb.Append(".");
            }
            else if (SqlCreationFlagsHelper.TestFlag(_flagsSqlCreation, SqlCreationFlags.UseDBSettingsForColumnPrefix))
            {
                if (SqlCreationFlagsHelper.TestFlag(_flagsSqlCreation, SqlCreationFlags.SpecifyTableCatalogName))
                {
                    if (fSpecifyTableQuoteChar)
                    {
                        sb.Append(_strTableBeginQuoteChar);
                    }
                    sb.Append(strCatalog);
                    if (fSpecifyTableQuoteChar)
                    {
                        sb.Append(_strTableEndQuoteChar);
                    }
                    fCatalogOrSchema = true;
                }
                if (SqlCreationFlagsHelper.TestFlag(_flagsSqlCreation, SqlCreationFlags.SpecifyTableSchemaName))
                {
                    if (fSpecifyTableQuoteChar)
                    {
                        sb.Append(_strTableBeginQuoteChar);
                    }
                    sb.Append(strSchema);
                    if (fSpecifyTableQuoteChar)
                    {
                        sb.Append(_strTableEndQuoteChar);
                    }
                    fCatalogOrSchema = true;
                }

                // The dot before the table name is written only if a catalog or schema was, so an
                // unqualified table never gets a leading dot.
                if (fCatalogOrSchema)
                {
                    sb.Append('.');
                }

                if (fSpecifyTableQuoteChar)
                {
                    sb.Append(_strTableBeginQuoteChar);
                }
                sb.Append(strTable);
                if (fSpecifyTableQuoteChar)
                {
                    sb.Append(_strTableEndQuoteChar);
                }
                sb.Append(".");
            }
            if (fSpecifyColumnQuoteChar)
            {
                sb.Append(_strColumnBeginQuoteChar);
            }
            sb.Append(strColumn);
            if (fSpecifyColumnQuoteChar)
            {
                sb.Append(_strColumnEndQuoteChar);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Builds a sample table reference from an optional catalog and schema followed by the
        /// table name, each wrapped in the table quotes when fSpecifyTableQuoteChar is set.
        /// Example: no catalog or schema flags with quotes "[" and "]" gives "[Order Details]".
        /// </summary>
        private static string CreateTableName(string _strTableName, string strCatalog, string strSchema, SqlCreationFlags _flagsSqlCreation, bool fSpecifyTableQuoteChar, string _strTableBeginQuoteChar, string _strTableEndQuoteChar)
        {
            StringBuilder sb = new StringBuilder();
            bool fCatalogOrSchema = false;
            if (SqlCreationFlagsHelper.TestFlag(_flagsSqlCreation, SqlCreationFlags.SpecifyTableCatalogName))
            {
                if (fSpecifyTableQuoteChar)
                {
                    sb.Append(_strTableBeginQuoteChar);
                }
                sb.Append(strCatalog);
                if (fSpecifyTableQuoteChar)
                {
                    sb.Append(_strTableEndQuoteChar);
                }
                fCatalogOrSchema = true;
            }
            if (SqlCreationFlagsHelper.TestFlag(_flagsSqlCreation, SqlCreationFlags.SpecifyTableSchemaName))
            {
                if (fSpecifyTableQuoteChar)
                {
                    sb.Append(_strTableBeginQuoteChar);
                }
                sb.Append(strSchema);
                if (fSpecifyTableQuoteChar)
                {
                    sb.Append(_strTableEndQuoteChar);
                }
                fCatalogOrSchema = true;
            }

            if (fCatalogOrSchema)
            {
                sb.Append('.');
            }
            if (fSpecifyTableQuoteChar)
            {
                sb.Append(_strTableBeginQuoteChar);
            }
            sb.Append(_strTableName);
            if (fSpecifyTableQuoteChar)
            {
                sb.Append(_strTableEndQuoteChar);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Uses the numbered scheme; the initial-letter scheme below is not called from here.
        /// </summary>
        public static void CalcTablePrefixCharsForEachDataTableInfo(IDataTableInfoList dataTableInfoList)
		{
            CalcTablePrefixCharsForEachDataTableInfoUsingEnumeration(dataTableInfoList);
		}

		/// <summary>
		/// Overwrites every table's TablePrefixChar with "t1", "t2", ... in list order. Example:
		/// three tables get t1, t2, t3. An exception stops the numbering part way, leaving the
		/// remaining tables unchanged.
		/// </summary>
		public static void CalcTablePrefixCharsForEachDataTableInfoUsingEnumeration(IDataTableInfoList dataTableInfoList)
		{
			try
			{
				int i = 1;
				foreach (IDataTableInfo dataTableInfo in dataTableInfoList)
				{
					dataTableInfo.TablePrefixChar = string.Format("t{0}", i);
					i++;
				}
			}
			catch (Exception ex)
            {
                IZDumpManager.DumpException(ex);
			}
		}

		/// <summary>
		/// Gives each table a one-letter prefix from the lowercased first letter of its name. The
		/// first table of each letter keeps that letter. Each later one tries, in order, the letter
		/// after a space, the first uppercase letter following lowercase ones, and finally the
		/// first letter no table holds yet. Example: "Orders", "Order Details", "OrderItems" get
		/// "o", "d" and "i" when those letters are free.
		/// </summary>
		public static void CalcTablePrefixCharsForEachDataTableInfoUsingInitialLetter(IDataTableInfoList dataTableInfoList)
		{
			try
			{
				Dictionary<char, IDataTableInfoList> dictionaryChars = new Dictionary<char, IDataTableInfoList>();
				// Only 'a' to 'z' have buckets. A name whose first character lowercases to
				// anything else makes the indexer throw, and the catch then ends the whole
				// assignment at that table.
				for (char chVal = 'a'; chVal <= 'z'; chVal++)
				{
					dictionaryChars.Add(chVal, new DataTableInfoList());
				}
				foreach (IDataTableInfo dataTableInfo in dataTableInfoList)
				{
					// Tables with empty names are skipped and keep their previous prefix.
					if (dataTableInfo.DataTableName.Length > 0)
					{
						char chInitialLetter = dataTableInfo.DataTableName.ToLower()[0];

						dataTableInfo.TablePrefixChar = chInitialLetter.ToString();
						dictionaryChars[chInitialLetter].Add(dataTableInfo);
					}
				}

				for (char chVal = 'a'; chVal <= 'z'; chVal++)
				{
					// The table at index 0 keeps the initial letter. Renamed tables stay in their
					// old bucket, so the count used by this loop does not change while it runs.
					if (dictionaryChars[chVal].Count > 1)
					{
						for (int i = 1; i < dictionaryChars[chVal].Count; i++)
						{
							char? chNew = FindFirstCharAfterBlank(dictionaryChars[chVal][i], dictionaryChars);
							if (!chNew.HasValue)
							{
								chNew = FindFirstUppercaseCharAfterSomeLowercaseChars(dictionaryChars[chVal][i], dictionaryChars);
							}
							if (!chNew.HasValue)
							{
                                // Returns 'z' when all 26 letters are taken, so several tables can
                                // end up sharing "z".
                                char chFreeChar = FindFirstFreeChar(dictionaryChars); 
                                chNew = chFreeChar;
							}
							dictionaryChars[chVal][i].TablePrefixChar = chNew.ToString();
							// The new bucket was empty when chosen by the first two helpers, so
							// the moved table sits at index 0 there and is not renamed again.
							dictionaryChars[chNew.Value].Add(dictionaryChars[chVal][i]);
						}
					}
				}
			}
			catch (Exception ex)
            {
                IZDumpManager.DumpException(ex);
			}
		}

		/// <summary>
		/// Returns the lowercased letter after the first space, only if no table holds it yet. A
		/// space at the start or at the very end is ignored. Example: "Order Details" gives 'd'. A
		/// character outside 'a' to 'z' makes the lookup throw, which is caught and yields null.
		/// </summary>
		private static char? FindFirstCharAfterBlank(IDataTableInfo dataTableInfo, Dictionary<char, IDataTableInfoList> dictionaryChars)
		{
			try
			{
				int index = dataTableInfo.DataTableName.IndexOf(' ');
				if (index > 0 && index < dataTableInfo.DataTableName.Length - 1)
				{
					char ch = dataTableInfo.DataTableName.ToLower()[index + 1];
					if (dictionaryChars[ch].Count == 0)
					{
						return ch;
					}
				}
			}
			catch (Exception)
			{
			}
			return null;
		}

		/// <summary>
		/// Skips lowercase characters from index 1 up to the second-to-last, then checks the
		/// character it stopped on. If that is uppercase, its lowercase form is returned when free.
		/// Example: "OrderItems" stops at 'I' and yields 'i', while "Orders" stops at 's' and
		/// yields null. A one-character name reads past the end; the catch turns that into null.
		/// </summary>
		private static char? FindFirstUppercaseCharAfterSomeLowercaseChars(IDataTableInfo dataTableInfo, Dictionary<char, IDataTableInfoList> dictionaryChars)
		{
			try
			{
				int index = 1;
				for (; index < dataTableInfo.DataTableName.Length - 1; index++)
				{
					if (!char.IsLower(dataTableInfo.DataTableName[index]))
						break;
				}

				char ch = dataTableInfo.DataTableName[index];
				if (char.IsUpper(ch))
				{
					ch = char.ToLower(ch);
					if (dictionaryChars[ch].Count == 0)
					{
						return ch;
					}
				}
			}
			catch (Exception)
			{
			}
			return null;
		}

		/// <summary>
		/// Scans 'a' to 'z' for the first letter with an empty bucket.
		/// </summary>
		private static char FindFirstFreeChar(Dictionary<char, IDataTableInfoList> dictionaryChars)
		{
			for (char ch = 'a'; ch <= 'z'; ch++)
			{
				if (dictionaryChars[ch].Count == 0)
				{
					return ch;
				}
			}
			return 'z';
		}
        
        /// <summary>
        /// Sets the source's counter so that the next GetNextTablePrefixChar for it returns
        /// t(initialValue+1). Example: initialValue 3 makes the next prefix "t4". It also resets
        /// the counter used for a null source to 0.
        /// </summary>
        public static void InitializeNextTablePrefixChar(IDataSourceInfo dataSourceInfo, int initialValue)
        {
            s_indexTablePrefixChar = 0;
            if (s_dictionaryIndexTablePrefixCharPerDataSource.ContainsKey(dataSourceInfo.UniqueID) == true)
            {
                s_dictionaryIndexTablePrefixCharPerDataSource[dataSourceInfo.UniqueID] = initialValue;
            }
            else
            {
                s_dictionaryIndexTablePrefixCharPerDataSource.Add(dataSourceInfo.UniqueID, initialValue);
            }
        }

        /// <summary>
        /// Reads the last number issued for the source without advancing it. Returns 0 for a null
        /// source or one not seen yet.
        /// </summary>
        public static int GetTablePrefixCharIndexForDataSource(IDataSourceInfo dataSourceInfo)
        {
            if (dataSourceInfo == null)
            {
                return 0;
            }
            if (s_dictionaryIndexTablePrefixCharPerDataSource.ContainsKey(dataSourceInfo.UniqueID) == true)
            {
                return s_dictionaryIndexTablePrefixCharPerDataSource[dataSourceInfo.UniqueID];
            }
            return 0;
        }

		/// <summary>
		/// Advances and formats the per-source counter. A source seen for the first time is stored
		/// with 1 and gets "t1". A null source uses the shared counter instead, so successive null
		/// calls give t1, t2, ... after a reset.
		/// </summary>
		public static string GetNextTablePrefixChar(IDataSourceInfo dataSourceInfo)
		{
            if (dataSourceInfo == null)
            {
                s_indexTablePrefixChar++;
                return string.Format("t{0}", s_indexTablePrefixChar);
            }
			if (s_dictionaryIndexTablePrefixCharPerDataSource.ContainsKey(dataSourceInfo.UniqueID) == true)
			{
				s_dictionaryIndexTablePrefixCharPerDataSource[dataSourceInfo.UniqueID]++;
				return string.Format("t{0}", s_dictionaryIndexTablePrefixCharPerDataSource[dataSourceInfo.UniqueID]);
			}
			else
			{
				s_dictionaryIndexTablePrefixCharPerDataSource.Add(dataSourceInfo.UniqueID, 1);
				return "t1";
			}
		}

		/// <summary>
		/// The same source always gets the same "[#N]", and each new source takes the next number.
		/// A null source gets "[#0]", which is not stored and does not use up a number.
		/// </summary>
		public static string GetNextDataSourcePrefix(IDataSourceInfo dataSourceInfo)
		{
            if (dataSourceInfo == null)
            {
                return "[#0]";
            }
			if (s_dictionaryDataSourcePrefix.ContainsKey(dataSourceInfo.UniqueID) == true)
			{
				return string.Format("[#{0}]", s_dictionaryDataSourcePrefix[dataSourceInfo.UniqueID]);
			}
			else
			{
				s_indexDataSourcePrefix++;
				s_dictionaryDataSourcePrefix.Add(dataSourceInfo.UniqueID, s_indexDataSourcePrefix);
				return string.Format("[#{0}]", s_indexDataSourcePrefix);
			}
		}

		/// <summary>
		/// Replaces the number map and renumbers sources in query order, writing the result into
		/// each DataSourcePrefixName. Example: queries on sources A, B, A get "[#1]", "[#2]",
		/// "[#1]". A query with a null DataSourceInfo throws here, since this method has no catch.
		/// </summary>
		public static void InitializeDataSourcePrefix(IDataQueryInfoList dataQueryInfoList)
		{
			s_indexDataSourcePrefix = 0;
			s_dictionaryDataSourcePrefix = new Dictionary<Guid, int>();
			foreach (IDataQueryInfo dataQueryInfo in dataQueryInfoList)
			{
				IDataSourceInfo dataSourceInfo = dataQueryInfo.DataSourceInfo;
				if (s_dictionaryDataSourcePrefix.ContainsKey(dataSourceInfo.UniqueID) == true)
				{
					dataSourceInfo.DataSourcePrefixName = string.Format("[#{0}]", s_dictionaryDataSourcePrefix[dataSourceInfo.UniqueID]);
				}
				else
				{
					s_indexDataSourcePrefix++;
					s_dictionaryDataSourcePrefix.Add(dataSourceInfo.UniqueID, s_indexDataSourcePrefix);
					dataSourceInfo.DataSourcePrefixName = string.Format("[#{0}]", s_indexDataSourcePrefix);
				}
			}
		}


        /// <summary>
        /// Builds the alias that stands for a table in FROM and column qualifiers. With
        /// DataSourcePrefixWithoutBrackets, the source's DataSourcePrefixName is stripped of '[',
        /// ']' and '#' and combined as "n{N}_{prefix}". Example: "[#2]" and "t3" give "n2_t3", or
        /// "[n2_t3]" when table quotes "[" and "]" are on. This needs DataSourcePrefixName to have
        /// been set first, for example by InitializeDataSourcePrefix.
        /// </summary>
        public static string GetTablePrefixWithSourcePrefix(IDataTableInfo table, SqlCreationFlags sqlCreationFlags)
        {
            string tablePrefix = "";
            bool useTableQuoteChar = SqlCreationFlagsHelper.TestFlag(sqlCreationFlags, SqlCreationFlags.SpecifyTableQuoteChar);
            if (useTableQuoteChar)
            {
                tablePrefix += table.TableBeginQuoteChar;
            }
            string tablePrefixChar = table.TablePrefixChar;
            if (SqlCreationFlagsHelper.TestFlag(sqlCreationFlags, SqlCreationFlags.DataSourcePrefixWithoutBrackets))
            {
                string dataSourcePrefix = table.DataSourceInfo.DataSourcePrefixName.Replace("[", "").Replace("]", "").Replace("#", "");
                tablePrefix += "n" + dataSourcePrefix + "_" + tablePrefixChar;
            }
            else
            {
                tablePrefix += tablePrefixChar;
            }
            if (useTableQuoteChar)
            {
                tablePrefix += table.TableEndQuoteChar;
            }
            return tablePrefix;
        }

		/// <summary>
		/// Writes "qualifier.column". Without UseSourcePrefixCharAsColumnPrefix the qualifier is
		/// always the (optionally catalog/schema-prefixed) table name, whatever
		/// SpecifyColumnTableName says, unlike GetSqlColumnText.
		/// </summary>
		internal static void AppendColumn(StringBuilder sb, SqlCreationFlags flagsSqlCreation, IDataJoinInfo joinInfo, IDataTableInfo tableInfo, IDataColumnInfo columnInfo)
		{
			AppendTableName(sb, flagsSqlCreation, tableInfo);
			AppendTableColumnSeparator(sb);
			AppendQuotedColumnName(sb, flagsSqlCreation, tableInfo, columnInfo);
		}

		/// <summary>
		/// Writes either the source-prefix alias alone, or the catalog/schema prefix plus the
		/// quoted table name. No trailing dot is added; AppendColumn supplies it.
		/// </summary>
		internal static void AppendTableName(StringBuilder sb, SqlCreationFlags sqlCreationFlags, IDataTableInfo table)
		{
			if (SqlCreationFlagsHelper.TestFlag(sqlCreationFlags, SqlCreationFlags.UseSourcePrefixCharAsColumnPrefix))
			{
                string tablePrefix = GetTablePrefixWithSourcePrefix(table, sqlCreationFlags);
				sb.Append(tablePrefix);
				return;
			}

			AppendTablePrefix(sb, sqlCreationFlags, table);
			AppendQuotedTableName(sb, sqlCreationFlags, table);
		}

		internal static void AppendTableColumnSeparator(StringBuilder sb)
		{
			sb.Append(".");
		}

		/// <summary>
		/// Marks the side of a join that may lack matching rows with " (+)": the secondary side for
		/// Left, the primary side for Right and both sides for Full. Inner and Unknown get no mark.
		/// </summary>
		internal static void AppendJoinSymbol(StringBuilder sb, JoinType joinType, bool isPrimary)
		{
			if (joinType == JoinType.Unknown || joinType == JoinType.Inner)
			{
				return;
			}
			else if (joinType == JoinType.Full)
			{
				sb.Append(" (+)");
			}
			else if (joinType == JoinType.Right && isPrimary)
			{
				sb.Append(" (+)");
			}
			else if (joinType == JoinType.Left && !isPrimary)
			{
				sb.Append(" (+)");
			}
		}

		/// <summary>
		/// Appends " AS alias" when an alias is set. UseAsForAlias only adds the AliasQuoteChar
		/// around the alias.
		/// </summary>
		internal static void AppendColumnAlias(StringBuilder sb, IDataTableInfo table, IDataColumnInfo infoDataColumn, SqlCreationFlags sqlCreationFlags)
		{
			bool fUseAs = SqlCreationFlagsHelper.TestFlag(sqlCreationFlags, SqlCreationFlags.UseAsForAlias);
			if (string.IsNullOrEmpty(infoDataColumn.ColumnAlias))
			{
				return;
			}
			sb.Append(" AS ");
			if (fUseAs)
			{
				sb.Append(table.AliasQuoteChar);
			}
			sb.Append(infoDataColumn.ColumnAlias);
			if (fUseAs)
			{
				sb.Append(table.AliasQuoteChar);
			}
		}

		/// <summary>
		/// Writes the column name, wrapped in the table's column quote strings under
		/// SpecifyColumnQuoteChar.
		/// </summary>
		internal static void AppendQuotedColumnName(StringBuilder sb, SqlCreationFlags sqlCreationFlags, IDataTableInfo dataTableInfo, IDataColumnInfo dataColumnInfo)
		{
			bool useColumnQuoteChar = SqlCreationFlagsHelper.TestFlag(sqlCreationFlags, SqlCreationFlags.SpecifyColumnQuoteChar);
			if (useColumnQuoteChar)
			{
				sb.Append(dataTableInfo.ColumnBeginQuoteChar);
			}
			sb.Append(dataColumnInfo.ColumnName);
			if (useColumnQuoteChar)
			{
				sb.Append(dataTableInfo.ColumnEndQuoteChar);
			}
		}

		/// <summary>
		/// Writes a prefix only under UseDBSettingsForTablePrefix, and at most one part: the
		/// catalog takes precedence over the schema. The schema is also skipped when SchemaName is
		/// empty. Example: the catalog flag with catalog cat and quotes "[" and "]" gives "[cat].".
		/// Both parts require a non-null DataSourceInfo.
		/// </summary>
		internal static void AppendTablePrefix(StringBuilder sb, SqlCreationFlags sqlCreationFlags, IDataTableInfo table)
		{
			bool fAppendTheDot = false;
			if (SqlCreationFlagsHelper.TestFlag(sqlCreationFlags, SqlCreationFlags.UseDBSettingsForTablePrefix))
			{
				if (SqlCreationFlagsHelper.TestFlag(sqlCreationFlags, SqlCreationFlags.SpecifyTableCatalogName) && (table.DataSourceInfo != null))
				{
					AppendCatalogName(sb, table, sqlCreationFlags);
					fAppendTheDot = true;
				}
				else if (SqlCreationFlagsHelper.TestFlag(sqlCreationFlags, SqlCreationFlags.SpecifyTableSchemaName) && (table.DataSourceInfo != null) && !string.IsNullOrEmpty(table.SchemaName))
				{
					AppendSchemaName(sb, table, sqlCreationFlags);
					fAppendTheDot = true;
				}
				if (fAppendTheDot)
				{
					sb.Append('.');
				}
			}
		}

		internal static void AppendSchemaName(StringBuilder sb, IDataTableInfo table, SqlCreationFlags sqlCreationFlags)
		{
			bool useTableQuoteChar = SqlCreationFlagsHelper.TestFlag(sqlCreationFlags, SqlCreationFlags.SpecifyTableQuoteChar);
			if (useTableQuoteChar)
			{
				sb.Append(table.TableBeginQuoteChar);
			}
			sb.Append(table.SchemaName);
			if (useTableQuoteChar)
			{
				sb.Append(table.TableEndQuoteChar);
			}
		}

		/// <summary>
		/// Reads CatalogName through DataSourceInfo, so the caller must check that it is not null,
		/// as AppendTablePrefix does.
		/// </summary>
		internal static void AppendCatalogName(StringBuilder sb, IDataTableInfo table
			, SqlCreationFlags sqlCreationFlags)
		{
			bool useTableQuoteChar = SqlCreationFlagsHelper.TestFlag(sqlCreationFlags, SqlCreationFlags.SpecifyTableQuoteChar);
			if (useTableQuoteChar)
			{
				sb.Append(table.TableBeginQuoteChar);
			}
			sb.Append(table.DataSourceInfo.CatalogName);
			if (useTableQuoteChar)
			{
				sb.Append(table.TableEndQuoteChar);
			}
		}

		/// <summary>
		/// Writes the table name, wrapped in the table's quote strings under SpecifyTableQuoteChar.
		/// </summary>
		internal static void AppendQuotedTableName(StringBuilder sb, SqlCreationFlags sqlCreationFlags, IDataTableInfo table)
		{
			bool useTableQuoteChar = SqlCreationFlagsHelper.TestFlag(sqlCreationFlags, SqlCreationFlags.SpecifyTableQuoteChar);
			if (useTableQuoteChar)
			{
				sb.Append(table.TableBeginQuoteChar);
			}
			sb.Append(table.DataTableName);
			if (useTableQuoteChar)
			{
				sb.Append(table.TableEndQuoteChar);
			}
		}

		internal static void AppendIndentation(StringBuilder sb, SqlCreationFlags flagsSqlCreation)
		{
			if (SqlCreationFlagsHelper.TestFlag(flagsSqlCreation, SqlCreationFlags.UseIndention))
			{
				sb.Append("\t");
			}
		}

		internal static void AppendNewLine(StringBuilder sb)
		{
			sb.Append("\r\n");
		}

		private static void AppendSeperator(StringBuilder sb)
		{
			sb.Append(".");
		}

		/// <summary>
		/// Each filtered table adds "condition)". The first relies on the caller having opened
		/// "WHERE (" or " AND (", and each later one opens its own " AND (". Example: two filtered
		/// tables give "WHERE (A.x = 1) AND (B.y IS NULL)". Tables without a filter add nothing.
		/// </summary>
		internal static void AppendFilterForTables(StringBuilder sb, IDataTableInfoList tables, SqlCreationFlags flagsSqlCreation)
		{
			bool fFirstFilterAppended = true;
			foreach (IDataTableInfo dataTableInfo in tables)
			{
				if (dataTableInfo.DataFilterInfo != null)
				{
					if (!fFirstFilterAppended)
					{
						sb.Append(" AND (");
					}
					AppendSqlFilterText(sb, dataTableInfo, flagsSqlCreation);
					sb.Append(")");
					fFirstFilterAppended = false;
				}
			}
		}

		/// <summary>
		/// Produces "column op value", optionally followed by AND/OR and a second test on the same
		/// column. Example: GreaterEqual 5, mode And, Less 10 gives "t.c &gt;= 5 AND t.c &lt; 10".
		/// The table must have a non-null DataFilterInfo.
		/// </summary>
		public static void AppendSqlFilterText(StringBuilder sb, IDataTableInfo table, SqlCreationFlags flagsSqlCreation)
		{
			IDataFilterInfo filter = table.DataFilterInfo;
			// Append column name.
			AppendColumnName(sb, flagsSqlCreation, table);
			// Append first comparison operation: operation symbol and value to compare against.
			AppendFilterOperation(sb, filter, filter.FilterOperation1, filter.FilterValue1);
			// Append second comparison operation (only if FilterMode is not equal to None).
			if (filter.FilterMode != FilterMode.None)
			{
				// Append mode (either AND or OR).
				AppendFilterMode(sb, filter);
				// Append column name.
				AppendColumnName(sb, flagsSqlCreation, table);
				// Append second comparison operation: operation symbol and value to compare against.
				AppendFilterOperation(sb, filter, filter.FilterOperation2, filter.FilterValue2);
			}
		}

		/// <summary>
		/// For IsNull and IsNotNull the text ends right after the operator, for example "t.c IS
		/// NULL".
		/// </summary>
		internal static void AppendFilterOperation(StringBuilder sb, IDataFilterInfo filter, FilterOperation filterOperation, object filterValue)
		{
			// Append operation symbol.
			AppendOperationText(sb, filterOperation);
			// Don't append filter value for "IsNull" and "IsNotNull" operations.
			if (filterOperation != FilterOperation.IsNull && filterOperation != FilterOperation.IsNotNull)
			{
				sb.Append(" ");
				AppendFilterValue(sb, filter, filterValue);
			}
		}

		/// <summary>
		/// Date, DateTime and Time columns go through Convert.ToDateTime and the filter's
		/// GetFormattedDateText. Other types are formatted by the filter column's FormatValue. A
		/// value that can't be converted to a date throws out to the caller.
		/// </summary>
		internal static void AppendFilterValue(StringBuilder sb, IDataFilterInfo filter, object filterValue)
		{
			if (IsDateComparison(filter) == true)
			{
				DateTime dateTime = Convert.ToDateTime(filterValue);
				sb.Append(filter.GetFormattedDateText(dateTime));
			}
			else
			{
				sb.Append(filter.ColumnFilter.FormatValue(filterValue));
			}
		}

		/// <summary>
		/// FilterMode.None appends nothing; AppendSqlFilterText only calls this for the other
		/// modes.
		/// </summary>
		internal static void AppendFilterMode(StringBuilder sb, IDataFilterInfo filter)
		{
			if (filter.FilterMode == FilterMode.And)
			{
				sb.Append(" AND ");
			}
			else if (filter.FilterMode == FilterMode.Or)
			{
				sb.Append(" OR ");
			}
		}

		/// <summary>
		/// Qualifies the filter column through GetSqlColumnText, so filters follow the same
		/// qualifier rules as the column list. The trailing space separates it from the operator.
		/// </summary>
		internal static void AppendColumnName(StringBuilder sb, SqlCreationFlags flagsSqlCreation, IDataTableInfo table)
		{
			IDataFilterInfo filter = table.DataFilterInfo;
			string columnName = GetSqlColumnText(table, filter.ColumnFilter, flagsSqlCreation);
			sb.Append(columnName);
			sb.Append(" ");
		}

		internal static void AppendOperationText(StringBuilder sb, FilterOperation filterOperation)
		{
			sb.Append(GetFilterOperationText(filterOperation));
		}

		

		/// <summary>
		/// Unmapped operations return an empty string, which leaves no operator between the column
		/// and the value.
		/// </summary>
		internal static string GetFilterOperationText(FilterOperation filterOperation)
		{
			switch (filterOperation)
			{
				case FilterOperation.Equal:
					return "=";
				case FilterOperation.NotEqual:
					return "<>";
				case FilterOperation.Greater:
					return ">";
				case FilterOperation.GreaterEqual:
					return ">=";
				case FilterOperation.Less:
					return "<";
				case FilterOperation.LessEqual:
					return "<=";
				case FilterOperation.IsNull:
					return "IS NULL";
				case FilterOperation.IsNotNull:
					return "IS NOT NULL";
				default:
					return string.Empty;
			}
		}
		/// <summary>
		/// Date, DateTime and Time count as date comparisons.
		/// </summary>
		internal static bool IsDateComparison(IDataFilterInfo filter)
		{
			return filter.ColumnFilter.DataType == ColumnDataType.DateTime
				|| filter.ColumnFilter.DataType == ColumnDataType.Date
				|| filter.ColumnFilter.DataType == ColumnDataType.Time;
		}


		/// <summary>
		/// Writes the catalog/schema prefix and the quoted table name, then, under
		/// UseSourcePrefixCharAsColumnPrefix, a space and the table alias. Example: "[dbo].[Orders]
		/// [n1_t1]". That alias is what prefix-mode column qualifiers refer to.
		/// </summary>
		public static string GetSqlTableText(IDataTableInfo table, SqlCreationFlags _flagsSqlCreation)
		{
			StringBuilder sb = new StringBuilder();
			AppendTablePrefix(sb, _flagsSqlCreation, table);
			AppendQuotedTableName(sb, _flagsSqlCreation, table);
			if (SqlCreationFlagsHelper.TestFlag(_flagsSqlCreation, SqlCreationFlags.UseSourcePrefixCharAsColumnPrefix))
			{
				sb.Append(' ');
                string tablePrefix = GetTablePrefixWithSourcePrefix(table, _flagsSqlCreation);
                sb.Append(tablePrefix);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Writes the qualifier from the private AppendTableName, then the quoted column. When no
		/// qualifier rule matches, the column is written bare.
		/// </summary>
		public static string GetSqlColumnText(IDataTableInfo table, IDataColumnInfo column, SqlCreationFlags _flagsSqlCreation)
		{
			StringBuilder sb = new StringBuilder();
			AppendTableName(sb, table, _flagsSqlCreation);
			AppendQuotedColumnName(sb, _flagsSqlCreation, table, column);
			return sb.ToString();
		}

		/// <summary>
		/// Prefix mode writes "alias.". A bare "table." needs both
		/// DontUseInfoColumnInternalDataSourcePrefix and SpecifyColumnTableName. The catalog/schema
		/// form needs DontUseInfoColumnInternalDataSourcePrefix with UseDBSettingsForColumnPrefix.
		/// Otherwise nothing is written.
		/// </summary>
		private static void AppendTableName(StringBuilder sb, IDataTableInfo table, SqlCreationFlags _flagsSqlCreation)
		{
			if (SqlCreationFlagsHelper.TestFlag(_flagsSqlCreation, SqlCreationFlags.UseSourcePrefixCharAsColumnPrefix))
			{
                string tablePrefix = GetTablePrefixWithSourcePrefix(table, _flagsSqlCreation);
				sb.Append(tablePrefix);
				AppendSeperator(sb);
			}
			else if (SqlCreationFlagsHelper.TestFlag(_flagsSqlCreation, SqlCreationFlags.DontUseInfoColumnInternalDataSourcePrefix)
				&& SqlCreationFlagsHelper.TestFlag(_flagsSqlCreation, SqlCreationFlags.SpecifyColumnTableName))
			{
				AppendQuotedTableName(sb, _flagsSqlCreation, table);
				AppendSeperator(sb);
			}
			else if (SqlCreationFlagsHelper.TestFlag(_flagsSqlCreation, SqlCreationFlags.DontUseInfoColumnInternalDataSourcePrefix)
				&& SqlCreationFlagsHelper.TestFlag(_flagsSqlCreation, SqlCreationFlags.UseDBSettingsForColumnPrefix))
			{
				AppendTablePrefix(sb, _flagsSqlCreation, table);
				AppendQuotedTableName(sb, _flagsSqlCreation, table);
				AppendSeperator(sb);
			}
		}


		/// <summary>
		/// Lists one table's selected columns in DataColumnInfoList order, with the same visibility
		/// and composite-key rules as GetSqlColumnList. _fAppendFirstComma puts a comma before the
		/// first column too, so lists from several tables can be joined into one.
		/// </summary>
		public static string GetSqlColumnListText(IDataTableInfo table, bool _fAppendFirstComma, SqlCreationFlags _flagsSqlCreation)
		{
			StringBuilder sb = new StringBuilder();
			bool fFirstColumnAppended = true;
			foreach (IDataColumnInfo dataColumnInfo in table.DataColumnInfoList)
			{
				bool fAppendThisColumn;
				fAppendThisColumn = dataColumnInfo.VisibleInJalvoNix && !dataColumnInfo.SchemaRefreshRemovedColumn;
				if (dataColumnInfo.IsCompositeKey)
				{
					if (SqlCreationFlagsHelper.TestFlag(_flagsSqlCreation, SqlCreationFlags.JalvoNixFieldNotation))
					{
					}
					else
					{
						fAppendThisColumn = false;
					}
				}
				if (fAppendThisColumn)
				{
					if (!fFirstColumnAppended || _fAppendFirstComma)
					{
						sb.Append(", ");
					}
					sb.Append(GetSqlColumnText(table, dataColumnInfo, _flagsSqlCreation));
					AppendColumnAlias(sb, table, dataColumnInfo, _flagsSqlCreation);
					fFirstColumnAppended = false;
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// Writes "TOP n " only when MaxRows is above zero and the database mode is SelectTop. It
		/// must run right after SELECT.
		/// </summary>
		internal static void AppendTOP(StringBuilder sb, IDataQueryInfo query)
		{
			if (HasMaxRows(query) && query.DataSourceInfo.Database.SelectMaxRowsMode == SelectMaxRowsMode.SelectTop)
			{
				sb.Append("TOP ");
				sb.Append(query.DataSourceInfo.MaxRows.ToString());
				sb.Append(" ");
			}
		}

		/// <summary>
		/// Appends the row limit in the database's mode. Limit and FetchFirst add a new line.
		/// RowNum joins an already open WHERE with " AND (ROWNUM &lt;= n)", or otherwise starts
		/// "WHERE ROWNUM &lt;= n". Example: MaxRows 50 with no filter and no WHERE-style joins
		/// gives "\r\nWHERE ROWNUM &lt;= 50".
		/// </summary>
		internal static void AppendLIMIT(StringBuilder sb, IDataQueryInfo query, SqlCreationFlags _flagsSqlCreation)
		{
			if (!HasMaxRows(query))
				return;
			if (query.DataSourceInfo.Database.SelectMaxRowsMode == SelectMaxRowsMode.Limit)
			{
				AppendNewLine(sb);
				sb.Append("LIMIT ");
				sb.Append(query.DataSourceInfo.MaxRows.ToString());
			}
			else if (query.DataSourceInfo.Database.SelectMaxRowsMode == SelectMaxRowsMode.FetchFirst)
			{
				AppendNewLine(sb);
				sb.Append("FETCH FIRST ");
				sb.Append(query.DataSourceInfo.MaxRows.ToString());
				sb.Append(" ROWS ONLY ");
			}
			else if (query.DataSourceInfo.Database.SelectMaxRowsMode == SelectMaxRowsMode.RowNum)
			{
				if (HasFilterSet(query) || HasJoinAsWhereCondition(query, _flagsSqlCreation))
				{
					sb.Append(" AND (");
				}
				else
				{
					AppendNewLine(sb);
					sb.Append("WHERE ");
				}
				sb.Append("ROWNUM <= ");
				sb.Append(query.DataSourceInfo.MaxRows.ToString());
				if (HasFilterSet(query) || HasJoinAsWhereCondition(query, _flagsSqlCreation))
				{
					sb.Append(")");
				}
			}
		}

		/// <summary>
		/// A row limit counts only when MaxRows is positive; zero or less means no limit.
		/// </summary>
		internal static bool HasMaxRows(IDataQueryInfo query)
		{
			return (query.DataSourceInfo != null) && (query.DataSourceInfo.MaxRows > 0);
		}

		/// <summary>
		/// True when any table in the query has a filter.
		/// </summary>
		internal static bool HasFilterSet(IDataQueryInfo query)
		{
			bool fFilterSet = false;
			foreach (IDataTableInfo dataTableInfo in query.DataTableInfoList)
			{
				if (dataTableInfo.DataFilterInfo != null)
				{
					fFilterSet = true;
				}
			}
			return fFilterSet;
		}

		/// <summary>
		/// True only when WHERE-style joins are requested and there is at least one join, since
		/// only then is a WHERE group actually written.
		/// </summary>
		internal static bool HasJoinAsWhereCondition(IDataQueryInfo query, SqlCreationFlags flagsSqlCreation)
		{
			return SqlCreationFlagsHelper.TestFlag(flagsSqlCreation, SqlCreationFlags.CreateJoinsAsWhereStatement) && query.DataJoinInfoList.Count > 0;
		}

		/// <summary>
		/// The order of the appends matters. TOP must sit between SELECT and the columns.
		/// AppendFilter must follow AppendFROM because it may continue a WHERE the joins opened.
		/// AppendLIMIT comes last because its RowNum form decides between AND and WHERE from the
		/// same conditions. On an exception, the message is appended to the partial statement and
		/// returned.
		/// </summary>
		public static string GenerateSQLStatementForQuery(IDataQueryInfo query, SqlCreationFlags sqlCreationFlags)
        {
            StringBuilder sb = new StringBuilder();

			try
			{
                // Flags are merged before any clause is built so that every step sees the same
                // settings.
                SqlCreationFlags mergedSqlCreationFlags = MergeDatabaseSqlCreationFlags(query, sqlCreationFlags);

                AppendIndentation(sb, mergedSqlCreationFlags);
                AppendSELECT(sb);
                AppendTOP(sb, query);
                AppendColumns(sb, query, mergedSqlCreationFlags);
                AppendFROM(sb, query, mergedSqlCreationFlags);
                AppendFilter(sb, query, mergedSqlCreationFlags);
                AppendLIMIT(sb, query, mergedSqlCreationFlags);
			}
			catch (Exception ex)
			{
				string s = ex.Message;
                IZDumpManager.DumpException(ex);
				sb.Append(s);
			}
			return sb.ToString();
		}

		internal static void AppendSELECT(StringBuilder sb)
		{
			sb.Append("SELECT ");
		}

        internal static void AppendColumns(StringBuilder sb, IDataQueryInfo query, SqlCreationFlags flagsSqlCreation)
		{
			// With no column order list, columns are listed table by table, and every table after
			// the first one that lists a column starts with a comma.
			if (query.DataSourceInfo != null && query.DataSourceInfo.DataColumnInfoOrderList == null)
			{
				bool fFirstColumnAppended = true;
				foreach (IDataTableInfo dataTableInfo in query.DataTableInfoList)
				{
					string strColumns = dataTableInfo.GetSqlColumnListText(!fFirstColumnAppended, flagsSqlCreation);
					sb.Append(strColumns);
					// The flag stays true only while every table so far produced no text. Example:
					// tables A (no selectable columns), B and C give B no leading comma and C one.
					fFirstColumnAppended &= strColumns.Length == 0;
				}
			}
			else
			{
				sb.Append(GetSqlColumnList(query, flagsSqlCreation));
			}
		}

		/// <summary>
		/// With WHERE-style joins this writes "FROM" and the comma table list, and the join text
		/// adds the WHERE group. The other join styles write their own FROM. With no joins, only
		/// the first table is used; an empty table list throws into GenerateSQLStatementForQuery's
		/// catch.
		/// </summary>
		internal static void AppendFROM(StringBuilder sb, IDataQueryInfo query, SqlCreationFlags flagsSqlCreation)
		{
			StringBuilder sbTheFROM = new StringBuilder();
			if (query.DataJoinInfoList.Count > 0)
			{
				if (SqlCreationFlagsHelper.TestFlag(flagsSqlCreation, SqlCreationFlags.CreateJoinsAsWhereStatement))
				{
					AppendNewLine(sbTheFROM);
					sbTheFROM.Append("FROM ");
					sbTheFROM.Append(GetSqlTableNamesCommaSeparated(flagsSqlCreation, query.DataTableInfoList, query.TableVisitingRoute));
				}
				sbTheFROM.Append(GetSqlJoinListText(query, flagsSqlCreation));
			}
			else
			{
				AppendNewLine(sbTheFROM);
				AppendIndentation(sbTheFROM, flagsSqlCreation);
				sbTheFROM.Append("FROM ");
				sbTheFROM.Append(query.DataTableInfoList[0].GetSqlTableText(flagsSqlCreation));
			}
			sb.Append(sbTheFROM);
		}

		/// <summary>
		/// Opens "WHERE (" or, when WHERE-style joins already wrote a closed group, " AND (".
		/// AppendFilterForTables closes each group. Example: "WHERE ( A.x = B.x ) " then "\r\n AND
		/// (A.y = 1)".
		/// </summary>
		internal static void AppendFilter(StringBuilder sb, IDataQueryInfo query, SqlCreationFlags flagsSqlCreation)
		{
			if (!HasFilterSet(query)) 
                return;

			AppendNewLine(sb);
			AppendIndentation(sb, flagsSqlCreation);
			if (HasJoinAsWhereCondition(query, flagsSqlCreation))
			{
				sb.Append(" AND (");
			}
			else
			{
				sb.Append("WHERE (");
			}
			AppendFilterForTables(sb, query.DataTableInfoList, flagsSqlCreation);
		}

        /// <summary>
        /// The database's flags are ORed in, so the database can add flags but the caller can't
        /// clear one it sets.
        /// </summary>
        private static SqlCreationFlags MergeDatabaseSqlCreationFlags(IDataQueryInfo query, SqlCreationFlags _flagsSqlCreation)
        {
            SqlCreationFlags mergedSqlCreationFlags = _flagsSqlCreation;
            if (query.DataSourceInfo != null && query.DataSourceInfo.Database != null)
            {
                mergedSqlCreationFlags = query.DataSourceInfo.Database.SqlCreationFlags | _flagsSqlCreation;
            }
            bool fUseSourcePrefix = SqlCreationFlagsHelper.TestFlag(mergedSqlCreationFlags, SqlCreationFlags.UseSourcePrefixCharAsColumnPrefix);
            return mergedSqlCreationFlags;
        }

        /// <summary>
        /// The join style follows flag precedence: CreateJoinsAsWhereStatement first, then
        /// CreateSqlServerLikeJoinStatement, and otherwise the nested form.
        /// </summary>
        public static string GetSqlJoinListText(IDataQueryInfo query, SqlCreationFlags _flagsSqlCreation)
        {
            if (SqlCreationFlagsHelper.TestFlag(_flagsSqlCreation, SqlCreationFlags.CreateJoinsAsWhereStatement))
            {
                return GetSqlJoinListJoinAsWhereText(_flagsSqlCreation, query.DataTableInfoList, query.DataJoinInfoList, query.TableVisitingRoute);
            }
            else if (SqlCreationFlagsHelper.TestFlag(_flagsSqlCreation, SqlCreationFlags.CreateSqlServerLikeJoinStatement))
            {
                return GetSqlJoinListExplicitText(_flagsSqlCreation, query.DataTableInfoList, query.DataJoinInfoList, query.TableVisitingRoute);
            }
            else
            {
                return GetSqlJoinListTraditionalText(_flagsSqlCreation, query.DataTableInfoList, query.DataJoinInfoList, query.TableVisitingRoute);
            }
        }
    }
}
