/*
 * Declares the contract for a disposable component that holds table, query and join lists and
 * produces SQL, serialized and display text from them. Callers add or remove table infos, get or
 * create joins between two tables, and raise JoinChanged or ColumnVisibilityChanged through the
 * two Signal methods. The refresh-schema members check whether removed or changed columns still
 * appear in joins, filters or composite keys, and delete removed columns or clear the refresh
 * results.
 */
using System;
using System.Collections.Generic;
using PrinoNex;
using System.Collections;

namespace PellaRa.DataLayer
{
    public interface IJoinDesignerManager : IDisposable
    {
        bool CreateQueryInfoList();
        /// <summary>
        /// Takes the SQL text, a flag for whether queries are initialised from table infos, and the
        /// data source the queries belong to.
        /// </summary>
        bool CreateQueryFromSqlStatement(string _strSqlStatement, bool _fInitQueriesFromTableInfos, IDataSourceInfo _infoDataSource);
        string GetUserDefinedSqlStatement();
        /// <summary>
        /// The flag decides whether passwords are written into the text, and the string names the
        /// serialize-info version to write.
        /// </summary>
        string GetSerializeInfo(bool _fIncludePasswords, string _strSerializeInfoVersion);
        string GetDisplayInfo(bool _fShortInfoOnly);

        void AddDataTableInfo(IDataTableInfo _infoDataTable);
        void RemoveDataTableInfo(IDataTableInfo _infoDataTable);
        bool AreCompatibleJoinDataTypes(ColumnDataType _type1, ColumnDataType _type2);
        bool CheckIfColumnIsJalvoNixJoinKey(IDataColumnInfo _infoDataColumn);
        bool CheckIfColumnIsNecessary(IDataColumnInfo _infoDataColumn);
        IDataJoinInfoList DataJoinInfoList { get; set; }
        IDataQueryInfoList DataQueryInfoList { get; set; }
        IDataTableInfoList DataTableInfoList { get; set; }
        string GetInterQueryJoinSqlText(IDataJoinInfo _infoDataJoin, SqlCreationFlags _flagsSqlCreation);

        List<IProviderInfo> GetProviderInfoList(bool _fOnlySqlProvider);
        string GetSqlViewText();
        IDataJoinInfoList InterQueryDataJoinInfoList { get; set; }
        bool IsJoinableDataType(ColumnDataType _type);
        event EventHandler JoinChanged;
        event EventHandler ColumnVisibilityChanged;
        string LastError { get; set; }
        string WorkPath { get; set; }
        bool ManageAllJoinsByJalvoNix { get; set; }
        bool HasOwnGroupForEachTable { get; set; }
        bool EditSqlAllowed { get; set; }
        bool SqlInErrorsAllowed { get; set; }
        bool UserDefinedSqlStatement { get; set; }
        void SignalJoinChanged();
        void SignalColumnVisibilityChanged();
        List<int> TableVisitingRoute { get; set; }

        /// <summary>
        /// Hands back the unchanged, added, removed and changed columns through four separate out
        /// lists.
        /// </summary>
        bool CompareColumnInfos(IDataColumnInfoList _lstDataColumnInfoOld, IDataColumnInfoList _lstDataColumnInfoNew, out IDataColumnInfoList _lstDataColumnInfoUnchanged,
           out IDataColumnInfoList _lstDataColumnInfoAdded, out IDataColumnInfoList _lstDataColumnInfoRemoved, out IDataColumnInfoList _lstDataColumnInfoChanged);

        bool CheckIfRemovedColumnsAfterRefreshSchemaAreUsedInJoins();
        bool CheckIfRemovedColumnsAfterRefreshSchemaAreUsedInFilter();
        bool CheckIfRemovedColumnsAfterRefreshSchemaAreUsedInCompositeKeys();
        void DeleteRemovedColumns();
        void ClearRefreshSchemaInfos();
        bool CheckIfChangedColumnsAfterRefreshSchemaAreUsedInFilterWithIncompatibleDataType();
        bool CheckIfChangedColumnsAfterRefreshSchemaAreUsedInJoinsWithIncompatibleDataType();
        bool CheckIfJoinOverMultipleColumnsIsNotAllowed();
        /// <summary>
        /// The join between the primary and the secondary table comes back through the out
        /// parameter.
        /// </summary>
        bool GetOrCreateJoin(IDataTableInfo primariTableInfo, IDataTableInfo secondaryTableInfo, out IDataJoinInfo join);
        bool IsJoinIsJalvoNix(IDataJoinInfo dataJoin);
        bool CanManageAllJoinsByJalvoNix();
        bool NoVisibleGui { get; }
        /// <summary>
        /// A dictionary key is unique, so each table info maps to at most one filter info.
        /// </summary>
        IDictionary<IDataTableInfo, IDataFilterInfo> DynamicFilterList { get; set; }
    }


}
