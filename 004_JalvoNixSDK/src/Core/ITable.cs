using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using JalvoNix.Infrastructure.Common;
using JalvoNix.SDK.Core.Formats;
using JalvoNix.SDK.Infrastructure;

namespace JalvoNix.SDK.Core
{
    /// <summary>
    /// Describes a table instance of an infospace
    /// </summary>
    /// <typeparam name="TRecord">Data type of a single record of this table</typeparam>
    [ComVisible(true)]
    public interface ITable<TRecord> where TRecord : new()
    {
        /// <summary>
        /// Key of this table
        /// </summary>
        TableKey TableKey { get; }

        /// <summary>
        /// Name of this table
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Description of this table
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Create a new Infoscape
        /// </summary>
        Task<IInfoscape<TRecord>> CreateInfoscape();

        /// <summary>
        /// Delete an existing Infoscape
        /// </summary>
        /// <param name="infoscapeKey">The key of the Infoscape to remove</param>
        Task RemoveInfoscape(InfoscapeKey infoscapeKey);

        /// <summary>
        /// Get the table importer instance
        /// </summary>
        ITableImporter<TRecord> CreateImporter();

        /// <summary>
        /// Retrieves an interface to delete, insert or update records
        /// </summary>
        ITableRecords<TRecord> GetRecords();

        /// <summary>
        /// Gets an existing attribute of this table
        /// </summary>
        /// <typeparam name="TValue">Type of a single value</typeparam>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="index">Index of the attribute within the selected list</param>
        /// <param name="attributeName">Name of the attribute</param>
        ILeafAttribute<TValue> MapAttribute<TValue>(Expression<Func<TRecord, IList>> attributeSelector, int index, string attributeName);

        /// <summary>
        /// Gets an existing attribute of this table
        /// </summary>
        /// <typeparam name="TValue">Type of a single value</typeparam>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="index">Index of the attribute within the selected list</param>
        /// <param name="attributeKey">Key of the attribute</param>
        ILeafAttribute<TValue> MapAttribute<TValue>(Expression<Func<TRecord, IList>> attributeSelector, int index, AttributeKey attributeKey);

        /// <summary>
        /// Gets an existing attribute of this table
        /// </summary>
        /// <typeparam name="TValue">Type of a single value</typeparam>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="key">Key of the attribute within the selected dictionary</param>
        /// <param name="attributeName">Name of the attribute</param>
        ILeafAttribute<TValue> MapAttribute<TValue>(Expression<Func<TRecord, IDictionary>> attributeSelector, object key, string attributeName);

        /// <summary>
        /// Gets an existing attribute of this table
        /// </summary>
        /// <typeparam name="TValue">Type of a single value</typeparam>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="key">Key of the attribute within the selected dictionary</param>
        /// <param name="attributeKey">Key of the attribute</param>
        ILeafAttribute<TValue> MapAttribute<TValue>(Expression<Func<TRecord, IDictionary>> attributeSelector, object key, AttributeKey attributeKey);

        /// <summary>
        /// Gets an existing attribute of this table
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        ILeafAttribute<string> MapAttribute(Expression<Func<TRecord, string>> attributeSelector);

        /// <summary>
        /// Gets an existing attribute of this table
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        ILeafAttribute<char> MapAttribute(Expression<Func<TRecord, char>> attributeSelector);

        /// <summary>
        /// Gets an existing attribute of this table
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        ILeafAttribute<byte> MapAttribute(Expression<Func<TRecord, byte>> attributeSelector);

        /// <summary>
        /// Gets an existing attribute of this table
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        ILeafAttribute<sbyte> MapAttribute(Expression<Func<TRecord, sbyte>> attributeSelector);

        /// <summary>
        /// Gets an existing attribute of this table
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        ILeafAttribute<short> MapAttribute(Expression<Func<TRecord, short>> attributeSelector);

        /// <summary>
        /// Gets an existing attribute of this table
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        ILeafAttribute<int> MapAttribute(Expression<Func<TRecord, int>> attributeSelector);

        /// <summary>
        /// Gets an existing attribute of this table
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        ILeafAttribute<long> MapAttribute(Expression<Func<TRecord, long>> attributeSelector);

        /// <summary>
        /// Gets an existing attribute of this table
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        ILeafAttribute<ushort> MapAttribute(Expression<Func<TRecord, ushort>> attributeSelector);

        /// <summary>
        /// Gets an existing attribute of this table
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        ILeafAttribute<uint> MapAttribute(Expression<Func<TRecord, uint>> attributeSelector);

        /// <summary>
        /// Gets an existing attribute of this table
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        ILeafAttribute<ulong> MapAttribute(Expression<Func<TRecord, ulong>> attributeSelector);

        /// <summary>
        /// Gets an existing attribute of this table
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        ILeafAttribute<float> MapAttribute(Expression<Func<TRecord, float>> attributeSelector);

        /// <summary>
        /// Gets an existing attribute of this table
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        ILeafAttribute<double> MapAttribute(Expression<Func<TRecord, double>> attributeSelector);

        /// <summary>
        /// Gets an existing attribute of this table
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        ILeafAttribute<decimal> MapAttribute(Expression<Func<TRecord, decimal>> attributeSelector);

        /// <summary>
        /// Gets an existing attribute of this table
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        ILeafAttribute<DateTime> MapAttribute(Expression<Func<TRecord, DateTime>> attributeSelector);

        /// <summary>
        /// Gets an existing attribute of this table
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        ILeafAttribute<TimeSpan> MapAttribute(Expression<Func<TRecord, TimeSpan>> attributeSelector);

        /// <summary>
        /// Gets an existing attribute of this table
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        ILeafAttribute<bool> MapAttribute(Expression<Func<TRecord, bool>> attributeSelector);

        /// <summary>
        /// Gets an existing attribute of this table
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="attributeName">Name of the attribute</param>
        ILeafAttribute<string> MapAttribute(Expression<Func<TRecord, string>> attributeSelector, string attributeName);

        /// <summary>
        /// Gets an existing attribute of this table
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="attributeName">Name of the attribute</param>
        ILeafAttribute<char> MapAttribute(Expression<Func<TRecord, char>> attributeSelector, string attributeName);

        /// <summary>
        /// Gets an existing attribute of this table
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="attributeName">Name of the attribute</param>
        ILeafAttribute<byte> MapAttribute(Expression<Func<TRecord, byte>> attributeSelector, string attributeName);

        /// <summary>
        /// Gets an existing attribute of this table
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="attributeName">Name of the attribute</param>
        ILeafAttribute<sbyte> MapAttribute(Expression<Func<TRecord, sbyte>> attributeSelector, string attributeName);

        /// <summary>
        /// Gets an existing attribute of this table
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="attributeName">Name of the attribute</param>
        ILeafAttribute<short> MapAttribute(Expression<Func<TRecord, short>> attributeSelector, string attributeName);

        /// <summary>
        /// Gets an existing attribute of this table
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="attributeName">Name of the attribute</param>
        ILeafAttribute<int> MapAttribute(Expression<Func<TRecord, int>> attributeSelector, string attributeName);

        /// <summary>
        /// Gets an existing attribute of this table
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="attributeName">Name of the attribute</param>
        ILeafAttribute<long> MapAttribute(Expression<Func<TRecord, long>> attributeSelector, string attributeName);

        /// <summary>
        /// Gets an existing attribute of this table
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="attributeName">Name of the attribute</param>
        ILeafAttribute<ushort> MapAttribute(Expression<Func<TRecord, ushort>> attributeSelector, string attributeName);

        /// <summary>
        /// Gets an existing attribute of this table
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="attributeName">Name of the attribute</param>
        ILeafAttribute<uint> MapAttribute(Expression<Func<TRecord, uint>> attributeSelector, string attributeName);

        /// <summary>
        /// Gets an existing attribute of this table
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="attributeName">Name of the attribute</param>
        ILeafAttribute<ulong> MapAttribute(Expression<Func<TRecord, ulong>> attributeSelector, string attributeName);

        /// <summary>
        /// Gets an existing attribute of this table
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="attributeName">Name of the attribute</param>
        ILeafAttribute<float> MapAttribute(Expression<Func<TRecord, float>> attributeSelector, string attributeName);

        /// <summary>
        /// Gets an existing attribute of this table
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="attributeName">Name of the attribute</param>
        ILeafAttribute<double> MapAttribute(Expression<Func<TRecord, double>> attributeSelector, string attributeName);

        /// <summary>
        /// Gets an existing attribute of this table
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="attributeName">Name of the attribute</param>
        ILeafAttribute<decimal> MapAttribute(Expression<Func<TRecord, decimal>> attributeSelector, string attributeName);

        /// <summary>
        /// Gets an existing attribute of this table
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="attributeName">Name of the attribute</param>
        ILeafAttribute<DateTime> MapAttribute(Expression<Func<TRecord, DateTime>> attributeSelector, string attributeName);

        /// <summary>
        /// Gets an existing attribute of this table
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="attributeName">Name of the attribute</param>
        ILeafAttribute<TimeSpan> MapAttribute(Expression<Func<TRecord, TimeSpan>> attributeSelector, string attributeName);

        /// <summary>
        /// Gets an existing attribute of this table
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="attributeName">Name of the attribute</param>
        ILeafAttribute<bool> MapAttribute(Expression<Func<TRecord, bool>> attributeSelector, string attributeName);

        /// <summary>
        /// Gets an existing attribute of this table
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="attributeKey">Key of the attribute</param>
        ILeafAttribute<string> MapAttribute(Expression<Func<TRecord, string>> attributeSelector, AttributeKey attributeKey);

        /// <summary>
        /// Gets an existing attribute of this table
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="attributeKey">Key of the attribute</param>
        ILeafAttribute<char> MapAttribute(Expression<Func<TRecord, char>> attributeSelector, AttributeKey attributeKey);

        /// <summary>
        /// Gets an existing attribute of this table
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="attributeKey">Key of the attribute</param>
        ILeafAttribute<byte> MapAttribute(Expression<Func<TRecord, byte>> attributeSelector, AttributeKey attributeKey);

        /// <summary>
        /// Gets an existing attribute of this table
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="attributeKey">Key of the attribute</param>
        ILeafAttribute<sbyte> MapAttribute(Expression<Func<TRecord, sbyte>> attributeSelector, AttributeKey attributeKey);

        /// <summary>
        /// Gets an existing attribute of this table
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="attributeKey">Key of the attribute</param>
        ILeafAttribute<short> MapAttribute(Expression<Func<TRecord, short>> attributeSelector, AttributeKey attributeKey);

        /// <summary>
        /// Gets an existing attribute of this table
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="attributeKey">Key of the attribute</param>
        ILeafAttribute<int> MapAttribute(Expression<Func<TRecord, int>> attributeSelector, AttributeKey attributeKey);

        /// <summary>
        /// Gets an existing attribute of this table
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="attributeKey">Key of the attribute</param>
        ILeafAttribute<long> MapAttribute(Expression<Func<TRecord, long>> attributeSelector, AttributeKey attributeKey);

        /// <summary>
        /// Gets an existing attribute of this table
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="attributeKey">Key of the attribute</param>
        ILeafAttribute<ushort> MapAttribute(Expression<Func<TRecord, ushort>> attributeSelector, AttributeKey attributeKey);

        /// <summary>
        /// Gets an existing attribute of this table
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="attributeKey">Key of the attribute</param>
        ILeafAttribute<uint> MapAttribute(Expression<Func<TRecord, uint>> attributeSelector, AttributeKey attributeKey);

        /// <summary>
        /// Gets an existing attribute of this table
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="attributeKey">Key of the attribute</param>
        ILeafAttribute<ulong> MapAttribute(Expression<Func<TRecord, ulong>> attributeSelector, AttributeKey attributeKey);

        /// <summary>
        /// Gets an existing attribute of this table
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="attributeKey">Key of the attribute</param>
        ILeafAttribute<float> MapAttribute(Expression<Func<TRecord, float>> attributeSelector, AttributeKey attributeKey);

        /// <summary>
        /// Gets an existing attribute of this table
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="attributeKey">Key of the attribute</param>
        ILeafAttribute<double> MapAttribute(Expression<Func<TRecord, double>> attributeSelector, AttributeKey attributeKey);

        /// <summary>
        /// Gets an existing attribute of this table
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="attributeKey">Key of the attribute</param>
        ILeafAttribute<decimal> MapAttribute(Expression<Func<TRecord, decimal>> attributeSelector, AttributeKey attributeKey);

        /// <summary>
        /// Gets an existing attribute of this table
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="attributeKey">Key of the attribute</param>
        ILeafAttribute<DateTime> MapAttribute(Expression<Func<TRecord, DateTime>> attributeSelector, AttributeKey attributeKey);

        /// <summary>
        /// Gets an existing attribute of this table
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="attributeKey">Key of the attribute</param>
        ILeafAttribute<TimeSpan> MapAttribute(Expression<Func<TRecord, TimeSpan>> attributeSelector, AttributeKey attributeKey);

        /// <summary>
        /// Gets an existing attribute of this table
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="attributeKey">Key of the attribute</param>
        ILeafAttribute<bool> MapAttribute(Expression<Func<TRecord, bool>> attributeSelector, AttributeKey attributeKey);

        /// <summary>
        /// Gets an existing attribute group of this table
        /// </summary>
        /// <param name="attributeKey">Key of the attribute group</param>
        IAttributeGroup MapAttributeGroup(AttributeKey attributeKey);

        /// <summary>
        /// Gets an existing attribute group of this table
        /// </summary>
        /// <param name="name">Name of the attribute group</param>
        IAttributeGroup MapAttributeGroup(string name);

        /// <summary>
        /// Attributes of this table
        /// </summary>
        IEnumerable<AttributeInfo> Attributes { get; }
    }
}
