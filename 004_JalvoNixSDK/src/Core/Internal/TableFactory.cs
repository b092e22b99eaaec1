/*
 * Creates tables through the SDK service, or loads existing ones, and returns each as a
 * JalvoNixTable bound to the message bus, the import and record services, and the infoscape
 * factory given to the constructor. The shorter CreateTable overloads fill a missing description
 * and class with empty strings and the guid with null, then ask the server for the table key.
 * GetTable instead reads the attribute list of an existing key. Each table gets its own new, empty
 * ImportExportMappings, so member mappings are never shared between tables, and GetTable does not
 * rebuild them.
 */
using System.Linq;
using System.Threading.Tasks;
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.MessageBus;
using JalvoNix.Infrastructure.Services;

namespace JalvoNix.SDK.Core.Internal
{
    /// <summary>
    /// Creates tables on the server, or loads them, and binds each to the services of one
    /// connection.
    /// </summary>
    public class TableFactory : ITableFactory
    {
        private readonly IMessageBus _messageBus;
        private readonly ISDKService _sdkService;
        private readonly ISDKImportService _sdkImportService;
        private readonly ISDKRecordService _sdkRecordService;
        private readonly IInfoscapeFactory _infoscapeFactory;

        public TableFactory(IMessageBus messageBus, ISDKService sdkService, ISDKImportService sdkImportService, ISDKRecordService sdkRecordService, IInfoscapeFactory infoscapeFactory)
        {
            _messageBus = messageBus;
            _sdkService = sdkService;
            _sdkImportService = sdkImportService;
            _sdkRecordService = sdkRecordService;
            _infoscapeFactory = infoscapeFactory;
        }

        public Task<ITable<TRecord>> CreateTable<TRecord>(string name) where TRecord : new()
        {
            return CreateTable<TRecord>(name, string.Empty);
        }

        public Task<ITable<TRecord>> CreateTable<TRecord>(string name, string description) where TRecord : new()
        {
            return CreateTable<TRecord>(name, description, string.Empty);
        }

        public Task<ITable<TRecord>> CreateTable<TRecord>(string name, string description, string tableClass) where TRecord : new()
        {
            // Without a guid the server chooses the table's key.
            return CreateTable<TRecord>(name, description, tableClass, null);
        }

        public Task<ITable<TRecord>> CreateTable<TRecord>(string name, string description, string tableClass, string guid) where TRecord : new()
        {
            var t = _sdkService.CreateTable(name, description, tableClass, guid);
            // The table key comes from the server's result; the name and description are kept
            // locally exactly as given. A failed server call faults the returned task.
            return t.ContinueWith(task => (ITable<TRecord>)NewTable<TRecord>(task.GetAwaiter().GetResult(), name, description));
        }

        public Task<ITable<TRecord>> GetTable<TRecord>(TableKey tableKey, string name) where TRecord : new()
        {
            return GetTable<TRecord>(tableKey, name, string.Empty);
        }

        /// <summary>
        /// The table's attribute list is filled from the server, so its attributes can be mapped.
        /// </summary>
        public Task<ITable<TRecord>> GetTable<TRecord>(TableKey tableKey, string name, string description) where TRecord : new()
        {
            var t = _sdkService.GetAttributes(tableKey);
            return t.ContinueWith(task =>
            {
                // ToList materializes the server's attributes before the table is built and
                // filled.
                var attributeInfos = task.GetAwaiter().GetResult().ToAttributeInfos().ToList();
                var table = NewTable<TRecord>(tableKey, name, description);
                foreach (var attributeInfo in attributeInfos)
                {
                    // Added in the server's order, which RecordTransformer.GetRecordKeys later
                    // uses as the column order of imports. No mappings are added, so no column is
                    // imported until the caller maps members.
                    table.AttributeList.Add(attributeInfo);
                }
                return (ITable<TRecord>)table;
            });
        }

        private JalvoNixTable<TRecord> NewTable<TRecord>(TableKey tableKey, string name, string description) where TRecord : new()
        {
            // A new ImportExportMappings per call: two tables, or two loads of one key, never
            // share mappings.
            return new JalvoNixTable<TRecord>(_messageBus, _sdkImportService, _sdkRecordService, new ImportExportMappings<TRecord>(), _infoscapeFactory)
            {
                TableKey = tableKey,
                Name = name,
                Description = description
            };
        }
    }
}
