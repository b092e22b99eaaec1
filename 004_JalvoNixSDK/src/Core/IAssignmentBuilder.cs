using System;
using System.Linq.Expressions;
using System.Runtime.InteropServices;

namespace JalvoNix.SDK.Core
{
    /// <summary>
    /// Collects typed values for attributes of one table, for updating its records.
    /// </summary>
    /// <typeparam name="TRecord">Data type of a single record of the table</typeparam>
    [ComVisible(true)]
    public interface IAssignmentBuilder<TRecord>
    {
        /// <summary>
        /// Assigns a value to the attribute mapped to the selected member of the record type
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="value">The value; its type has to be the attribute's type</param>
        void Add<TValue>(Expression<Func<TRecord, TValue>> attributeSelector, TValue value);

        /// <summary>
        /// Assigns a value to an attribute
        /// </summary>
        /// <param name="attribute">The attribute</param>
        /// <param name="value">The value</param>
        void Add<TValue>(ILeafAttribute<TValue> attribute, TValue value);

        /// <summary>
        /// The assignments collected so far
        /// </summary>
        IAssignments GetAssignments();
    }
}
