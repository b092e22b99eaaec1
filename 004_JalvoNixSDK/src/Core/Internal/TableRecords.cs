using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.Services;
using JalvoNix.SDK.Core.Conditions;
using JalvoNix.SDK.Infrastructure;

namespace JalvoNix.SDK.Core.Internal
{
    /// <summary>
    /// Record writes of one table through the record service. Inserted records become rows of
    /// their mapped attributes in the table's attribute order, as the importer sends them.
    /// </summary>
    public class TableRecords<TRecord> : ITableRecords<TRecord>
    {
        private readonly TableKey _tableKey;
        private readonly ISDKRecordService _sdkRecordService;
        private readonly IImportExportMappings<TRecord> _mappings;
        private readonly IEnumerable<AttributeInfo> _attributes;

        public TableRecords(TableKey tableKey, ISDKRecordService sdkRecordService, IImportExportMappings<TRecord> mappings, IEnumerable<AttributeInfo> attributes)
        {
            _tableKey = tableKey;
            _sdkRecordService = sdkRecordService;
            _mappings = mappings;
            _attributes = attributes;
        }

        public Task InsertRecords(IList<TRecord> records)
        {
            // The mappings are read at each call, so attributes mapped after GetRecords count.
            var recordTransformer = new RecordTransformer<TRecord>(_mappings);
            recordTransformer.CacheMappings();
            var keys = RecordTransformer<TRecord>.GetRecordKeys(_mappings, _attributes);
            IList<string[]> rows = records.Select(record => recordTransformer.RecordToStringArray(keys, record)).ToList();
            return _sdkRecordService.InsertRecords(_tableKey, rows);
        }

        public Task DeleteRecords(RecordConditionNode condition)
        {
            return _sdkRecordService.DeleteRecords(_tableKey, condition.ToConditionDto());
        }

        /// <summary>
        /// The assignments must come from an assignment builder of the SDK.
        /// </summary>
        public Task UpdateRecords(RecordConditionNode condition, IAssignments assignments)
        {
            var assignmentDtos = ((IAssignmentsInternal)assignments).GetAssignmentDtos().ToList();
            return _sdkRecordService.UpdateRecords(_tableKey, condition.ToConditionDto(), assignmentDtos);
        }
    }
}
