/*
 * Acts as the client-side handle for one infoscape of a typed table. It holds the infoscape's key
 * and forwards every count, search, selection, zoom and export request to the SDK services handed
 * in at construction, adding the key to each call. Only the notifications object is kept locally,
 * and the services' Tasks are returned without being awaited. Condition-based operations take one
 * path: a public overload fixed to a leaf attribute's value type forwards to an internal generic
 * worker. That worker creates the matching condition builder for the attribute's key, runs the
 * caller's lambda on it, turns the resulting node into a ConditionDto and sends it to the
 * selection or zoom service.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.Expressions;
using JalvoNix.Infrastructure.Services;
using JalvoNix.SDK.Core.Conditions;
using JalvoNix.SDK.Core.Internal;
using JalvoNix.SDK.Core.Notifications;

namespace JalvoNix.SDK.Core
{
    /// <summary>
    /// Client side representation of an infoscape.
    /// </summary>
    /// <typeparam name="TRecord">Class definition of the associated typed <see cref="ITable{TRecord}"/>.</typeparam>
    internal class Infoscape<TRecord> : IInfoscape<TRecord> where TRecord : new()
    {
        /// <summary>
        /// Supplies the Table property and the column mappings handed to typed exporters, so Table
        /// and CreateExporter work on this same object.
        /// </summary>
        private readonly ISDKTable<TRecord> _parentTable;
        /// <summary>
        /// Used for the three record counts and passed into every non-generic exporter built here.
        /// </summary>
        private readonly ISDKService _sdkService;
        /// <summary>
        /// Receives ClearSelection and every condition-based Select request, each tagged with the
        /// infoscape key.
        /// </summary>
        private readonly ISDKSelectionService _sdkSelectionService;
        /// <summary>
        /// Receives ZoomIn, ZoomExclude, ZoomOut and Reset requests, each tagged with the infoscape
        /// key.
        /// </summary>
        private readonly ISDKZoomService _sdkZoomService;
        /// <summary>
        /// Shared by every exporter this instance creates, so all exporters from one infoscape talk
        /// to the same export service object.
        /// </summary>
        private readonly ISDKExportService _sdkExportService;
        /// <summary>
        /// Read only when GetNotifications builds the notifications object for the first time.
        /// </summary>
        private readonly ISDKNotificationService _sdkNotificationService;
        /// <summary>
        /// Target of both plain-text and regular-expression searches.
        /// </summary>
        private readonly ISDKSearchService _sdkSearchService;
        /// <summary>
        /// Null until the first GetNotifications call, then holds the single notifications object
        /// handed out from then on.
        /// </summary>
        private InfoscapeNotifications _notifications;

        /// <summary>
        /// Constructor of an infoscape.
        /// </summary>
        /// <param name="infoscapeKey">Key of the infoscape.</param>
        /// <param name="parentTable">Parent table of the infoscape.</param>
        /// <param name="sdkService"><see cref="ISDKService"/> instance of the parent SDK.</param>
        /// <param name="selectionService"><see cref="ISDKSelectionService"/> instance of the parent SDK.</param>
        /// <param name="zoomService"><see cref="ISDKZoomService"/> instance of the parent SDK.</param>
        /// <param name="sdkExportService"><see cref="ISDKExportService"/> instance of the parent SDK.</param>
        /// <param name="sdkNotificationService"><see cref="ISDKNotificationService"/> instance of the parent SDK.</param>
        /// <param name="sdkSearchService"><see cref="ISDKSearchService"/> instance of the parent SDK.</param>
        public Infoscape(InfoscapeKey infoscapeKey, ISDKTable<TRecord> parentTable, ISDKService sdkService, ISDKSelectionService selectionService, ISDKZoomService zoomService, ISDKExportService sdkExportService, ISDKNotificationService sdkNotificationService, ISDKSearchService sdkSearchService)
        {
            // Every dependency is stored as given with no null checks, so a missing service fails
            // only when a method that uses it runs, not at construction.
            InfoscapeKey = infoscapeKey;
            _parentTable = parentTable;
            _sdkService = sdkService;
            _sdkSelectionService = selectionService;
            _sdkZoomService = zoomService;
            _sdkExportService = sdkExportService;
            _sdkNotificationService = sdkNotificationService;
            _sdkSearchService = sdkSearchService;
        }

        /// <summary>
        /// Key of the associated infoscape.
        /// </summary>
        public InfoscapeKey InfoscapeKey { get; internal set; }

        /// <summary>
        /// Table's object representation that is using this infoscape.
        /// </summary>
        public ITable<TRecord> Table
        {
            // Returns the stored parent table itself, so callers act on the same object this
            // infoscape reads Mappings from.
            get { return _parentTable; }
        }

        /// <summary>
        /// Creates an exporter instance.
        /// </summary>
        /// <returns><see cref="ITableExporter{TRecord}"/> instance.</returns>
        public ITableExporter<TRecord> CreateExporter()
        {
            // A new exporter is built on each call with the key current at this moment and the
            // parent table's Mappings as read now, so callers that want one exporter must keep the
            // returned instance.
            var tableExporter = new TableExporter<TRecord>(InfoscapeKey, _sdkExportService, _parentTable.Mappings);
            return tableExporter;
        }

        /// <summary>
        /// Creates a exporter instance for exporting non-generic object records.
        /// </summary>
        /// <returns><see cref="ITableExporter"/> instance.</returns>
        public ITableExporter CreateObjectRecordExporter()
        {
            // Unlike CreateExporter, no mappings are passed; the non-generic exporter receives the
            // SDK service instead, together with the key and the export service.
            var tableExporter = new TableExporter(InfoscapeKey, _sdkExportService, _sdkService);
            return tableExporter;
        }

        /// <summary>
        /// Creates a exporter instance for exporting table object records.
        /// </summary>
        /// <returns><see cref="ITableExporter"/> instance.</returns>
        public ITableExporter CreateTableExporter()
        {
            // Uses the same constructor and the same arguments as CreateObjectRecordExporter, so
            // the two methods return equivalent but separate TableExporter instances.
            var tableExporter = new TableExporter(InfoscapeKey, _sdkExportService, _sdkService);
            return tableExporter;
        }

        ///<summary>
        /// Gets an instance of the InfoscapeNotifications class for the current infoscape.
        ///</summary>
        ///<returns>An instance of the InfoscapeNotifications class.</returns>
        public IInfoscapeNotifications GetNotifications()
        {
            // Lazy creation: the first call builds the object with the key at that time, and every
            // later call returns that same instance even if InfoscapeKey has been reassigned
            // since.
            if (_notifications == null)
            {
                _notifications = new InfoscapeNotifications(InfoscapeKey, _sdkNotificationService);
            }
            return _notifications;
        }

        /// <summary>
        /// Gets the total count of records in the table.
        /// </summary>
        /// <returns>A Task that represents the work queued to execute in the ThreadPool and results in total count of records.</returns>
        public Task<long> GetRecordCount()
        {
            // The service's Task is returned directly rather than awaited. An exception the
            // service throws before producing a Task reaches the caller at call time, while later
            // failures surface only when the Task is awaited.
            var result = _sdkService.GetRecordCount(InfoscapeKey);

            return result;
        }

        /// <summary>
        /// Gets the total count of qualified records.
        /// </summary>
        /// <returns>A Task that represents the work queued to execute in the ThreadPool and results in total count of qualified records.</returns>
        public Task<long> GetQualifiedRecordCount()
        {
            // Uses the same direct forwarding as GetRecordCount; the qualified count is computed
            // entirely by the service for this key.
            var result = _sdkService.GetQualifiedRecordCount(InfoscapeKey);

            return result;
        }

        /// <summary>
        /// Gets the total count of selected records.
        /// </summary>
        /// <returns>A Task that represents the work queued to execute in the ThreadPool and results in total count of selected records.</returns>
        public Task<long> GetSelectedRecordCount()
        {
            // No local state is read, so two calls can return different numbers if the selection
            // changes between them.
            var result = _sdkService.GetSelectedRecordCount(InfoscapeKey);

            return result;
        }

        /// <summary>
        /// Searches the infospace for occurrences of the specified substring.
        /// </summary>
        /// <param name="searchText">The string to search for.</param>
        /// <param name="searchOptions">A set of option flags that dictate how the search is conducted.</param>
        /// <param name="ignoreCase">A bool value if search should be case-insensitive.</param>
        /// <returns>An awaitable Task&lt;SearchResult&gt; instance.</returns>
        public Task<SearchResult> Search(string searchText, SearchOptions searchOptions, bool ignoreCase)
        {
            // Arguments pass through unchanged: there is no check for null or empty search text
            // here, so how those cases behave is up to the search service.
            return _sdkSearchService.Search(
                InfoscapeKey,
                searchText,
                searchOptions,
                ignoreCase);
        }

        /// <summary>
        /// Searches the infospace for regular expressions.
        /// </summary>
        /// <param name="regex">The string to search for.</param>
        /// <param name="searchOptions">A set of option flags that dictate how the search is conducted.</param>
        /// <param name="ignoreCase">A bool value if search should be case-insensitive.</param>
        /// <returns>An awaitable Task&lt;SearchResult&gt; instance.</returns>
        public Task<SearchResult> SearchWithRegEx(string regex, SearchOptions searchOptions, bool ignoreCase)
        {
            // The pattern string is passed as is and is neither compiled nor validated here, so
            // only the search service can report a malformed expression.
            return _sdkSearchService.SearchWithRegEx(
                InfoscapeKey,
                regex,
                searchOptions,
                ignoreCase);
        }

        /// <summary>
        /// Sets all records as unselected.
        /// </summary>
        /// <returns>An awaitable Task instance.</returns>
        /// <remarks>This event causes notifications for selection changes.</remarks>
        public Task ClearSelection()
        {
            // Only the key is sent, so this request carries no attribute scope at all.
            return _sdkSelectionService.ClearSelection(InfoscapeKey);
        }

        /// <summary>
        /// Zoom out of the current categoric zoom levels.
        /// </summary>
        /// <param name="attributes">Categoric attributes that should be zoomed out. Leave empty for a full reset.</param>
        /// <returns>An awaitable Task instance.</returns>
        public Task ZoomOut(params ILeafAttribute[] attributes)
        {
            // ToList snapshots the keys before the call. Calling ZoomOut() with no arguments
            // yields an empty list, the full-reset case. An explicit null array makes Select throw
            // ArgumentNullException, and a null element throws when its AttributeKey is read. Two
            // attributes give a list of their two keys in argument order.
            var attributeKeys = attributes.Select(x => x.AttributeKey).ToList();
            return _sdkZoomService.ZoomOut(InfoscapeKey, attributeKeys);
        }

        /// <summary>
        /// Reset categoric zoom.
        /// </summary>
        /// <returns>An awaitable Task instance.</returns>
        /// <remarks>This event causes notifications for table data change events.</remarks>
        public Task Reset()
        {
            // Unlike ZoomOut, no attribute keys are sent, so the request applies to the infoscape
            // as a whole.
            return _sdkZoomService.Reset(InfoscapeKey);
        }

        #region Select by property with lambda expressions

        /// <summary>
        /// Internal generic worker for string-style conditions, shared by String and Char
        /// attributes. TValue only types the attribute parameter and is not used in the body. The
        /// lambda runs synchronously, so an exception thrown inside it reaches the caller directly
        /// rather than through the returned Task.
        /// </summary>
        internal Task Select<TValue>(ILeafAttribute<TValue> attribute, Func<StringValueConditionBuilder, ValueConditionNode> valueCondition)
        {
            // The builder is bound to the attribute's key, and the same key is sent again beside
            // the ConditionDto in the service call.
            var condition = new StringValueConditionBuilder(attribute.AttributeKey);
            var conditionNode = valueCondition(condition);
            // Conversion happens before the service call, so the service receives only the
            // ConditionDto and never the builder or the node.
            ConditionDto conditionDto = conditionNode.ToConditionDto();
            return _sdkSelectionService.Select(InfoscapeKey, attribute.AttributeKey, conditionDto);
        }

        /// <summary>
        /// Numeric worker shared by all eleven numeric public overloads, Byte through Decimal. Its
        /// steps match the string worker; only the builder type differs.
        /// </summary>
        internal Task Select<TValue>(ILeafAttribute<TValue> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition)
        {
            var condition = new NumericValueConditionBuilder(attribute.AttributeKey);
            var conditionNode = valueCondition(condition);
            ConditionDto conditionDto = conditionNode.ToConditionDto();
            return _sdkSelectionService.Select(InfoscapeKey, attribute.AttributeKey, conditionDto);
        }

        /// <summary>
        /// DateTime worker: the same build, run, convert and send steps, using a
        /// DateTimeValueConditionBuilder.
        /// </summary>
        internal Task Select<TValue>(ILeafAttribute<TValue> attribute, Func<DateTimeValueConditionBuilder, ValueConditionNode> valueCondition)
        {
            var condition = new DateTimeValueConditionBuilder(attribute.AttributeKey);
            var conditionNode = valueCondition(condition);
            ConditionDto conditionDto = conditionNode.ToConditionDto();
            return _sdkSelectionService.Select(InfoscapeKey, attribute.AttributeKey, conditionDto);
        }

        /// <summary>
        /// TimeSpan worker: the same steps, using a TimeSpanValueConditionBuilder.
        /// </summary>
        internal Task Select<TValue>(ILeafAttribute<TValue> attribute, Func<TimeSpanValueConditionBuilder, ValueConditionNode> valueCondition)
        {
            var condition = new TimeSpanValueConditionBuilder(attribute.AttributeKey);
            var conditionNode = valueCondition(condition);
            ConditionDto conditionDto = conditionNode.ToConditionDto();
            return _sdkSelectionService.Select(InfoscapeKey, attribute.AttributeKey, conditionDto);
        }

        /// <summary>
        /// Boolean worker: the same steps, using a BooleanValueConditionBuilder.
        /// </summary>
        internal Task Select<TValue>(ILeafAttribute<TValue> attribute, Func<BooleanValueConditionBuilder, ValueConditionNode> valueCondition)
        {
            var condition = new BooleanValueConditionBuilder(attribute.AttributeKey);
            var conditionNode = valueCondition(condition);
            ConditionDto conditionDto = conditionNode.ToConditionDto();
            return _sdkSelectionService.Select(InfoscapeKey, attribute.AttributeKey, conditionDto);
        }

        /// <summary>
        /// The explicit type argument matters here. With it, only generic overloads are candidates,
        /// so the call reaches the worker chosen by the builder type of valueCondition. Without it,
        /// overload resolution would prefer this non-generic method itself and recurse.
        /// </summary>
        public Task Select(ILeafAttribute<String> attribute, Func<StringValueConditionBuilder, ValueConditionNode> valueCondition)
        {
            return Select<String>(attribute, valueCondition);
        }

        /// <summary>
        /// Char attributes take the string builder, so a Char condition is written the same way as
        /// a String one and runs through the string worker.
        /// </summary>
        public Task Select(ILeafAttribute<Char> attribute, Func<StringValueConditionBuilder, ValueConditionNode> valueCondition)
        {
            return Select<Char>(attribute, valueCondition);
        }

        /// <summary>
        /// Trace: an ILeafAttribute&lt;Byte&gt; with a lambda over NumericValueConditionBuilder
        /// lands here. Select&lt;Byte&gt; then picks the numeric worker because of the Func's
        /// builder type, and that worker builds the numeric builder keyed by the attribute's
        /// AttributeKey.
        /// </summary>
        public Task Select(ILeafAttribute<Byte> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition)
        {
            return Select<Byte>(attribute, valueCondition);
        }

        public Task Select(ILeafAttribute<SByte> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition)
        {
            return Select<SByte>(attribute, valueCondition);
        }

        public Task Select(ILeafAttribute<Int16> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition)
        {
            return Select<Int16>(attribute, valueCondition);
        }

        /// <summary>
        /// Repeats the Byte overload. A further numeric type would need only another public
        /// overload like this with its explicit type argument, since the numeric worker is already
        /// generic.
        /// </summary>
        public Task Select(ILeafAttribute<Int32> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition)
        {
            return Select<Int32>(attribute, valueCondition);
        }

        public Task Select(ILeafAttribute<Int64> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition)
        {
            return Select<Int64>(attribute, valueCondition);
        }

        public Task Select(ILeafAttribute<UInt16> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition)
        {
            return Select<UInt16>(attribute, valueCondition);
        }

        public Task Select(ILeafAttribute<UInt32> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition)
        {
            return Select<UInt32>(attribute, valueCondition);
        }

        public Task Select(ILeafAttribute<UInt64> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition)
        {
            return Select<UInt64>(attribute, valueCondition);
        }

        public Task Select(ILeafAttribute<Single> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition)
        {
            return Select<Single>(attribute, valueCondition);
        }

        public Task Select(ILeafAttribute<Double> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition)
        {
            return Select<Double>(attribute, valueCondition);
        }

        public Task Select(ILeafAttribute<Decimal> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition)
        {
            return Select<Decimal>(attribute, valueCondition);
        }

        /// <summary>
        /// The builder type in the Func, not TValue, decides which worker runs; here it selects the
        /// DateTime worker.
        /// </summary>
        public Task Select(ILeafAttribute<DateTime> attribute, Func<DateTimeValueConditionBuilder, ValueConditionNode> valueCondition)
        {
            return Select<DateTime>(attribute, valueCondition);
        }

        /// <summary>
        /// TimeSpan attributes are the only ones routed to the TimeSpan worker.
        /// </summary>
        public Task Select(ILeafAttribute<TimeSpan> attribute, Func<TimeSpanValueConditionBuilder, ValueConditionNode> valueCondition)
        {
            return Select<TimeSpan>(attribute, valueCondition);
        }

        /// <summary>
        /// Routed to the Boolean worker through the explicit type argument, like every public
        /// Select overload.
        /// </summary>
        public Task Select(ILeafAttribute<Boolean> attribute, Func<BooleanValueConditionBuilder, ValueConditionNode> valueCondition)
        {
            return Select<Boolean>(attribute, valueCondition);
        }

        #endregion
    
        #region ZoomIn by property with lambda expressions

        /// <summary>
        /// Zoom-in worker for string-style conditions. It matches the string Select worker up to
        /// the last step, where the ConditionDto goes to the zoom service's ZoomIn instead of the
        /// selection service.
        /// </summary>
        internal Task ZoomIn<TValue>(ILeafAttribute<TValue> attribute, Func<StringValueConditionBuilder, ValueConditionNode> valueCondition)
        {
            var condition = new StringValueConditionBuilder(attribute.AttributeKey);
            var conditionNode = valueCondition(condition);
            ConditionDto conditionDto = conditionNode.ToConditionDto();
            return _sdkZoomService.ZoomIn(InfoscapeKey, attribute.AttributeKey, conditionDto);
        }

        /// <summary>
        /// Numeric zoom-in worker, shared by the same eleven numeric types as the numeric Select
        /// worker.
        /// </summary>
        internal Task ZoomIn<TValue>(ILeafAttribute<TValue> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition)
        {
            var condition = new NumericValueConditionBuilder(attribute.AttributeKey);
            var conditionNode = valueCondition(condition);
            ConditionDto conditionDto = conditionNode.ToConditionDto();
            return _sdkZoomService.ZoomIn(InfoscapeKey, attribute.AttributeKey, conditionDto);
        }

        /// <summary>
        /// DateTime zoom-in worker, with the same steps and the DateTime builder.
        /// </summary>
        internal Task ZoomIn<TValue>(ILeafAttribute<TValue> attribute, Func<DateTimeValueConditionBuilder, ValueConditionNode> valueCondition)
        {
            var condition = new DateTimeValueConditionBuilder(attribute.AttributeKey);
            var conditionNode = valueCondition(condition);
            ConditionDto conditionDto = conditionNode.ToConditionDto();
            return _sdkZoomService.ZoomIn(InfoscapeKey, attribute.AttributeKey, conditionDto);
        }

        /// <summary>
        /// TimeSpan zoom-in worker, with the same steps and the TimeSpan builder.
        /// </summary>
        internal Task ZoomIn<TValue>(ILeafAttribute<TValue> attribute, Func<TimeSpanValueConditionBuilder, ValueConditionNode> valueCondition)
        {
            var condition = new TimeSpanValueConditionBuilder(attribute.AttributeKey);
            var conditionNode = valueCondition(condition);
            ConditionDto conditionDto = conditionNode.ToConditionDto();
            return _sdkZoomService.ZoomIn(InfoscapeKey, attribute.AttributeKey, conditionDto);
        }

        /// <summary>
        /// Boolean zoom-in worker, with the same steps and the Boolean builder.
        /// </summary>
        internal Task ZoomIn<TValue>(ILeafAttribute<TValue> attribute, Func<BooleanValueConditionBuilder, ValueConditionNode> valueCondition)
        {
            var condition = new BooleanValueConditionBuilder(attribute.AttributeKey);
            var conditionNode = valueCondition(condition);
            ConditionDto conditionDto = conditionNode.ToConditionDto();
            return _sdkZoomService.ZoomIn(InfoscapeKey, attribute.AttributeKey, conditionDto);
        }

        /// <summary>
        /// As with Select, the explicit type argument keeps this call from resolving back to this
        /// public overload.
        /// </summary>
        public Task ZoomIn(ILeafAttribute<String> attribute, Func<StringValueConditionBuilder, ValueConditionNode> valueCondition)
        {
            return ZoomIn<String>(attribute, valueCondition);
        }

        /// <summary>
        /// Char again shares the string builder and the string zoom-in worker.
        /// </summary>
        public Task ZoomIn(ILeafAttribute<Char> attribute, Func<StringValueConditionBuilder, ValueConditionNode> valueCondition)
        {
            return ZoomIn<Char>(attribute, valueCondition);
        }

        public Task ZoomIn(ILeafAttribute<Byte> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition)
        {
            return ZoomIn<Byte>(attribute, valueCondition);
        }

        public Task ZoomIn(ILeafAttribute<SByte> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition)
        {
            return ZoomIn<SByte>(attribute, valueCondition);
        }

        public Task ZoomIn(ILeafAttribute<Int16> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition)
        {
            return ZoomIn<Int16>(attribute, valueCondition);
        }

        /// <summary>
        /// Same numeric route as the Byte overload, ending in the numeric zoom-in worker.
        /// </summary>
        public Task ZoomIn(ILeafAttribute<Int32> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition)
        {
            return ZoomIn<Int32>(attribute, valueCondition);
        }

        public Task ZoomIn(ILeafAttribute<Int64> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition)
        {
            return ZoomIn<Int64>(attribute, valueCondition);
        }

        public Task ZoomIn(ILeafAttribute<UInt16> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition)
        {
            return ZoomIn<UInt16>(attribute, valueCondition);
        }

        public Task ZoomIn(ILeafAttribute<UInt32> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition)
        {
            return ZoomIn<UInt32>(attribute, valueCondition);
        }

        public Task ZoomIn(ILeafAttribute<UInt64> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition)
        {
            return ZoomIn<UInt64>(attribute, valueCondition);
        }

        public Task ZoomIn(ILeafAttribute<Single> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition)
        {
            return ZoomIn<Single>(attribute, valueCondition);
        }

        public Task ZoomIn(ILeafAttribute<Double> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition)
        {
            return ZoomIn<Double>(attribute, valueCondition);
        }

        public Task ZoomIn(ILeafAttribute<Decimal> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition)
        {
            return ZoomIn<Decimal>(attribute, valueCondition);
        }

        /// <summary>
        /// The Func's DateTimeValueConditionBuilder selects the DateTime zoom-in worker.
        /// </summary>
        public Task ZoomIn(ILeafAttribute<DateTime> attribute, Func<DateTimeValueConditionBuilder, ValueConditionNode> valueCondition)
        {
            return ZoomIn<DateTime>(attribute, valueCondition);
        }

        public Task ZoomIn(ILeafAttribute<TimeSpan> attribute, Func<TimeSpanValueConditionBuilder, ValueConditionNode> valueCondition)
        {
            return ZoomIn<TimeSpan>(attribute, valueCondition);
        }

        /// <summary>
        /// Routed to the Boolean zoom-in worker through the explicit type argument.
        /// </summary>
        public Task ZoomIn(ILeafAttribute<Boolean> attribute, Func<BooleanValueConditionBuilder, ValueConditionNode> valueCondition)
        {
            return ZoomIn<Boolean>(attribute, valueCondition);
        }

        #endregion

        #region ZoomExclude by property with lambda expressions

        /// <summary>
        /// Zoom-exclude worker for string-style conditions. It uses the same build, run and convert
        /// steps, ending in the zoom service's ZoomExclude with the infoscape key, attribute key
        /// and ConditionDto.
        /// </summary>
        internal Task ZoomExclude<TValue>(ILeafAttribute<TValue> attribute, Func<StringValueConditionBuilder, ValueConditionNode> valueCondition)
        {
            var condition = new StringValueConditionBuilder(attribute.AttributeKey);
            var conditionNode = valueCondition(condition);
            ConditionDto conditionDto = conditionNode.ToConditionDto();
            return _sdkZoomService.ZoomExclude(InfoscapeKey, attribute.AttributeKey, conditionDto);
        }

        /// <summary>
        /// Numeric zoom-exclude worker, shared by the eleven numeric public ZoomExclude overloads.
        /// </summary>
        internal Task ZoomExclude<TValue>(ILeafAttribute<TValue> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition)
        {
            var condition = new NumericValueConditionBuilder(attribute.AttributeKey);
            var conditionNode = valueCondition(condition);
            ConditionDto conditionDto = conditionNode.ToConditionDto();
            return _sdkZoomService.ZoomExclude(InfoscapeKey, attribute.AttributeKey, conditionDto);
        }

        /// <summary>
        /// DateTime zoom-exclude worker, with the same steps and the DateTime builder.
        /// </summary>
        internal Task ZoomExclude<TValue>(ILeafAttribute<TValue> attribute, Func<DateTimeValueConditionBuilder, ValueConditionNode> valueCondition)
        {
            var condition = new DateTimeValueConditionBuilder(attribute.AttributeKey);
            var conditionNode = valueCondition(condition);
            ConditionDto conditionDto = conditionNode.ToConditionDto();
            return _sdkZoomService.ZoomExclude(InfoscapeKey, attribute.AttributeKey, conditionDto);
        }

        /// <summary>
        /// TimeSpan zoom-exclude worker, with the same steps and the TimeSpan builder.
        /// </summary>
        internal Task ZoomExclude<TValue>(ILeafAttribute<TValue> attribute, Func<TimeSpanValueConditionBuilder, ValueConditionNode> valueCondition)
        {
            var condition = new TimeSpanValueConditionBuilder(attribute.AttributeKey);
            var conditionNode = valueCondition(condition);
            ConditionDto conditionDto = conditionNode.ToConditionDto();
            return _sdkZoomService.ZoomExclude(InfoscapeKey, attribute.AttributeKey, conditionDto);
        }

        /// <summary>
        /// Boolean zoom-exclude worker, with the same steps and the Boolean builder.
        /// </summary>
        internal Task ZoomExclude<TValue>(ILeafAttribute<TValue> attribute, Func<BooleanValueConditionBuilder, ValueConditionNode> valueCondition)
        {
            var condition = new BooleanValueConditionBuilder(attribute.AttributeKey);
            var conditionNode = valueCondition(condition);
            ConditionDto conditionDto = conditionNode.ToConditionDto();
            return _sdkZoomService.ZoomExclude(InfoscapeKey, attribute.AttributeKey, conditionDto);
        }

        /// <summary>
        /// The explicit type argument restricts resolution to the generic workers, so this call
        /// cannot land back on itself.
        /// </summary>
        public Task ZoomExclude(ILeafAttribute<String> attribute, Func<StringValueConditionBuilder, ValueConditionNode> valueCondition)
        {
            return ZoomExclude<String>(attribute, valueCondition);
        }

        /// <summary>
        /// Char shares the string builder and the string zoom-exclude worker.
        /// </summary>
        public Task ZoomExclude(ILeafAttribute<Char> attribute, Func<StringValueConditionBuilder, ValueConditionNode> valueCondition)
        {
            return ZoomExclude<Char>(attribute, valueCondition);
        }

        public Task ZoomExclude(ILeafAttribute<Byte> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition)
        {
            return ZoomExclude<Byte>(attribute, valueCondition);
        }

        public Task ZoomExclude(ILeafAttribute<SByte> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition)
        {
            return ZoomExclude<SByte>(attribute, valueCondition);
        }

        public Task ZoomExclude(ILeafAttribute<Int16> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition)
        {
            return ZoomExclude<Int16>(attribute, valueCondition);
        }

        public Task ZoomExclude(ILeafAttribute<Int32> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition)
        {
            return ZoomExclude<Int32>(attribute, valueCondition);
        }

        /// <summary>
        /// Same numeric route as the other numeric overloads, ending in the numeric zoom-exclude
        /// worker.
        /// </summary>
        public Task ZoomExclude(ILeafAttribute<Int64> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition)
        {
            return ZoomExclude<Int64>(attribute, valueCondition);
        }

        public Task ZoomExclude(ILeafAttribute<UInt16> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition)
        {
            return ZoomExclude<UInt16>(attribute, valueCondition);
        }

        public Task ZoomExclude(ILeafAttribute<UInt32> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition)
        {
            return ZoomExclude<UInt32>(attribute, valueCondition);
        }

        public Task ZoomExclude(ILeafAttribute<UInt64> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition)
        {
            return ZoomExclude<UInt64>(attribute, valueCondition);
        }

        public Task ZoomExclude(ILeafAttribute<Single> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition)
        {
            return ZoomExclude<Single>(attribute, valueCondition);
        }

        public Task ZoomExclude(ILeafAttribute<Double> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition)
        {
            return ZoomExclude<Double>(attribute, valueCondition);
        }

        public Task ZoomExclude(ILeafAttribute<Decimal> attribute, Func<NumericValueConditionBuilder, ValueConditionNode> valueCondition)
        {
            return ZoomExclude<Decimal>(attribute, valueCondition);
        }

        /// <summary>
        /// The Func's DateTimeValueConditionBuilder selects the DateTime zoom-exclude worker.
        /// </summary>
        public Task ZoomExclude(ILeafAttribute<DateTime> attribute, Func<DateTimeValueConditionBuilder, ValueConditionNode> valueCondition)
        {
            return ZoomExclude<DateTime>(attribute, valueCondition);
        }

        public Task ZoomExclude(ILeafAttribute<TimeSpan> attribute, Func<TimeSpanValueConditionBuilder, ValueConditionNode> valueCondition)
        {
            return ZoomExclude<TimeSpan>(attribute, valueCondition);
        }

        /// <summary>
        /// Routed to the Boolean zoom-exclude worker through the explicit type argument, like every
        /// public ZoomExclude overload.
        /// </summary>
        public Task ZoomExclude(ILeafAttribute<Boolean> attribute, Func<BooleanValueConditionBuilder, ValueConditionNode> valueCondition)
        {
            return ZoomExclude<Boolean>(attribute, valueCondition);
        }

        #endregion
    }
}
