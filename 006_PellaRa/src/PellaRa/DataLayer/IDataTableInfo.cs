using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using PrinoNex;

namespace PellaRa.DataLayer
{
    /// <summary>
    /// Interface of a data table info object.
    /// </summary>
    public interface IDataTableInfo
    {
        /// <summary>
        /// Serializes the object to the supplied SerializationWriter.
        /// </summary>
        /// <param name="_sw">The SerializationWriter to use.</param>
        /// <param name="_strSerializeInfoVersion">Version info.</param>
        /// <returns>True if successful</returns>
        bool Serialize(SerializationWriter _sw,
                       string _strSerializeInfoVersion);

        /// <summary>
        /// Deserializes an object from the serialization reader.
        /// </summary>
        /// <param name="_sr">Serialization reader</param>
        /// <param name="_strSerializeInfoVersion">Version info.</param>
        /// <returns>True if successful</returns>
        bool Deserialize(SerializationReader _sr,
                         string _strSerializeInfoVersion);


        /// <summary>
        /// Returns the number of visible columns in this data table.
        /// </summary>
        /// <param name="_fDontIncludeCompositeKeys">True if composite keys should not be included, false if they should be</param>
        int GetNumVisibleColumns(bool _fDontIncludeCompositeKeys);

        /// <summary>
        /// Returns the visible column name.
        /// </summary>
        /// <param name="_fDontIncludeCompositeKeys">True if composite keys should not be included, false if they should be</param>
        string GetVisibleColumnName(int _iColumn,
                                             bool _fDontIncludeCompositeKeys);

        /// <summary>
        /// Returns a collection containing all visible column names.
        /// </summary>
        /// <param name="_fDontIncludeCompositeKeys">True if composite keys should not be included, false if they should be</param>
        /// <returns>The names of the visible columns</returns>
        StringCollection GetVisibleColumnNames(bool _fDontIncludeCompositeKeys);

        /// <summary>
        /// Finds a specific data column info by its unique ID.
        /// </summary>
        /// <param name="_guidColumnID">The unique ID of the column.</param>
        IDataColumnInfo FindDataColumnByUniqueID(Guid _guidColumnID);

        /// <summary>
        /// Returns the composite key columns of this data table.
        /// </summary>
        IList<IDataCompositeKeyColumnInfo> GetCompositeKeyColumns();

        /// <summary>
        /// Gets/sets the collection af data column infos.
        /// </summary>
        IDataColumnInfoList DataColumnInfoList { get; set; }

        /// <summary>
        /// Reads the column infos using the SerializationHandler and stores them inmternally.
        /// </summary>
        bool ReadDataColumnInfos();

        /// <summary>
        /// Gets/sets the collection af data filter infos.
        /// </summary>
        IDataFilterInfo DataFilterInfo { get; set; }

        /// <summary>
        /// Gets/sets the reference to the owning data source info object.
        /// </summary>
        IDataSourceInfo DataSourceInfo { get; set; }

        /// <summary>
        /// Gets/sets the data table name.
        /// </summary>
        string DataTableName { get; set; }

        /// <summary>
        /// Returns the data table name including the alias.
        /// </summary>
        string DataTableNameWithAlias { get; }

        /// <summary>
        /// Gets/sets the complete display name within the designer canvas.
        /// </summary>
        string DisplayName { get; set; }

        /// <summary>
        /// Gets the diplay name to be used by the join wizard.
        /// </summary>
        string JalvoNixJoinDisplayName { get; }

        /// <summary>
        /// Gets/sets the schema name.
        /// </summary>
        string SchemaName { get; set; }

        /// <summary>
        /// Gets/sets the table begin quote character.
        /// </summary>
        string TableBeginQuoteChar { get; set; }
        /// <summary>
        /// Gets/sets the table end quote character.
        /// </summary>
        string TableEndQuoteChar { get; set; }

        /// <summary>
        /// Gets/sets the column begin quote character.
        /// </summary>
        string ColumnBeginQuoteChar { get; set; }
        /// <summary>
        /// Gets/sets the column end quote character.
        /// </summary>
        string ColumnEndQuoteChar { get; set; }

        /// <summary>
        /// Gets/sets the alias quote character.
        /// </summary>
        string AliasQuoteChar { get; set; }
        /// <summary>
        /// Returns the SQL table select statement.
        /// </summary>
        /// <param name="_flagsSqlCreation">The SQL creation flags.</param>
        string GetSqlTableText(SqlCreationFlags _flagsSqlCreation);

        /// <summary>
        /// Returns the SQL column select statement.
        /// </summary>
        /// <param name="_fAppendFirstComma">True to take the respobsibility for the first comma, false if not.</param>
        /// <param name="_flagsSqlCreation">The SQL creation flags.</param>
        string GetSqlColumnListText(bool _fAppendFirstComma,
                                           SqlCreationFlags _flagsSqlCreation);

        /// <summary>
        /// Returns the SQL column select statement for a supplied column.
        /// </summary>
        /// <param name="_infoDataColumn">The data column info object.</param>
        /// <param name="_flagsSqlCreation">The SQL creation flags.</param>
        string GetSqlColumnText(IDataColumnInfo _infoDataColumn,
                                SqlCreationFlags _flagsSqlCreation);


        /// <summary>
        /// Calculates the real number of rows in this table in the database.
        /// </summary>
        int? CalcNumRows();


        /// <summary>
        /// Gets/sets a value indicating wether the table data info object represents a data view or not.
        /// </summary>
        bool IsDataView { get; set; }


        /// <summary>
        /// Gets/sets the reference to the Join Designer Manager.
        /// </summary>
        IJoinDesignerManager JoinDesignerManager { get; set; }


        /// <summary>
        /// Gets/sets the table prefix char.
        /// </summary>
        string TablePrefixChar { get; set; }


        /// <summary>
        /// Gets/sets the number of calculated rows.
        /// </summary>
        int? NumCalculatedRows { get; set; }


        /// <summary>
        /// Returns the unique ID of the column.
        /// </summary>
        Guid UniqueID { get; }


        /// <summary>
        /// Gets/sets the x (horizontal) position of the bounds.
        /// </summary>
        int X { get; set; }

        /// <summary>
        /// Gets/sets the y (vertical) position of the bounds.
        /// </summary>
        int Y { get; set; }

        /// <summary>
        /// Gets/sets the width of the bounds.
        /// </summary>
        int CX { get; set; }

        /// <summary>
        /// Gets/sets the height of the bounds.
        /// </summary>
        int CY { get; set; }

        /// <summary>
        /// Copies this object to a new one.
        /// </summary>
        IDataTableInfo Clone();

        /// <summary>
        /// Searches for a column with the provided name and returns it or null
        /// </summary>
        /// <param name="columnName">The column name.</param>
        /// <returns>The column info object or null if not found</returns>
        IDataColumnInfo FindDataColumnByName(string columnName);
    }
}
