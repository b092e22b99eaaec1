using System;
using System.Collections.Generic;
using System.Linq;
using PrinoNex;

namespace PellaRa.DataLayer
{
    /// <summary>
    /// Interface of a data source info object.
    /// </summary>
    public interface IDataSourceInfo
    {
        /// <summary>
        /// Gets/sets the reference to the PrinoNex object.
        /// </summary>
        IPrinoNex Database { get; set; }

        /// <summary>
        /// Gets/sets the actual catalog name of the database.
        /// </summary>
        string CatalogName { get; set; }

        /// <summary>
        /// Serializes the object to the supplied SerializationWriter.
        /// </summary>
        /// <param name="_sw">The SerializationWriter to use.</param>
        /// <param name="_fIncludePasswords">True if the password should also be serialized, false if not.</param>
        /// <param name="_strSerializeInfoVersion">Version info.</param>
        /// <returns>True if successful</returns>
        bool Serialize(SerializationWriter _sw,
                              bool _fIncludePasswords,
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
        /// Gets/sets the prefix name for the datasource to use in building table and column prefixes.
        /// </summary>
        string DataSourcePrefixName { get; set; }


        /// <summary>
        /// Returns a value indicating wether a password is needed to connect to the database.
        /// </summary>
        /// <returns>True if the a password is needed, false if not</returns>
        bool NeedPassword();

        /// <summary>
        /// Removes the passwords from the connection info.
        /// </summary>
        void RemovePasswords();

        /// <summary>
        /// Gets/sets a value indicating wether the application is allowed to save passwords for later use within this session.
        /// </summary>
        bool SavePasswordForSessionAllowed { get; set; }

        /// <summary>
        /// Gets/sets a value indicating wether the password has been saved for this connection for later use within this session.
        /// </summary>
        bool PasswordForSessionSaved { get; set; }


        /// <summary>
        /// Adds a new table info to the list of Column Info Order collection.
        /// </summary>
        /// <param name="_infoDataTable">The DataTable Info to add to the list.</param>
        void AddDataTableToDataColumnInfoOrderList(IDataTableInfo _infoDataTable);

        /// <summary>
        /// Removes a table info from the list of Column Info Order collection.
        /// </summary>
        /// <param name="_infoDataTable">The DataTable Info to remove from the list.</param>
        void RemoveDataTableFromDataColumnInfoOrderList(IDataTableInfo _infoDataTable);


        /// <summary>
        /// Gets/sets the collection af data tables.
        /// </summary>
        IDataTableInfoList DataTableInfoList { get; set; }

        /// <summary>
        /// Gets/sets the complete list of table names.
        /// </summary>
        List<TableInfo> DataTableNames { get; set; }

        /// <summary>
        /// Gets/sets the complete list of views names.
        /// </summary>
        List<TableInfo> DataTableViews { get; set; }

        /// <summary>
        /// Gets/sets the collection of data column infos in the order they where added, one after another from different tables.
        /// </summary>
        List<Guid> DataColumnInfoOrderList { get; set; }


        /// <summary>
        /// Finds a specific data column info by its unique ID.
        /// </summary>
        /// <param name="_guidColumnID">The unique ID of the column.</param>
        IDataColumnInfo FindDataColumnByUniqueID(Guid _guidColumnID);


        /// <summary>
        /// Gets/sets a string representing the display name of the connection.
        /// </summary>
        string DisplayName { get; set; }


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
        string ColumnBeginQuoteChar{ get; set; }
        /// <summary>
        /// Gets/sets the column end quote character.
        /// </summary>
        string ColumnEndQuoteChar { get; set; }

        /// <summary>
        /// Gets/sets the alias quote character.
        /// </summary>
        string AliasQuoteChar { get; set; }


        /// <summary>
        /// Gets a value indicating wether the database has multiple catalogs.
        /// </summary>
        bool HasMultipleCatalogs { get; }


        /// <summary>
        /// Gets/sets a value indicating wether or not the schema includes system tables or not.
        /// </summary>
        bool SystemTablesIncluded { get; set; }


        /// <summary>
        /// Initializes the DataTable Info objects from a list off tabel names already involved in designer.
        /// </summary>
        /// <param name="_lstDataTableInfo">List of table names already in the designer.</param>
        void InitDataTables(IDataTableInfoList _lstDataTableInfo);


        /// <summary>
        /// Gets/sets the reference to Join Designer Manager.
        /// </summary>
        IJoinDesignerManager JoinDesignerManager { get; set; }

        /// <summary>
        /// Gets/sets the reference to Connect Manager.
        /// </summary>
        IConnectManager ConnectManager { get; set; }


        /// <summary>
        /// Gets/sets the provider type of the database.
        /// </summary>
        ProviderType ProviderType { get; set; }

        /// <summary>
        /// Gets/sets the maximum rows. If 0 then no limit will be set.
        /// </summary>
        int MaxRows { get; set; }

        /// <summary>
        /// Returns the unique ID of the data source.
        /// </summary>
        Guid UniqueID { get; }
    }
}
