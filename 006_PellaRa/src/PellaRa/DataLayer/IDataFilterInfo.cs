using System;
using System.Linq;
using PrinoNex;

namespace PellaRa.DataLayer
{
    /// <summary>
    /// Specifies how two filter operations are combined.
    /// </summary>
    public enum FilterMode
    {
        /// <summary>
        /// None is 0, which is the default of an unset field; in that case only the first filter
        /// condition applies.
        /// </summary>
        None = 0,
        And,
        Or
    }


    /// <summary>
    /// Specifies a filter operation.
    /// </summary>
    public enum FilterOperation
    {
        /// <summary>
        /// Equal is 0, the default of an unset operator. IsNull and IsNotNull are the only
        /// operators that need no comparison value.
        /// </summary>
        Equal = 0,
        NotEqual,
        Greater,
        GreaterEqual,
        Less,
        LessEqual,
        IsNull,
        IsNotNull
    }


    /// <summary>
    /// Interface of a filter info object.
    /// </summary>
    public interface IDataFilterInfo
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
        /// Gets/sets the column to be filtered.
        /// </summary>
        IDataColumnInfo ColumnFilter { get; set; }

        /// <summary>
        /// Gets/sets the table info object for the filter.
        /// </summary>
        IDataTableInfo DataTableInfo { get; set; }

        /// <summary>
        /// Gets/sets the filter mode.
        /// </summary>
        FilterMode FilterMode { get; set; }

        /// <summary>
        /// Gets/sets the first filter operator.
        /// </summary>
        FilterOperation FilterOperation1 { get; set; }

        /// <summary>
        /// Gets/sets the second filter operator.
        /// </summary>
        FilterOperation FilterOperation2 { get; set; }

        /// <summary>
        /// Gets/sets the firstt filter value.
        /// </summary>
        Object FilterValue1 { get; set; }

        /// <summary>
        /// Gets/sets the second filter value.
        /// </summary>
        Object FilterValue2 { get; set; }

        /// <summary>
        /// Gets/sets the date format when dealing with dstes.
        /// </summary>
        string DateFormat { get; set; }

        /// <summary>
        /// Gets/sets a value indicating if using time format when dealing with dates.
        /// </summary>
        bool UsingTimeFormat { get; set; }

        /// <summary>
        /// Gets/sets the time format when dealing with dates.
        /// </summary>
        string TimeFormat { get; set; }


        /// <summary>
        /// Returns a date string.
        /// </summary>
        string GetFormattedDateText(DateTime _dtm);


        /// <summary>
        /// Gets/sets a value indicating wether this info object represents a dynamic statement filter.
        /// </summary>
        bool IsDynamicFilter { get; set; }


        /// <summary>
        /// Gets/sets the reference to the Join Designer Manager.
        /// </summary>
        IJoinDesignerManager JoinDesignerManager { get; set; }


        /// <summary>
        /// Clones this object.
        /// </summary>
        /// <returns>The cloned object</returns>
        IDataFilterInfo Clone();
    }
}
