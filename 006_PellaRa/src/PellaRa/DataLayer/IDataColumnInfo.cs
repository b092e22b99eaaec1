using System;
using System.Linq;
using PrinoNex;

namespace PellaRa.DataLayer
{
    /// <summary>
    /// Interface definition for a data column info object.
    /// </summary>
    public interface IDataColumnInfo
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
        /// Gets/sets the column name.
        /// </summary>
        string ColumnName { get; set; }

        /// <summary>
        /// Gets/sets the alias of the column name.
        /// </summary>
        string ColumnAlias { get; set; }

        /// <summary>
        /// Returns the column name including alias.
        /// </summary>
        string ColumnNameIncludingAlias { get; }


        /// <summary>
        /// Gets/sets the column's data table info.
        /// </summary>
        IDataTableInfo DataTableInfo { get; set; }

        /// <summary>
        /// Gets/sets the column's data type.
        /// </summary>
        ColumnDataType DataType { get; set; }

        /// <summary>
        /// Gets/sets the column's original data type.
        /// </summary>
        ColumnDataType DataTypeOriginal { get; set; }

        /// <summary>
        /// Gets/sets the original database data type name
        /// </summary>
        string DBTypeName{ get; set; }

        /// <summary>
        /// Formats a single data value in a SQL compatible way.
        /// </summary>
        /// <param name="_obj">The data value.</param>
        /// <returns>Formatted data value</returns>
        string FormatValue(object _obj);


        /// <summary>
        /// Gets/sets the reference to the Design Manager.
        /// </summary>
        IJoinDesignerManager JoinDesignerManager { get; set; }

        /// <summary>
        /// Returns the unique ID of the column.
        /// </summary>
        Guid UniqueID { get; }

        /// <summary>
        /// Gets/sets a value indicating wether the column has a valid JalvoNix data type.
        /// </summary>
        bool ValidJalvoNixDataType { get; set; }

        /// <summary>
        /// Gets/sets a value indicating wether the column is visible in JalvoNix.
        /// </summary>
        bool VisibleInJalvoNix { get; set; }

        /// <summary>
        /// Returns a value indicating wether the columns has a valid data type for database joins.
        /// </summary>
        bool ValidDatabaseJoinDataType { get; }

        /// <summary>
        /// Returns a value indicating wether the columns has a valid data type for JalvoNix compatible joins.
        /// </summary>
        bool ValidJalvoNixJoinDataType { get; }

        /// <summary>
        /// Gets a value indicating wether this info object represents a composite key.
        /// </summary>
        bool IsCompositeKey { get; }

        /// <summary>
        /// Gets or sets a value indicating if the column was new in re-reading the schema
        /// </summary>
        bool SchemaRefreshNewColumn { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if the column was no more in the scheme re-reading
        /// </summary>
        bool SchemaRefreshRemovedColumn { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if the column's data type changed in re-reading the schema
        /// </summary>
        bool SchemaRefreshDataTypeChanged { get; set; }

        /// <summary>
        /// Gets/sets a value indicating whether a binary value is to be treated as a string.
        /// </summary>
        bool BinaryIsString { get;  set; }

        /// <summary>
        /// Clones this object.
        /// </summary>
        /// <returns>The cloned object</returns>
        IDataColumnInfo Clone();
    }
}
