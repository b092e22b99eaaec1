using System;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using JalvoNix.Infrastructure.Common;
using JalvoNix.SDK.Core.Conditions;
using JalvoNix.SDK.Core.Notifications;

namespace JalvoNix.SDK.Core
{
    /// <summary>
    /// An infoscape: an interactive view on a table, in which records are selected, zoomed,
    /// searched, counted and exported.
    /// </summary>
    /// <typeparam name="TRecord">Data type of a single record of the table</typeparam>
    [ComVisible(true)]
    public interface IInfoscape<TRecord> where TRecord : new()
    {
        /// <summary>
        /// Key of the infoscape
        /// </summary>
        InfoscapeKey InfoscapeKey { get; }

        /// <summary>
        /// The table the infoscape shows
        /// </summary>
        ITable<TRecord> Table { get; }

        /// <summary>
        /// Creates an exporter of typed records
        /// </summary>
        ITableExporter<TRecord> CreateExporter();

        /// <summary>
        /// Creates an exporter of object records
        /// </summary>
        ITableExporter CreateObjectRecordExporter();

        /// <summary>
        /// Creates an exporter of table object records
        /// </summary>
        ITableExporter CreateTableExporter();

        /// <summary>
        /// Gets the notifications of this infoscape
        /// </summary>
        IInfoscapeNotifications GetNotifications();

        /// <summary>
        /// Gets the total count of records
        /// </summary>
        Task<long> GetRecordCount();

        /// <summary>
        /// Gets the count of qualified records
        /// </summary>
        Task<long> GetQualifiedRecordCount();

        /// <summary>
        /// Gets the count of selected records
        /// </summary>
        Task<long> GetSelectedRecordCount();

        /// <summary>
        /// Searches the infoscape for occurrences of a text
        /// </summary>
        /// <param name="searchText">The text to search for</param>
        /// <param name="searchOptions">How the search is conducted</param>
        /// <param name="ignoreCase">Whether the search is case-insensitive</param>
        Task<SearchResult> Search(string searchText, SearchOptions searchOptions, bool ignoreCase);

        /// <summary>
        /// Searches the infoscape for matches of a regular expression
        /// </summary>
        /// <param name="regex">The regular expression</param>
        /// <param name="searchOptions">How the search is conducted</param>
        /// <param name="ignoreCase">Whether the search is case-insensitive</param>
        Task<SearchResult> SearchWithRegEx(string regex, SearchOptions searchOptions, bool ignoreCase);

        /// <summary>
        /// Sets all records as unselected
        /// </summary>
        Task ClearSelection();

        /// <summary>
        /// Zooms out of the categoric zoom of the given attributes; none given means a full reset
        /// </summary>
        /// <param name="attributes">Attributes to zoom out of</param>
        Task ZoomOut(params ILeafAttribute[] attributes);

        /// <summary>
        /// Resets the categoric zoom
        /// </summary>
        Task Reset();

        /// <summary>
        /// Selects the records whose value of the attribute meets the condition
        /// </summary>
        /// <param name="attribute">The attribute</param>
        /// <param name="valueCondition">Builds the condition from a builder for the attribute</param>
        Task Select(ILeafAttribute<String> attribute, Func<StringValueConditionBuilder, ValueConditionNode> valueCondition);

        /// <summary>
        /// Selects the records whose value of the attribute meets the condition
        /// </summary>
        /// <param name="attribute">The attribute</param>
        /// <param name="valueCondition">Builds the condition from a builder for the attribute</param>
        Task Select(ILeafAttribute<Char> attribute, Func<StringValueConditionBuilder, ValueConditionNode> valueCondition);

        /// <summary>
        /// Selects the records whose value of the attribute meets the condition
        /// </summary>
        /// <param name="attribute">The attribute</param>
        /// <param name="valueCondition">Builds the condition from a builder for the attribute</param>
        Task Select(ILeafAttribute<Byte> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition);

        /// <summary>
        /// Selects the records whose value of the attribute meets the condition
        /// </summary>
        /// <param name="attribute">The attribute</param>
        /// <param name="valueCondition">Builds the condition from a builder for the attribute</param>
        Task Select(ILeafAttribute<SByte> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition);

        /// <summary>
        /// Selects the records whose value of the attribute meets the condition
        /// </summary>
        /// <param name="attribute">The attribute</param>
        /// <param name="valueCondition">Builds the condition from a builder for the attribute</param>
        Task Select(ILeafAttribute<Int16> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition);

        /// <summary>
        /// Selects the records whose value of the attribute meets the condition
        /// </summary>
        /// <param name="attribute">The attribute</param>
        /// <param name="valueCondition">Builds the condition from a builder for the attribute</param>
        Task Select(ILeafAttribute<Int32> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition);

        /// <summary>
        /// Selects the records whose value of the attribute meets the condition
        /// </summary>
        /// <param name="attribute">The attribute</param>
        /// <param name="valueCondition">Builds the condition from a builder for the attribute</param>
        Task Select(ILeafAttribute<Int64> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition);

        /// <summary>
        /// Selects the records whose value of the attribute meets the condition
        /// </summary>
        /// <param name="attribute">The attribute</param>
        /// <param name="valueCondition">Builds the condition from a builder for the attribute</param>
        Task Select(ILeafAttribute<UInt16> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition);

        /// <summary>
        /// Selects the records whose value of the attribute meets the condition
        /// </summary>
        /// <param name="attribute">The attribute</param>
        /// <param name="valueCondition">Builds the condition from a builder for the attribute</param>
        Task Select(ILeafAttribute<UInt32> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition);

        /// <summary>
        /// Selects the records whose value of the attribute meets the condition
        /// </summary>
        /// <param name="attribute">The attribute</param>
        /// <param name="valueCondition">Builds the condition from a builder for the attribute</param>
        Task Select(ILeafAttribute<UInt64> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition);

        /// <summary>
        /// Selects the records whose value of the attribute meets the condition
        /// </summary>
        /// <param name="attribute">The attribute</param>
        /// <param name="valueCondition">Builds the condition from a builder for the attribute</param>
        Task Select(ILeafAttribute<Single> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition);

        /// <summary>
        /// Selects the records whose value of the attribute meets the condition
        /// </summary>
        /// <param name="attribute">The attribute</param>
        /// <param name="valueCondition">Builds the condition from a builder for the attribute</param>
        Task Select(ILeafAttribute<Double> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition);

        /// <summary>
        /// Selects the records whose value of the attribute meets the condition
        /// </summary>
        /// <param name="attribute">The attribute</param>
        /// <param name="valueCondition">Builds the condition from a builder for the attribute</param>
        Task Select(ILeafAttribute<Decimal> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition);

        /// <summary>
        /// Selects the records whose value of the attribute meets the condition
        /// </summary>
        /// <param name="attribute">The attribute</param>
        /// <param name="valueCondition">Builds the condition from a builder for the attribute</param>
        Task Select(ILeafAttribute<DateTime> attribute, Func<DateTimeValueConditionBuilder, ValueConditionNode> valueCondition);

        /// <summary>
        /// Selects the records whose value of the attribute meets the condition
        /// </summary>
        /// <param name="attribute">The attribute</param>
        /// <param name="valueCondition">Builds the condition from a builder for the attribute</param>
        Task Select(ILeafAttribute<TimeSpan> attribute, Func<TimeSpanValueConditionBuilder, ValueConditionNode> valueCondition);

        /// <summary>
        /// Selects the records whose value of the attribute meets the condition
        /// </summary>
        /// <param name="attribute">The attribute</param>
        /// <param name="valueCondition">Builds the condition from a builder for the attribute</param>
        Task Select(ILeafAttribute<Boolean> attribute, Func<BooleanValueConditionBuilder, ValueConditionNode> valueCondition);

        /// <summary>
        /// Zooms in on the records whose value of the attribute meets the condition
        /// </summary>
        /// <param name="attribute">The attribute</param>
        /// <param name="valueCondition">Builds the condition from a builder for the attribute</param>
        Task ZoomIn(ILeafAttribute<String> attribute, Func<StringValueConditionBuilder, ValueConditionNode> valueCondition);

        /// <summary>
        /// Zooms in on the records whose value of the attribute meets the condition
        /// </summary>
        /// <param name="attribute">The attribute</param>
        /// <param name="valueCondition">Builds the condition from a builder for the attribute</param>
        Task ZoomIn(ILeafAttribute<Char> attribute, Func<StringValueConditionBuilder, ValueConditionNode> valueCondition);

        /// <summary>
        /// Zooms in on the records whose value of the attribute meets the condition
        /// </summary>
        /// <param name="attribute">The attribute</param>
        /// <param name="valueCondition">Builds the condition from a builder for the attribute</param>
        Task ZoomIn(ILeafAttribute<Byte> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition);

        /// <summary>
        /// Zooms in on the records whose value of the attribute meets the condition
        /// </summary>
        /// <param name="attribute">The attribute</param>
        /// <param name="valueCondition">Builds the condition from a builder for the attribute</param>
        Task ZoomIn(ILeafAttribute<SByte> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition);

        /// <summary>
        /// Zooms in on the records whose value of the attribute meets the condition
        /// </summary>
        /// <param name="attribute">The attribute</param>
        /// <param name="valueCondition">Builds the condition from a builder for the attribute</param>
        Task ZoomIn(ILeafAttribute<Int16> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition);

        /// <summary>
        /// Zooms in on the records whose value of the attribute meets the condition
        /// </summary>
        /// <param name="attribute">The attribute</param>
        /// <param name="valueCondition">Builds the condition from a builder for the attribute</param>
        Task ZoomIn(ILeafAttribute<Int32> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition);

        /// <summary>
        /// Zooms in on the records whose value of the attribute meets the condition
        /// </summary>
        /// <param name="attribute">The attribute</param>
        /// <param name="valueCondition">Builds the condition from a builder for the attribute</param>
        Task ZoomIn(ILeafAttribute<Int64> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition);

        /// <summary>
        /// Zooms in on the records whose value of the attribute meets the condition
        /// </summary>
        /// <param name="attribute">The attribute</param>
        /// <param name="valueCondition">Builds the condition from a builder for the attribute</param>
        Task ZoomIn(ILeafAttribute<UInt16> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition);

        /// <summary>
        /// Zooms in on the records whose value of the attribute meets the condition
        /// </summary>
        /// <param name="attribute">The attribute</param>
        /// <param name="valueCondition">Builds the condition from a builder for the attribute</param>
        Task ZoomIn(ILeafAttribute<UInt32> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition);

        /// <summary>
        /// Zooms in on the records whose value of the attribute meets the condition
        /// </summary>
        /// <param name="attribute">The attribute</param>
        /// <param name="valueCondition">Builds the condition from a builder for the attribute</param>
        Task ZoomIn(ILeafAttribute<UInt64> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition);

        /// <summary>
        /// Zooms in on the records whose value of the attribute meets the condition
        /// </summary>
        /// <param name="attribute">The attribute</param>
        /// <param name="valueCondition">Builds the condition from a builder for the attribute</param>
        Task ZoomIn(ILeafAttribute<Single> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition);

        /// <summary>
        /// Zooms in on the records whose value of the attribute meets the condition
        /// </summary>
        /// <param name="attribute">The attribute</param>
        /// <param name="valueCondition">Builds the condition from a builder for the attribute</param>
        Task ZoomIn(ILeafAttribute<Double> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition);

        /// <summary>
        /// Zooms in on the records whose value of the attribute meets the condition
        /// </summary>
        /// <param name="attribute">The attribute</param>
        /// <param name="valueCondition">Builds the condition from a builder for the attribute</param>
        Task ZoomIn(ILeafAttribute<Decimal> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition);

        /// <summary>
        /// Zooms in on the records whose value of the attribute meets the condition
        /// </summary>
        /// <param name="attribute">The attribute</param>
        /// <param name="valueCondition">Builds the condition from a builder for the attribute</param>
        Task ZoomIn(ILeafAttribute<DateTime> attribute, Func<DateTimeValueConditionBuilder, ValueConditionNode> valueCondition);

        /// <summary>
        /// Zooms in on the records whose value of the attribute meets the condition
        /// </summary>
        /// <param name="attribute">The attribute</param>
        /// <param name="valueCondition">Builds the condition from a builder for the attribute</param>
        Task ZoomIn(ILeafAttribute<TimeSpan> attribute, Func<TimeSpanValueConditionBuilder, ValueConditionNode> valueCondition);

        /// <summary>
        /// Zooms in on the records whose value of the attribute meets the condition
        /// </summary>
        /// <param name="attribute">The attribute</param>
        /// <param name="valueCondition">Builds the condition from a builder for the attribute</param>
        Task ZoomIn(ILeafAttribute<Boolean> attribute, Func<BooleanValueConditionBuilder, ValueConditionNode> valueCondition);

        /// <summary>
        /// Zooms out of the records whose value of the attribute meets the condition
        /// </summary>
        /// <param name="attribute">The attribute</param>
        /// <param name="valueCondition">Builds the condition from a builder for the attribute</param>
        Task ZoomExclude(ILeafAttribute<String> attribute, Func<StringValueConditionBuilder, ValueConditionNode> valueCondition);

        /// <summary>
        /// Zooms out of the records whose value of the attribute meets the condition
        /// </summary>
        /// <param name="attribute">The attribute</param>
        /// <param name="valueCondition">Builds the condition from a builder for the attribute</param>
        Task ZoomExclude(ILeafAttribute<Char> attribute, Func<StringValueConditionBuilder, ValueConditionNode> valueCondition);

        /// <summary>
        /// Zooms out of the records whose value of the attribute meets the condition
        /// </summary>
        /// <param name="attribute">The attribute</param>
        /// <param name="valueCondition">Builds the condition from a builder for the attribute</param>
        Task ZoomExclude(ILeafAttribute<Byte> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition);

        /// <summary>
        /// Zooms out of the records whose value of the attribute meets the condition
        /// </summary>
        /// <param name="attribute">The attribute</param>
        /// <param name="valueCondition">Builds the condition from a builder for the attribute</param>
        Task ZoomExclude(ILeafAttribute<SByte> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition);

        /// <summary>
        /// Zooms out of the records whose value of the attribute meets the condition
        /// </summary>
        /// <param name="attribute">The attribute</param>
        /// <param name="valueCondition">Builds the condition from a builder for the attribute</param>
        Task ZoomExclude(ILeafAttribute<Int16> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition);

        /// <summary>
        /// Zooms out of the records whose value of the attribute meets the condition
        /// </summary>
        /// <param name="attribute">The attribute</param>
        /// <param name="valueCondition">Builds the condition from a builder for the attribute</param>
        Task ZoomExclude(ILeafAttribute<Int32> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition);

        /// <summary>
        /// Zooms out of the records whose value of the attribute meets the condition
        /// </summary>
        /// <param name="attribute">The attribute</param>
        /// <param name="valueCondition">Builds the condition from a builder for the attribute</param>
        Task ZoomExclude(ILeafAttribute<Int64> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition);

        /// <summary>
        /// Zooms out of the records whose value of the attribute meets the condition
        /// </summary>
        /// <param name="attribute">The attribute</param>
        /// <param name="valueCondition">Builds the condition from a builder for the attribute</param>
        Task ZoomExclude(ILeafAttribute<UInt16> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition);

        /// <summary>
        /// Zooms out of the records whose value of the attribute meets the condition
        /// </summary>
        /// <param name="attribute">The attribute</param>
        /// <param name="valueCondition">Builds the condition from a builder for the attribute</param>
        Task ZoomExclude(ILeafAttribute<UInt32> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition);

        /// <summary>
        /// Zooms out of the records whose value of the attribute meets the condition
        /// </summary>
        /// <param name="attribute">The attribute</param>
        /// <param name="valueCondition">Builds the condition from a builder for the attribute</param>
        Task ZoomExclude(ILeafAttribute<UInt64> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition);

        /// <summary>
        /// Zooms out of the records whose value of the attribute meets the condition
        /// </summary>
        /// <param name="attribute">The attribute</param>
        /// <param name="valueCondition">Builds the condition from a builder for the attribute</param>
        Task ZoomExclude(ILeafAttribute<Single> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition);

        /// <summary>
        /// Zooms out of the records whose value of the attribute meets the condition
        /// </summary>
        /// <param name="attribute">The attribute</param>
        /// <param name="valueCondition">Builds the condition from a builder for the attribute</param>
        Task ZoomExclude(ILeafAttribute<Double> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition);

        /// <summary>
        /// Zooms out of the records whose value of the attribute meets the condition
        /// </summary>
        /// <param name="attribute">The attribute</param>
        /// <param name="valueCondition">Builds the condition from a builder for the attribute</param>
        Task ZoomExclude(ILeafAttribute<Decimal> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition);

        /// <summary>
        /// Zooms out of the records whose value of the attribute meets the condition
        /// </summary>
        /// <param name="attribute">The attribute</param>
        /// <param name="valueCondition">Builds the condition from a builder for the attribute</param>
        Task ZoomExclude(ILeafAttribute<DateTime> attribute, Func<DateTimeValueConditionBuilder, ValueConditionNode> valueCondition);

        /// <summary>
        /// Zooms out of the records whose value of the attribute meets the condition
        /// </summary>
        /// <param name="attribute">The attribute</param>
        /// <param name="valueCondition">Builds the condition from a builder for the attribute</param>
        Task ZoomExclude(ILeafAttribute<TimeSpan> attribute, Func<TimeSpanValueConditionBuilder, ValueConditionNode> valueCondition);

        /// <summary>
        /// Zooms out of the records whose value of the attribute meets the condition
        /// </summary>
        /// <param name="attribute">The attribute</param>
        /// <param name="valueCondition">Builds the condition from a builder for the attribute</param>
        Task ZoomExclude(ILeafAttribute<Boolean> attribute, Func<BooleanValueConditionBuilder, ValueConditionNode> valueCondition);
    }
}
