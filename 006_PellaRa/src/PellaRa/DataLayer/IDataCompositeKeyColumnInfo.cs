using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using PrinoNex;

namespace PellaRa.DataLayer
{
    /// <summary>
    /// Interface definition for the composite key column info object.
    /// </summary>
    public interface IDataCompositeKeyColumnInfo : IDataColumnInfo
    {
        /// <summary>
        /// Gets/sets a list of the base column names.
        /// </summary>
        StringCollection BaseColumnNameList { get; set; }

        /// <summary>
        /// Gets/sets a list of the base unique IDs.
        /// </summary>
        List<Guid> BaseColumnList { get; set; }
    }
}
