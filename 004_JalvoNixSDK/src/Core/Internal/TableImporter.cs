/*
 * Each attribute-creating method calls the table's attribute factory and returns a continuation.
 * That continuation adds the attribute to the table's attribute list and then either a property,
 * list or dictionary mapping, or, for summary and formula attributes, a value type. Linked
 * attributes and groups get a list entry only. Imports take a snapshot of columns and compiled
 * mappings under the same lock these continuations use. They send text rows in batches and raise
 * progress events, then initialize the table or, for an incomplete portion, leave it. Derived
 * references and coupled groups are forwarded to the import service without touching local state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.DataObjects;
using JalvoNix.Infrastructure.Services;
using JalvoNix.SDK.Core.Formats;
using JalvoNix.SDK.Infrastructure;

namespace JalvoNix.SDK.Core.Internal
{
    /// <summary>
    /// Defines the attributes of one table and imports records into it. Every attribute created
    /// here is added to the table's attribute list, and a member-bound one to its mappings; each
    /// import sends the mapped attributes the table has at its call, in the table's attribute order,
    /// in batches through AddRecords.
    /// </summary>
    public class TableImporter<TRecord> : ITableImporter<TRecord> where TRecord : new()
    {
        /// <summary>
        /// Sets both the number of rows per AddRecords call and the default progress threshold.
        /// </summary>
        private const int BatchSize = 1000;

        private readonly ISDKTable<TRecord> _table;
        private readonly ISDKImportService _sdkImportService;
        /// <summary>
        /// Guards the table's attribute list and mappings. Attribute continuations may run on pool
        /// threads at the same time as an import taking its snapshot.
        /// </summary>
        private readonly object _syncRoot = new object();

        public TableImporter(ISDKTable<TRecord> table, ISDKImportService sdkImportService)
        {
            _table = table;
            _sdkImportService = sdkImportService;
            // Progress is checked only after full batches, so with this default each full batch
            // reports once. A threshold of 2500 reports at 3000 and 6000. A threshold below 1000
            // still reports at most once per batch.
            ProgressChangedThreshold = BatchSize;
        }

        /// <summary>
        /// Initialized with empty delegates so the events can be raised without a null check.
        /// </summary>
        public event EventHandler<ImportProgressChangedEventArgs> ImportProgressChanged = delegate { };
        public event EventHandler<BaseAsyncCompletedEventArgs> ImportCompleted = delegate { };
        public event EventHandler<BaseAsyncCompletedEventArgs> ImportInBulkCompleted = delegate { };

        /// <summary>
        /// The number of imported records between two progress notifications.
        /// </summary>
        public int ProgressChangedThreshold { get; set; }

        #region Import

        /// <summary>
        /// Imports the records as the table's content and initializes the table after the last
        /// batch. ImportCompleted is raised in both outcomes, with the error when the import
        /// failed; the returned task then faults with it.
        /// </summary>
        public Task Import(IEnumerable<TRecord> records, long? recordCount = null, object userState = null)
        {
            // The body blocks on service calls with GetResult, so the task is marked LongRunning
            // as a hint to give it its own thread rather than tie up a pool thread.
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    ImportInBatches(records, recordCount, userState);
                    // Reached only when every batch was sent. A failure in any batch skips
                    // initialization and goes to the catch.
                    _sdkImportService.InitializeTable(_table.TableKey).GetAwaiter().GetResult();
                }
                catch (Exception ex)
                {
                    // The event carries the error and cancelled is always false. The event is
                    // raised on the import thread before the task faults.
                    ImportCompleted(this, new BaseAsyncCompletedEventArgs(ex, false, userState));
                    // A bare throw rethrows the same exception with its stack, so the returned
                    // task faults with it.
                    throw;
                }
                // Raised only after InitializeTable has returned.
                ImportCompleted(this, new BaseAsyncCompletedEventArgs(null, false, userState));
            }, TaskCreationOptions.LongRunning);
        }

        /// <summary>
        /// Imports one portion. Only the portion that completes the table initializes it;
        /// ImportInBulkCompleted is raised for every portion, with the error when it failed.
        /// </summary>
        public Task Import(IEnumerable<TRecord> records, bool toComplete, object userState = null)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    // No record count is passed, so every progress event of a portion reports 0
                    // percent and only the imported count.
                    ImportInBatches(records, null, userState);
                    // A portion with toComplete false sends its rows without initializing; only a
                    // call with true initializes the table.
                    if (toComplete)
                    {
                        _sdkImportService.InitializeTable(_table.TableKey).GetAwaiter().GetResult();
                    }
                }
                catch (Exception ex)
                {
                    // Failed portions raise ImportInBulkCompleted, not ImportCompleted, and then
                    // fault the returned task.
                    ImportInBulkCompleted(this, new BaseAsyncCompletedEventArgs(ex, false, userState));
                    throw;
                }
                ImportInBulkCompleted(this, new BaseAsyncCompletedEventArgs(null, false, userState));
            }, TaskCreationOptions.LongRunning);
        }

        private void ImportInBatches(IEnumerable<TRecord> records, long? recordCount, object userState)
        {
            List<AttributeKey> recordKeys;
            // Each import builds its own transformer, so mappings added while it runs do not
            // affect its rows.
            var recordTransformer = new RecordTransformer<TRecord>(_table.Mappings);
            lock (_syncRoot)
            {
                // The columns are those of the table at this import.
                recordKeys = RecordTransformer<TRecord>.GetRecordKeys(_table.Mappings, _table.AttributeList);
                // Compiled inside the lock, so the getters come from the same mapping set that
                // produced recordKeys.
                recordTransformer.CacheMappings();
            }

            // importedRecordCount counts rows the service accepted; reportedRecordCount is the
            // count at the last progress event.
            long importedRecordCount = 0;
            long reportedRecordCount = 0;
            var batch = new List<string[]>(BatchSize);
            foreach (TRecord record in records)
            {
                // Each row has one text value per column, in recordKeys order. Records are read
                // lazily, so a failing enumerator stops the import after the batches already sent.
                batch.Add(recordTransformer.RecordToStringArray(recordKeys, record));
                if (batch.Count == BatchSize)
                {
                    // The count is added only after AddRecords returns. A failed batch throws out
                    // of this loop, and earlier batches are not undone here.
                    importedRecordCount += SendBatch(batch);
                    // A new list is allocated instead of clearing, so the list handed to
                    // AddRecords is never changed afterwards.
                    batch = new List<string[]>(BatchSize);
                    // With the default threshold of 1000, each full batch makes the difference
                    // reach 1000 and report. With 2500, reports come at 3000 and 6000.
                    if (importedRecordCount - reportedRecordCount >= ProgressChangedThreshold)
                    {
                        reportedRecordCount = importedRecordCount;
                        OnImportProgressChanged(importedRecordCount, recordCount, userState);
                    }
                }
            }
            // Sends the trailing partial batch: 2500 records go as 1000, 1000 and 500.
            if (batch.Count > 0)
            {
                importedRecordCount += SendBatch(batch);
            }
            // Adds a final report for a count not yet reported. With 2500 records the events come
            // at 1000, 2000 and 2500. With exactly 2000, no extra event is raised. With no
            // records, AddRecords is never called and no event is raised.
            if (importedRecordCount != reportedRecordCount)
            {
                OnImportProgressChanged(importedRecordCount, recordCount, userState);
            }
        }

        private int SendBatch(List<string[]> batch)
        {
            // Blocks until the service accepts the batch. Its exception propagates unchanged
            // through ImportInBatches to the Import catch block.
            _sdkImportService.AddRecords(_table.TableKey, batch).GetAwaiter().GetResult();
            return batch.Count;
        }

        /// <summary>
        /// Without a known record count the percentage stays 0.
        /// </summary>
        private void OnImportProgressChanged(long importedRecordCount, long? recordCount, object userState)
        {
            // Uses integer math: 2500 of 10000 gives 25, 999 of 1000 gives 99 (truncated), and
            // more records than announced clamp at 100. A recordCount of 0 or below gives 0, which
            // also avoids division by zero.
            int percentage = recordCount.HasValue && recordCount.Value > 0
                ? (int)Math.Min(100, importedRecordCount * 100 / recordCount.Value)
                : 0;
            // Raised synchronously on the import thread, so a slow handler delays the next batch.
            ImportProgressChanged(this, new ImportProgressChangedEventArgs(percentage, importedRecordCount, userState));
        }

        #endregion

        #region Attribute groups and attributes

        public Task<IAttributeGroup> CreateAttributeGroup(string name, bool isExpanded = true, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null)
        {
            // A failed creation faults the returned task, and no list entry is added.
            var t = _table.AttributeFactory.CreateAttributeGroup(_table.TableKey, name, isExpanded, hide, parent, referenceGuid);
            return t.ContinueWith(task =>
            {
                var group = task.GetAwaiter().GetResult();
                lock (_syncRoot)
                {
                    // IsGroup true keeps the group out of GetRecordKeys, so it never becomes an
                    // import column. The parent is stored by key, or null for a top-level group.
                    _table.AttributeList.Add(new AttributeGroupInfo
                    {
                        Key = group.AttributeKey,
                        Name = group.Name,
                        IsGroup = true,
                        Parent = parent == null ? (AttributeKey?)null : parent.AttributeKey
                    });
                }
                return (IAttributeGroup)group;
            });
        }

        public Task<ILeafAttribute<TValue>> CreateAttribute<TValue>(Expression<Func<TRecord, IList>> attributeSelector, int index, string attributeName, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null)
        {
            var t = _table.AttributeFactory.CreateAttribute<TValue>(_table.TableKey, attributeName, hide, false, parent, referenceGuid);
            // The format data type is derived from TValue. The list mapping reads and writes the
            // item at index of the list the selector returns.
            return Register(t, AttributeFactory.GetFormatDataType<TValue>(), parent,
                attribute => _table.Mappings.AddListMapping<TValue>(attributeSelector, index, attributeName, attribute.AttributeKey));
        }

        public Task<ILeafAttribute<object>> CreateAttribute(Expression<Func<TRecord, IList>> attributeSelector, int index, string attributeName,
            FormatDataType formatDataType, ILeafAttributeFormat format = null, bool transformFormat = false, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null)
        {
            // The caller chooses the format data type and format, while the mapping treats the
            // list item as object.
            var t = _table.AttributeFactory.CreateAttribute<object>(_table.TableKey, attributeName, hide, formatDataType, format, transformFormat, parent, referenceGuid);
            return Register(t, formatDataType, parent,
                attribute => _table.Mappings.AddListMapping<object>(attributeSelector, index, attributeName, attribute.AttributeKey));
        }

        public Task<ILeafAttribute<string>> CreateAttribute(Expression<Func<TRecord, IList>> attributeSelector, int index, string attributeName, bool hide = false, bool estimateFormat = false, IAttributeGroup parent = null, string referenceGuid = null)
        {
            var t = _table.AttributeFactory.CreateAttribute<string>(_table.TableKey, attributeName, hide, estimateFormat, parent, referenceGuid);
            // String list items always use the String format data type.
            return Register(t, FormatDataType.String, parent,
                attribute => _table.Mappings.AddListMapping<string>(attributeSelector, index, attributeName, attribute.AttributeKey));
        }

        public Task<ILeafAttribute<TValue>> CreateAttribute<TValue>(Expression<Func<TRecord, IDictionary>> attributeSelector, object key, string attributeName, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null)
        {
            var t = _table.AttributeFactory.CreateAttribute<TValue>(_table.TableKey, attributeName, hide, false, parent, referenceGuid);
            // The dictionary key is kept in the mapping, and GetAttributeKeyForDictionary later
            // finds this attribute again through it.
            return Register(t, AttributeFactory.GetFormatDataType<TValue>(), parent,
                attribute => _table.Mappings.AddDictionaryMapping<TValue>(attributeSelector, key, attributeName, attribute.AttributeKey));
        }

        public Task<ILeafAttribute<string>> CreateAttribute(Expression<Func<TRecord, IDictionary>> attributeSelector, object key, string attributeName, bool hide = false, bool estimateFormat = false, IAttributeGroup parent = null, string referenceGuid = null)
        {
            var t = _table.AttributeFactory.CreateAttribute<string>(_table.TableKey, attributeName, hide, estimateFormat, parent, referenceGuid);
            // Same as the generic dictionary overload, but with the String format data type and
            // the estimateFormat flag passed on.
            return Register(t, FormatDataType.String, parent,
                attribute => _table.Mappings.AddDictionaryMapping<string>(attributeSelector, key, attributeName, attribute.AttributeKey));
        }

        /// <summary>
        /// The attribute is named after the property the selector names.
        /// </summary>
        public Task<ILeafAttribute<string>> CreateAttribute(Expression<Func<TRecord, string>> attributeSelector, bool hide = false, bool estimateFormat = false, IAttributeGroup parent = null, string referenceGuid = null)
        {
            // Forwards hide, estimateFormat, parent and referenceGuid unchanged to the named
            // string overload.
            return CreateAttribute(attributeSelector, attributeSelector.ExtractPropertyName(), hide, estimateFormat, parent, referenceGuid);
        }

        public Task<ILeafAttribute<char>> CreateAttribute(Expression<Func<TRecord, char>> attributeSelector, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null)
        {
            // This and the following name-less overloads use the CreatePropertyAttribute variant
            // without a format; their named counterparts further down take an optional format.
            return CreatePropertyAttribute<char>(attributeSelector, attributeSelector.ExtractPropertyName(), hide, parent, referenceGuid);
        }

        public Task<ILeafAttribute<byte>> CreateAttribute(Expression<Func<TRecord, byte>> attributeSelector, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null)
        {
            return CreatePropertyAttribute<byte>(attributeSelector, attributeSelector.ExtractPropertyName(), hide, parent, referenceGuid);
        }

        public Task<ILeafAttribute<sbyte>> CreateAttribute(Expression<Func<TRecord, sbyte>> attributeSelector, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null)
        {
            return CreatePropertyAttribute<sbyte>(attributeSelector, attributeSelector.ExtractPropertyName(), hide, parent, referenceGuid);
        }

        public Task<ILeafAttribute<short>> CreateAttribute(Expression<Func<TRecord, short>> attributeSelector, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null)
        {
            return CreatePropertyAttribute<short>(attributeSelector, attributeSelector.ExtractPropertyName(), hide, parent, referenceGuid);
        }

        public Task<ILeafAttribute<int>> CreateAttribute(Expression<Func<TRecord, int>> attributeSelector, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null)
        {
            // Like every typed overload here, it differs only in TValue, which decides both the
            // mapping's DataType and the format data type.
            return CreatePropertyAttribute<int>(attributeSelector, attributeSelector.ExtractPropertyName(), hide, parent, referenceGuid);
        }

        public Task<ILeafAttribute<long>> CreateAttribute(Expression<Func<TRecord, long>> attributeSelector, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null)
        {
            return CreatePropertyAttribute<long>(attributeSelector, attributeSelector.ExtractPropertyName(), hide, parent, referenceGuid);
        }

        public Task<ILeafAttribute<ushort>> CreateAttribute(Expression<Func<TRecord, ushort>> attributeSelector, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null)
        {
            return CreatePropertyAttribute<ushort>(attributeSelector, attributeSelector.ExtractPropertyName(), hide, parent, referenceGuid);
        }

        public Task<ILeafAttribute<uint>> CreateAttribute(Expression<Func<TRecord, uint>> attributeSelector, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null)
        {
            return CreatePropertyAttribute<uint>(attributeSelector, attributeSelector.ExtractPropertyName(), hide, parent, referenceGuid);
        }

        public Task<ILeafAttribute<ulong>> CreateAttribute(Expression<Func<TRecord, ulong>> attributeSelector, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null)
        {
            return CreatePropertyAttribute<ulong>(attributeSelector, attributeSelector.ExtractPropertyName(), hide, parent, referenceGuid);
        }

        public Task<ILeafAttribute<float>> CreateAttribute(Expression<Func<TRecord, float>> attributeSelector, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null)
        {
            return CreatePropertyAttribute<float>(attributeSelector, attributeSelector.ExtractPropertyName(), hide, parent, referenceGuid);
        }

        public Task<ILeafAttribute<double>> CreateAttribute(Expression<Func<TRecord, double>> attributeSelector, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null)
        {
            return CreatePropertyAttribute<double>(attributeSelector, attributeSelector.ExtractPropertyName(), hide, parent, referenceGuid);
        }

        public Task<ILeafAttribute<decimal>> CreateAttribute(Expression<Func<TRecord, decimal>> attributeSelector, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null)
        {
            return CreatePropertyAttribute<decimal>(attributeSelector, attributeSelector.ExtractPropertyName(), hide, parent, referenceGuid);
        }

        public Task<ILeafAttribute<DateTime>> CreateAttribute(Expression<Func<TRecord, DateTime>> attributeSelector, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null)
        {
            // DateTime and TimeSpan properties go through the same path as the numeric ones; their
            // text form comes from the infrastructure's invariant conversion.
            return CreatePropertyAttribute<DateTime>(attributeSelector, attributeSelector.ExtractPropertyName(), hide, parent, referenceGuid);
        }

        public Task<ILeafAttribute<TimeSpan>> CreateAttribute(Expression<Func<TRecord, TimeSpan>> attributeSelector, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null)
        {
            return CreatePropertyAttribute<TimeSpan>(attributeSelector, attributeSelector.ExtractPropertyName(), hide, parent, referenceGuid);
        }

        public Task<ILeafAttribute<bool>> CreateAttribute(Expression<Func<TRecord, bool>> attributeSelector, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null)
        {
            // Without an attributeName the name comes from the selector; the named bool overload
            // below takes no format.
            return CreatePropertyAttribute<bool>(attributeSelector, attributeSelector.ExtractPropertyName(), hide, parent, referenceGuid);
        }

        public Task<ILeafAttribute<string>> CreateAttribute(Expression<Func<TRecord, string>> attributeSelector, string attributeName,
            bool hide = false, bool estimateFormat = false, IAttributeGroup parent = null, string referenceGuid = null)
        {
            var t = _table.AttributeFactory.CreateAttribute<string>(_table.TableKey, attributeName, hide, estimateFormat, parent, referenceGuid);
            // The string property gets a String attribute and a property mapping under the given
            // name, which may differ from the property's name.
            return Register(t, FormatDataType.String, parent,
                attribute => _table.Mappings.AddPropertyMapping<string>(attributeSelector, attributeName, attribute.AttributeKey));
        }

        public Task<ILeafAttribute<char>> CreateAttribute(Expression<Func<TRecord, char>> attributeSelector, string attributeName,
            ILeafAttributeFormat format = null, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null)
        {
            // The named overloads with a format route to the CreatePropertyAttribute variant that
            // sends the derived format data type and the format to the factory.
            return CreatePropertyAttribute<char>(attributeSelector, attributeName, format, hide, parent, referenceGuid);
        }

        public Task<ILeafAttribute<byte>> CreateAttribute(Expression<Func<TRecord, byte>> attributeSelector, string attributeName,
            ILeafAttributeFormat format = null, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null)
        {
            return CreatePropertyAttribute<byte>(attributeSelector, attributeName, format, hide, parent, referenceGuid);
        }

        public Task<ILeafAttribute<sbyte>> CreateAttribute(Expression<Func<TRecord, sbyte>> attributeSelector, string attributeName,
            ILeafAttributeFormat format = null, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null)
        {
            return CreatePropertyAttribute<sbyte>(attributeSelector, attributeName, format, hide, parent, referenceGuid);
        }

        public Task<ILeafAttribute<short>> CreateAttribute(Expression<Func<TRecord, short>> attributeSelector, string attributeName,
            ILeafAttributeFormat format = null, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null)
        {
            return CreatePropertyAttribute<short>(attributeSelector, attributeName, format, hide, parent, referenceGuid);
        }

        public Task<ILeafAttribute<int>> CreateAttribute(Expression<Func<TRecord, int>> attributeSelector, string attributeName,
            ILeafAttributeFormat format = null, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null)
        {
            // A null format is passed through to the attribute factory as is.
            return CreatePropertyAttribute<int>(attributeSelector, attributeName, format, hide, parent, referenceGuid);
        }

        public Task<ILeafAttribute<long>> CreateAttribute(Expression<Func<TRecord, long>> attributeSelector, string attributeName,
            ILeafAttributeFormat format = null, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null)
        {
            return CreatePropertyAttribute<long>(attributeSelector, attributeName, format, hide, parent, referenceGuid);
        }

        public Task<ILeafAttribute<ushort>> CreateAttribute(Expression<Func<TRecord, ushort>> attributeSelector, string attributeName,
            ILeafAttributeFormat format = null, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null)
        {
            return CreatePropertyAttribute<ushort>(attributeSelector, attributeName, format, hide, parent, referenceGuid);
        }

        public Task<ILeafAttribute<uint>> CreateAttribute(Expression<Func<TRecord, uint>> attributeSelector, string attributeName,
            ILeafAttributeFormat format = null, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null)
        {
            return CreatePropertyAttribute<uint>(attributeSelector, attributeName, format, hide, parent, referenceGuid);
        }

        public Task<ILeafAttribute<ulong>> CreateAttribute(Expression<Func<TRecord, ulong>> attributeSelector, string attributeName,
            ILeafAttributeFormat format = null, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null)
        {
            return CreatePropertyAttribute<ulong>(attributeSelector, attributeName, format, hide, parent, referenceGuid);
        }

        public Task<ILeafAttribute<float>> CreateAttribute(Expression<Func<TRecord, float>> attributeSelector, string attributeName,
            ILeafAttributeFormat format = null, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null)
        {
            return CreatePropertyAttribute<float>(attributeSelector, attributeName, format, hide, parent, referenceGuid);
        }

        public Task<ILeafAttribute<double>> CreateAttribute(Expression<Func<TRecord, double>> attributeSelector, string attributeName,
            ILeafAttributeFormat format = null, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null)
        {
            return CreatePropertyAttribute<double>(attributeSelector, attributeName, format, hide, parent, referenceGuid);
        }

        public Task<ILeafAttribute<decimal>> CreateAttribute(Expression<Func<TRecord, decimal>> attributeSelector, string attributeName,
            ILeafAttributeFormat format = null, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null)
        {
            return CreatePropertyAttribute<decimal>(attributeSelector, attributeName, format, hide, parent, referenceGuid);
        }

        public Task<ILeafAttribute<DateTime>> CreateAttribute(Expression<Func<TRecord, DateTime>> attributeSelector, string attributeName,
            ILeafAttributeFormat format = null, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null)
        {
            return CreatePropertyAttribute<DateTime>(attributeSelector, attributeName, format, hide, parent, referenceGuid);
        }

        public Task<ILeafAttribute<TimeSpan>> CreateAttribute(Expression<Func<TRecord, TimeSpan>> attributeSelector, string attributeName,
            ILeafAttributeFormat format = null, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null)
        {
            return CreatePropertyAttribute<TimeSpan>(attributeSelector, attributeName, format, hide, parent, referenceGuid);
        }

        public Task<ILeafAttribute<bool>> CreateAttribute(Expression<Func<TRecord, bool>> attributeSelector, string attributeName, bool hide = false,
            IAttributeGroup parent = null, string referenceGuid = null)
        {
            // Bool takes no format parameter, so it uses the formatless variant even when named.
            return CreatePropertyAttribute<bool>(attributeSelector, attributeName, hide, parent, referenceGuid);
        }

        private Task<ILeafAttribute<TValue>> CreatePropertyAttribute<TValue>(LambdaExpression attributeSelector, string attributeName, bool hide, IAttributeGroup parent, string referenceGuid)
        {
            // This variant passes no format data type or format to the factory; the data type
            // derived from TValue is used only for the attribute list entry.
            var t = _table.AttributeFactory.CreateAttribute<TValue>(_table.TableKey, attributeName, hide, false, parent, referenceGuid);
            return Register(t, AttributeFactory.GetFormatDataType<TValue>(), parent,
                attribute => _table.Mappings.AddPropertyMapping<TValue>(attributeSelector, attributeName, attribute.AttributeKey));
        }

        private Task<ILeafAttribute<TValue>> CreatePropertyAttribute<TValue>(LambdaExpression attributeSelector, string attributeName, ILeafAttributeFormat format, bool hide, IAttributeGroup parent, string referenceGuid)
        {
            FormatDataType formatDataType = AttributeFactory.GetFormatDataType<TValue>();
            // The data type is derived once and used both in the factory call and in the attribute
            // list entry, so the two agree.
            var t = _table.AttributeFactory.CreateAttribute<TValue>(_table.TableKey, attributeName, hide, formatDataType, format, false, parent, referenceGuid);
            return Register(t, formatDataType, parent,
                attribute => _table.Mappings.AddPropertyMapping<TValue>(attributeSelector, attributeName, attribute.AttributeKey));
        }

        /// <summary>
        /// Adds the created attribute to the table's attribute list and, when a mapping or value
        /// type is given, to its mappings.
        /// </summary>
        private Task<ILeafAttribute<TValue>> Register<TValue>(Task<JalvoNixAttribute<TValue>> createTask, FormatDataType formatDataType, IAttributeGroup parent, Action<JalvoNixAttribute<TValue>> addMapping)
        {
            // If creation faulted, GetResult rethrows inside the continuation, the returned task
            // faults, and neither the list entry nor the mapping is added.
            return createTask.ContinueWith(task =>
            {
                var attribute = task.GetAwaiter().GetResult();
                lock (_syncRoot)
                {
                    // The list entry and the mapping are added under one lock, so an import taking
                    // its snapshot sees both or neither.
                    _table.AttributeList.Add(attribute.ToAttributeInfo(formatDataType, parent));
                    // A null action adds the list entry only.
                    if (addMapping != null)
                    {
                        addMapping(attribute);
                    }
                }
                return (ILeafAttribute<TValue>)attribute;
            });
        }

        #endregion

        #region Linked attributes

        public Task<ILeafAttribute<string>> CreateLinkedAttribute(ILeafAttribute<string> attribute, string linkedAttributeName, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null)
        {
            // String and char sources are linked with the String format data type and no format.
            return CreateLinkedAttribute(attribute, linkedAttributeName, FormatDataType.String, null, hide, parent, referenceGuid);
        }

        public Task<ILeafAttribute<string>> CreateLinkedAttribute(ILeafAttribute<char> attribute, string linkedAttributeName, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null)
        {
            return CreateLinkedAttribute(attribute, linkedAttributeName, FormatDataType.String, null, hide, parent, referenceGuid);
        }

        public Task<ILeafAttribute<string>> CreateLinkedAttribute(ILeafAttribute<bool> attribute, string linkedAttributeName, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null)
        {
            // A bool source is linked with the Boolean format data type and no format.
            return CreateLinkedAttribute(attribute, linkedAttributeName, FormatDataType.Boolean, null, hide, parent, referenceGuid);
        }

        public Task<ILeafAttribute<string>> CreateLinkedAttribute(ILeafAttribute<byte> attribute, string linkedAttributeName, INumericFormat format, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null)
        {
            // Numeric sources take their format data type from the source's value type, with the
            // caller's numeric format.
            return CreateLinkedAttribute(attribute, linkedAttributeName, AttributeFactory.GetFormatDataType<byte>(), format, hide, parent, referenceGuid);
        }

        public Task<ILeafAttribute<string>> CreateLinkedAttribute(ILeafAttribute<sbyte> attribute, string linkedAttributeName, INumericFormat format, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null)
        {
            return CreateLinkedAttribute(attribute, linkedAttributeName, AttributeFactory.GetFormatDataType<sbyte>(), format, hide, parent, referenceGuid);
        }

        public Task<ILeafAttribute<string>> CreateLinkedAttribute(ILeafAttribute<short> attribute, string linkedAttributeName, INumericFormat format, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null)
        {
            return CreateLinkedAttribute(attribute, linkedAttributeName, AttributeFactory.GetFormatDataType<short>(), format, hide, parent, referenceGuid);
        }

        public Task<ILeafAttribute<string>> CreateLinkedAttribute(ILeafAttribute<int> attribute, string linkedAttributeName, INumericFormat format, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null)
        {
            return CreateLinkedAttribute(attribute, linkedAttributeName, AttributeFactory.GetFormatDataType<int>(), format, hide, parent, referenceGuid);
        }

        public Task<ILeafAttribute<string>> CreateLinkedAttribute(ILeafAttribute<long> attribute, string linkedAttributeName, INumericFormat format, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null)
        {
            return CreateLinkedAttribute(attribute, linkedAttributeName, AttributeFactory.GetFormatDataType<long>(), format, hide, parent, referenceGuid);
        }

        public Task<ILeafAttribute<string>> CreateLinkedAttribute(ILeafAttribute<ushort> attribute, string linkedAttributeName, INumericFormat format, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null)
        {
            return CreateLinkedAttribute(attribute, linkedAttributeName, AttributeFactory.GetFormatDataType<ushort>(), format, hide, parent, referenceGuid);
        }

        public Task<ILeafAttribute<string>> CreateLinkedAttribute(ILeafAttribute<uint> attribute, string linkedAttributeName, INumericFormat format, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null)
        {
            return CreateLinkedAttribute(attribute, linkedAttributeName, AttributeFactory.GetFormatDataType<uint>(), format, hide, parent, referenceGuid);
        }

        public Task<ILeafAttribute<string>> CreateLinkedAttribute(ILeafAttribute<ulong> attribute, string linkedAttributeName, INumericFormat format, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null)
        {
            return CreateLinkedAttribute(attribute, linkedAttributeName, AttributeFactory.GetFormatDataType<ulong>(), format, hide, parent, referenceGuid);
        }

        public Task<ILeafAttribute<string>> CreateLinkedAttribute(ILeafAttribute<float> attribute, string linkedAttributeName, INumericFormat format, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null)
        {
            return CreateLinkedAttribute(attribute, linkedAttributeName, AttributeFactory.GetFormatDataType<float>(), format, hide, parent, referenceGuid);
        }

        public Task<ILeafAttribute<string>> CreateLinkedAttribute(ILeafAttribute<double> attribute, string linkedAttributeName, INumericFormat format, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null)
        {
            return CreateLinkedAttribute(attribute, linkedAttributeName, AttributeFactory.GetFormatDataType<double>(), format, hide, parent, referenceGuid);
        }

        public Task<ILeafAttribute<string>> CreateLinkedAttribute(ILeafAttribute<decimal> attribute, string linkedAttributeName, INumericFormat format, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null)
        {
            return CreateLinkedAttribute(attribute, linkedAttributeName, AttributeFactory.GetFormatDataType<decimal>(), format, hide, parent, referenceGuid);
        }

        public Task<ILeafAttribute<string>> CreateLinkedAttribute(ILeafAttribute<DateTime> attribute, string linkedAttributeName, IDateTimeFormat format, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null)
        {
            // DateTime and TimeSpan sources use their own format data types with the matching
            // format interfaces.
            return CreateLinkedAttribute(attribute, linkedAttributeName, FormatDataType.DateAndTime, format, hide, parent, referenceGuid);
        }

        public Task<ILeafAttribute<string>> CreateLinkedAttribute(ILeafAttribute<TimeSpan> attribute, string linkedAttributeName, ITimeSpanFormat format, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null)
        {
            return CreateLinkedAttribute(attribute, linkedAttributeName, FormatDataType.TimeSpan, format, hide, parent, referenceGuid);
        }

        /// <summary>
        /// The format tells how the source values are rendered as the linked attribute's strings.
        /// </summary>
        public Task<ILeafAttribute<string>> CreateLinkedAttribute(ILeafAttribute sourceAttribute, string linkedAttributeName, FormatDataType formatDataType, ILeafAttributeFormat leafAttributeFormat,
            bool hide = false, IAttributeGroup parent = null, string referenceGuid = null)
        {
            // Converts the data type and the possibly null format into the transfer object the
            // factory sends.
            FormatDto formatDto = AttributeFactory.ToFormatDto(formatDataType, leafAttributeFormat);
            var t = _table.AttributeFactory.CreateLinkedAttribute(_table.TableKey, sourceAttribute.AttributeKey, linkedAttributeName, formatDto, hide, parent, referenceGuid);
            return t.ContinueWith(task =>
            {
                var attribute = task.GetAwaiter().GetResult();
                lock (_syncRoot)
                {
                    // Linked attributes get a list entry with the source key and the String data
                    // type, but no mapping or value type, so imports never include them as
                    // columns.
                    _table.AttributeList.Add(attribute.ToAttributeInfo(parent, sourceAttribute.AttributeKey, FormatDataType.String));
                }
                return (ILeafAttribute<string>)attribute;
            });
        }

        #endregion

        #region Summary and formula attributes

        public Task<ILeafAttribute<string>> CreateSummaryAttribute(SummaryParameters summaryParameters, string summaryAttributeName,
                       bool hide = false, IAttributeGroup parent = null, string referenceGuid = null)
        {
            // Without a format, a summary is typed as string with the String format data type.
            return CreateSummaryAttribute<string>(summaryParameters, summaryAttributeName, FormatDataType.String, null, hide, parent, referenceGuid);
        }

        public Task<ILeafAttribute<TDataType>> CreateSummaryAttribute<TDataType>(SummaryParameters summaryParameters, string summaryAttributeName,
            INumericFormat summaryFormat, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null)
        {
            return CreateSummaryAttribute<TDataType>(summaryParameters, summaryAttributeName, AttributeFactory.GetFormatDataType<TDataType>(), summaryFormat, hide, parent, referenceGuid);
        }

        public Task<ILeafAttribute<DateTime>> CreateSummaryAttribute(SummaryParameters summaryParameters, string summaryAttributeName,
            IDateTimeFormat summaryFormat, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null)
        {
            return CreateSummaryAttribute<DateTime>(summaryParameters, summaryAttributeName, FormatDataType.DateAndTime, summaryFormat, hide, parent, referenceGuid);
        }

        public Task<ILeafAttribute<TimeSpan>> CreateSummaryAttribute(SummaryParameters summaryParameters, string summaryAttributeName,
            ITimeSpanFormat summaryFormat, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null)
        {
            return CreateSummaryAttribute<TimeSpan>(summaryParameters, summaryAttributeName, FormatDataType.TimeSpan, summaryFormat, hide, parent, referenceGuid);
        }

        private Task<ILeafAttribute<TDataType>> CreateSummaryAttribute<TDataType>(SummaryParameters summaryParameters, string summaryAttributeName,
            FormatDataType formatDataType, ILeafAttributeFormat format, bool hide, IAttributeGroup parent, string referenceGuid)
        {
            // Only the source key and the optional per-attribute key are sent; a missing
            // PerAttribute becomes a null key.
            var parametersDto = new SummaryParametersDto
            {
                SummaryFunction = summaryParameters.SummaryFunction,
                SourceAttribute = summaryParameters.SourceAttribute.AttributeKey,
                PerAttribute = summaryParameters.PerAttribute == null ? (AttributeKey?)null : summaryParameters.PerAttribute.AttributeKey
            };
            var t = _table.AttributeFactory.CreateSummaryAttribute<TDataType>(_table.TableKey, parametersDto, summaryAttributeName,
                AttributeFactory.ToFormatDto(formatDataType, format), hide, parent, referenceGuid);
            // Registers a value type instead of a mapping. The summary is not an import column,
            // but StringArrayToObjectArray can convert its text to TDataType.
            return Register(t, formatDataType, parent, attribute => _table.Mappings.ValueTypes[attribute.AttributeKey] = typeof(TDataType));
        }

        public Task<ILeafAttribute<string>> CreateFormulaAttribute(string name, FormulaParameters formulaParameters,
            bool hide = false, IAttributeGroup parent = null, string referenceGuid = null)
        {
            // Without a format, a formula is typed as string with the String format data type.
            return CreateFormulaAttribute<string>(name, formulaParameters, FormatDataType.String, null, hide, parent, referenceGuid);
        }

        public Task<ILeafAttribute<TDataType>> CreateFormulaAttribute<TDataType>(string name, FormulaParameters formulaParameters,
            INumericFormat format, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null)
        {
            return CreateFormulaAttribute<TDataType>(name, formulaParameters, AttributeFactory.GetFormatDataType<TDataType>(), format, hide, parent, referenceGuid);
        }

        public Task<ILeafAttribute<DateTime>> CreateFormulaAttribute(string name, FormulaParameters formulaParameters,
            IDateTimeFormat format, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null)
        {
            return CreateFormulaAttribute<DateTime>(name, formulaParameters, FormatDataType.DateAndTime, format, hide, parent, referenceGuid);
        }

        public Task<ILeafAttribute<TimeSpan>> CreateFormulaAttribute(string name, FormulaParameters formulaParameters,
            ITimeSpanFormat format, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null)
        {
            return CreateFormulaAttribute<TimeSpan>(name, formulaParameters, FormatDataType.TimeSpan, format, hide, parent, referenceGuid);
        }

        private Task<ILeafAttribute<TDataType>> CreateFormulaAttribute<TDataType>(string name, FormulaParameters formulaParameters,
            FormatDataType formatDataType, ILeafAttributeFormat format, bool hide, IAttributeGroup parent, string referenceGuid)
        {
            // Only the formula text is copied into the transfer object.
            var parametersDto = new FormulaParametersDto { Formula = formulaParameters.Formula };
            var t = _table.AttributeFactory.CreateFormulaAttribute<TDataType>(_table.TableKey, name, parametersDto,
                AttributeFactory.ToFormatDto(formatDataType, format), hide, parent, referenceGuid);
            // Like summaries, formula attributes get a value type and no mapping, so imports skip
            // them while their text can still be converted to TDataType.
            return Register(t, formatDataType, parent, attribute => _table.Mappings.ValueTypes[attribute.AttributeKey] = typeof(TDataType));
        }

        #endregion

        #region Derived attribute references and coupled groups

        public Task SetDerivedAttributeReferences(ILeafAttribute derivedAttribute, ILeafAttribute sourceAttribute)
        {
            // The three overloads call three different service methods; none of them changes the
            // attribute list or the mappings.
            return _sdkImportService.SetDerivedAttributeReferences1(derivedAttribute.AttributeKey, sourceAttribute.AttributeKey);
        }

        public Task SetDerivedAttributeReferences(ILeafAttribute derivedAttribute, ILeafAttribute sourceAttribute, IAttribute perAttribute)
        {
            return _sdkImportService.SetDerivedAttributeReferences2(derivedAttribute.AttributeKey, sourceAttribute.AttributeKey, perAttribute.AttributeKey);
        }

        public Task SetDerivedAttributeReferences(ILeafAttribute derivedAttribute, IList<ILeafAttribute> referencedAttributes)
        {
            // Referenced keys are sent in the list's order.
            return _sdkImportService.SetDerivedAttributeReferences3(derivedAttribute.AttributeKey, referencedAttributes.Select(x => x.AttributeKey).ToList());
        }

        public Task SetFormulaAlwaysToCompute(ILeafAttribute derivedAttribute)
        {
            return _sdkImportService.SetFormulaAlwaysToCompute(derivedAttribute.AttributeKey);
        }

        public Task CreateCoupledGroup(IList<ILeafAttribute> coupledAttributes, bool lastAttributeLeads, bool sortedReverse)
        {
            // The attribute keys are sent in the given order together with both flags; like the
            // other forwarding methods, this leaves local state unchanged.
            return _sdkImportService.CreateCoupledGroup(_table.TableKey, coupledAttributes.Select(x => x.AttributeKey).ToList(), lastAttributeLeads, sortedReverse);
        }

        #endregion
    }
}
