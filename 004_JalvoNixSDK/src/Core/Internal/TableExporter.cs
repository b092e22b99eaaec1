/*
 * Turns rows streamed by an export service into TRecord objects and raises them to callers as
 * events, and also runs value-list and projection queries against one infoscape. Each export call
 * tags its run with a fresh Guid and stores the caller's user state under it. It then subscribes a
 * handler bound to that Guid and starts the service export. The service raises rows for every run
 * through shared events, so each handler keeps only rows that carry its own Guid and whose state
 * is still registered. Projection methods block on the service inside a task and cast each row's
 * object values into caller-typed results by position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.Services;
using JalvoNix.SDK.Infrastructure;

namespace JalvoNix.SDK.Core.Internal
{
	/// <summary>
	/// The constructor sets _mappings, _infoscapeKey and _sdkExportService, and every export and
	/// query method reads them. Each export call replaces _recordTransformer, and the row handlers
	/// read it when they build records. The three public events start with empty handlers, so the
	/// handlers raise them without a null check.
	/// </summary>
	public class TableExporter<TRecord> : ITableExporter<TRecord>
		where TRecord : new()
	{
		readonly ISDKExportService _sdkExportService;
		RecordTransformer<TRecord> _recordTransformer;
		IImportExportMappings<TRecord> _mappings;
		InfoscapeKey _infoscapeKey;

		public TableExporter(InfoscapeKey infoscapeKey, ISDKExportService sdkExportService,
		                     IImportExportMappings<TRecord> mappings)
		{
			// Stores the arguments as given. Nothing here checks them for null, so a null service
			// or mappings fails only when an export or query first uses it.
			_infoscapeKey = infoscapeKey;
			_sdkExportService = sdkExportService;
			_mappings = mappings;
		}

		#region ITableExporter<TRecord> Members

		public Task ExportRecords(object userState = null)
		{
			// A new Guid per call keeps concurrent exports on the same service apart. The
			// service's RecordExported event carries rows of every run, and the handler compares
			// against this id.
			var exportId = Guid.NewGuid();
			// The state is registered before the handler is attached and the export started, so
			// the first row of this run already finds it. The lock is shared with the handlers and
			// the cleanup, which read and remove entries from other threads.
			lock (_userStates) _userStates.Add(exportId, userState);

			// The lambda captures exportId and passes it on as origExportId, so the handler can
			// tell its own rows from rows of other exports raised through the same event. Keeping
			// the delegate in action lets the continuation remove exactly this subscription.
			Action<InfoscapeKey, Guid, string[]> action = (infoscapeKey, id, values) => SDKExportServiceRecordExported(
				infoscapeKey, id, values, exportId);
			_sdkExportService.RecordExported += action;
			// The transformer and its cached mappings are set before the service export starts on
			// the next line, so every row of this run finds them ready.
			_recordTransformer = new RecordTransformer<TRecord>(_mappings);
			_recordTransformer.CacheMappings();
			// Rows arrive through the subscribed event while this task runs; the task itself
			// carries no records.
			var t = _sdkExportService.ExportRecords(_infoscapeKey, exportId);
			// ContinueWith runs whether the export completes, faults or is cancelled, so the
			// handler is always detached and the state always removed. The returned task is the
			// continuation, so it finishes only after that cleanup, and then rethrows a fault or
			// cancellation of the export itself.
			return t.ContinueWith(_ =>
			                           {
			                           	// Unsubscribe
			                           	_sdkExportService.RecordExported -= action;
			                           	// Rows that arrive after this point fail the lookup
			                           	// check in the handler and are dropped.
			                           	lock (_userStates) _userStates.Remove(exportId);
			                           	// GetResult on the finished antecedent throws its original
			                           	// exception rather than an AggregateException, so the
			                           	// continuation faults with the export's own error.
			                           	t.GetAwaiter().GetResult();
			                           });
		}

		public Task ExportObjectRecords(object userState = null)
		{
			// Follows the same order as ExportRecords (register, subscribe, build the transformer,
			// start, clean up), but uses the service's object-array event and export call.
			var exportId = Guid.NewGuid();
			lock (_userStates) _userStates.Add(exportId, userState);

			// Rows come as object arrays here, through the service's ObjectRecordExported event;
			// they are raised to the caller through RecordExported, as in the string export.
			Action<InfoscapeKey, Guid, object[]> action = (infoscapeKey, id, values) => SDKExportServiceObjectRecordExported(
				infoscapeKey, id, values, exportId);
			// Only ObjectRecordExported is subscribed here, so string rows raised through the
			// service's RecordExported event never reach this run's handler.
			_sdkExportService.ObjectRecordExported += action;
			_recordTransformer = new RecordTransformer<TRecord>(_mappings);
			_recordTransformer.CacheMappings();
			var t = _sdkExportService.ExportObjectRecords(_infoscapeKey, exportId);
			return t.ContinueWith(_ =>
			                           {
			                           	// Unsubscribe
			                           	_sdkExportService.ObjectRecordExported -= action;
			                           	// Unsubscribing first means no new row reaches the
			                           	// handler. A row already being handled finds no state here
			                           	// and is dropped.
			                           	lock (_userStates) _userStates.Remove(exportId);
			                           	t.GetAwaiter().GetResult();
			                           });
		}

		public Task ExportSelectedRecords(object userState = null)
		{
			// Uses the string RecordExported service event like ExportRecords, but its handler
			// raises SelectedRecordExported, so the caller receives these rows through a separate
			// event.
			var exportId = Guid.NewGuid();
			lock (_userStates) _userStates.Add(exportId, userState);

			Action<InfoscapeKey, Guid, string[]> action = (infoscapeKey, id, values) => SDKExportServiceSelectedRecordExported
				(infoscapeKey, id, values, exportId);
			_sdkExportService.RecordExported += action;
			_recordTransformer = new RecordTransformer<TRecord>(_mappings);
			_recordTransformer.CacheMappings();
			var t = _sdkExportService.ExportSelectedRecords(_infoscapeKey, exportId);
			return t.ContinueWith(_ =>
			                           {
			                           	// Unsubscribe
			                           	_sdkExportService.RecordExported -= action;
			                           	lock (_userStates) _userStates.Remove(exportId);
			                           	t.GetAwaiter().GetResult();
			                           });
		}

		public Task ExportQualifiedRecords(object userState = null)
		{
			var exportId = Guid.NewGuid();
			lock (_userStates) _userStates.Add(exportId, userState);

			// The handler raises QualifiedRecordExported. A plain export running at the same time
			// on the same service event gets rows only through its own handler, matched by Guid.
			Action<InfoscapeKey, Guid, string[]> action = (infoscapeKey, id, values) => SDKExportServiceQualifiedRecordExported
				(infoscapeKey, id, values, exportId);
			_sdkExportService.RecordExported += action;
			_recordTransformer = new RecordTransformer<TRecord>(_mappings);
			_recordTransformer.CacheMappings();
			var t = _sdkExportService.ExportQualifiedRecords(_infoscapeKey, exportId);
			return t.ContinueWith(_ =>
			                           {
			                           	// Unsubscribe
			                           	_sdkExportService.RecordExported -= action;
			                           	lock (_userStates) _userStates.Remove(exportId);
			                           	t.GetAwaiter().GetResult();
			                           });
		}

		private Dictionary<Guid, object> _userStates = new Dictionary<Guid, object>();

		public event EventHandler<ExportRecordsEventArgs<TRecord>> QualifiedRecordExported = (param0, param1) => { };
		public event EventHandler<ExportRecordsEventArgs<TRecord>> RecordExported = (param0, param1) => { };
		public event EventHandler<ExportRecordsEventArgs<TRecord>> SelectedRecordExported = (param0, param1) => { };

		public Task<IEnumerable<ValueListItem>> ExportValueList<TValue>(ILeafAttribute<TValue> attribute)
		{
			// Forwards to the AttributeKey overload, so all three value-list methods end in the
			// same service call and conversion.
			return ExportValueList(attribute.AttributeKey);
		}

		public Task<IEnumerable<ValueListItem>> ExportValueList<TValue>(
			Expression<Func<TRecord, TValue>> attribute)
		{
			// The mappings resolve the key from the lambda and the property name taken from it.
			// The service is then queried for that attribute exactly as in the key overload.
			var attributeKey = _mappings.GetAttributeKeyForProperty(attribute, Extensions.ExtractPropertyName(attribute));
			return ExportValueList(attributeKey);
		}

		public Task<IEnumerable<ValueListItem>> ExportValueList(AttributeKey attributeKey)
		{
			// The continuation reads task.Result, so a faulted or cancelled service call makes the
			// returned task fault with an AggregateException around the original error.
			var t = _sdkExportService.ExportValueList(_infoscapeKey, attributeKey);
			return t.ContinueWith((Task<IEnumerable<JalvoNix.Infrastructure.DataObjects.ValueListItemDto>> task) =>
			                           {
			                           	// Select is lazy. Each DTO becomes a ValueListItem of its
			                           	// Value and Frequency only when the caller enumerates the
			                           	// result, and again on every further enumeration.
			                           	var result = task.Result.Select(
			                           		valueListItemDto => new ValueListItem(valueListItemDto.Value,
			                           		                                      valueListItemDto.Frequency));
			                           	return result;
			                           });
		}

		#endregion

        #region SDKExportService EventHandlers

        void SDKExportServiceQualifiedRecordExported(InfoscapeKey infoscapeKey, Guid exportId, string[] values,
														   Guid origExportId)
		{
			// The service raises this event for every running export, so rows whose id differs
			// from the one captured at subscription are ignored.
			if (exportId != origExportId)
				return;
			object userState;
			// A missing entry means this export's continuation has already run, so the row is
			// dropped. The state is read under the lock that adds and removes it, while the record
			// is built outside the lock.
			lock (_userStates)
				if (!_userStates.TryGetValue(exportId, out userState))
					return;
			var record = CreateRecord(values);
			// The record is raised with the user state given to the export call and null as the
			// third argument.
			QualifiedRecordExported(this, new ExportRecordsEventArgs<TRecord>(record, userState, null));
		}

		void SDKExportServiceObjectRecordExported(InfoscapeKey infoscapeKey, Guid exportId, object[] values,
														   Guid origExportId)
		{
			// Same id and state checks as the string handlers, applied to object-array rows.
			if (exportId != origExportId)
				return;
			object userState;
			lock (_userStates)
				if (!_userStates.TryGetValue(exportId, out userState))
					return;
			// Object rows go through ObjectArrayToRecord and are raised on RecordExported, the
			// same event the string export uses.
			var record = CreateObjectRecord(values);
			RecordExported(this, new ExportRecordsEventArgs<TRecord>(record, userState, null));
		}

		void SDKExportServiceRecordExported(InfoscapeKey infoscapeKey, Guid exportId, string[] values,
														   Guid origExportId)
		{
			if (exportId != origExportId)
				return;
			object userState;
			lock (_userStates)
				if (!_userStates.TryGetValue(exportId, out userState))
					return;
			// A failure in CreateRecord propagates to whatever code raised the service event, and
			// the caller's event is not raised for that row.
			var record = CreateRecord(values);
			RecordExported(this, new ExportRecordsEventArgs<TRecord>(record, userState, null));
		}
		void SDKExportServiceSelectedRecordExported(InfoscapeKey infoscapeKey, Guid exportId, string[] values,
														   Guid origExportId)
		{
			// Same filtering as the other handlers; only the raised event differs.
			if (exportId != origExportId)
				return;
			object userState;
			lock (_userStates)
				if (!_userStates.TryGetValue(exportId, out userState))
					return;
			var record = CreateRecord(values);
			SelectedRecordExported(this, new ExportRecordsEventArgs<TRecord>(record, userState, null));
		}

		#endregion

		private TRecord CreateRecord(string[] values)
		{
			// Keys are listed in the order Mappings enumerates them and passed with the row values
			// to the transformer, which builds the record. The list is rebuilt for every row.
			var keys = _mappings.Mappings.Select(x => x.Key).ToList();
			var record = _recordTransformer.StringArrayToRecord(keys, values);
			return record;
		}

		private TRecord CreateObjectRecord(object[] values)
		{
			// Same as CreateRecord but for object rows, using ObjectArrayToRecord with the same
			// key list.
			var keys = _mappings.Mappings.Select(x => x.Key).ToList();
			var record = _recordTransformer.ObjectArrayToRecord(keys, values);
			return record;
		}


		#region ProjectOn

		public Task<IEnumerable<object[]>> ProjectOn(params ILeafAttribute[] attributes)
		{
			// The whole query runs on a task-pool task that blocks on GetProjection through
			// Result. A service failure therefore surfaces from this task as an
			// AggregateException.
			return
				Task.Factory.StartNew(() =>
				                           {
				                           	// A local transformer is used here, so projections
				                           	// never touch the _recordTransformer field set by the
				                           	// exports. No CacheMappings call is made on it.
				                           	var recordTransformer = new RecordTransformer<TRecord>(_mappings);
				                           	// Keys follow the order of the attributes passed. That
				                           	// array is sent to the service and handed again to the
				                           	// conversion of each row.
				                           	var keys = attributes.Select(x => x.AttributeKey).ToArray();
				                           	var sdkQueryResult = _sdkExportService.GetProjection(_infoscapeKey, keys).Result;
				                           	// Select is lazy, so rows are converted only when the
				                           	// caller enumerates the result, after this task has
				                           	// finished, and any conversion error appears there.
				                           	// keys.ToArray() makes a fresh copy for each row.
				                           	var result = sdkQueryResult.Select(values =>
				                           	                                        recordTransformer.StringArrayToObjectArray(
				                           	                                        	keys.ToArray(), values));
				                           	return result;
				                           });
		}

		public Task<IEnumerable<T>> ProjectOn<V1, T>(ILeafAttribute<V1> attribute1, Func<V1, T> typeCreator)
		{
			// Each typed overload wraps the untyped ProjectOn: it blocks on that task inside a new
			// task, then maps every object row through typeCreator. For example, ProjectOn(a, b,
			// (x, y) => x + y) yields rows {x, y}, with values[0] cast to V1 and values[1] to V2.
			return Task.Factory.StartNew(() =>
			                                  {
			                                  	var records = ProjectOn(attribute1).Result;
			                                  	return ProjectRecords(records, typeCreator);
			                                  });
		}

		public Task<IEnumerable<T>> ProjectOn<V1, V2, T>(ILeafAttribute<V1> attribute1, ILeafAttribute<V2> attribute2,
		                                                    Func<V1, V2, T> typeCreator)
		{
			return Task.Factory.StartNew(() =>
			                                  {
			                                  	// Attribute order fixes row positions, so attribute1
			                                  	// is read from index 0 and attribute2 from index 1.
			                                  	var records = ProjectOn(attribute1, attribute2).Result;
			                                  	return ProjectRecords(records, typeCreator);
			                                  });
		}

		public
			Task<IEnumerable<T>> ProjectOn<V1, V2, V3, T>(ILeafAttribute<V1> attribute1, ILeafAttribute<V2> attribute2,
			                                                 ILeafAttribute<V3> attribute3, Func<V1, V2, V3, T> typeCreator)
		{
			return Task.Factory.StartNew(() =>
			                                  {
			                                  	// Three attributes produce three-value rows, read by
			                                  	// the matching three-value ProjectRecords.
			                                  	var records = ProjectOn(attribute1, attribute2, attribute3).Result;
			                                  	return ProjectRecords(records, typeCreator);
			                                  });
		}

		public
			Task<IEnumerable<T>> ProjectOn<V1, V2, V3, V4, T>(ILeafAttribute<V1> attribute1, ILeafAttribute<V2> attribute2,
			                                                     ILeafAttribute<V3> attribute3,
			                                                     ILeafAttribute<V4> attribute4,
			                                                     Func<V1, V2, V3, V4, T> typeCreator)
		{
			return Task.Factory.StartNew(() =>
			                                  {
			                                  	// An error from the inner projection task reaches
			                                  	// this task wrapped twice, once by Result and once
			                                  	// by this task's own fault.
			                                  	var records = ProjectOn(attribute1, attribute2, attribute3, attribute4).Result;
			                                  	return ProjectRecords(records, typeCreator);
			                                  });
		}

		public
			Task<IEnumerable<T>> ProjectOn<V1, V2, V3, V4, V5, T>(ILeafAttribute<V1> attribute1, ILeafAttribute<V2> attribute2,
			                                                        ILeafAttribute<V3> attribute3,
			                                                        ILeafAttribute<V4> attribute4,
			                                                        ILeafAttribute<V5> attribute5,
			                                                        Func<V1, V2, V3, V4, V5, T> typeCreator)
		{
			return Task.Factory.StartNew(() =>
			                                  {
			                                  	// Five attributes fix indexes 0 through 4, matching
			                                  	// the five-parameter typeCreator.
			                                  	var records =
			                                  		ProjectOn(attribute1, attribute2, attribute3, attribute4, attribute5).Result;
			                                  	return ProjectRecords(records, typeCreator);
			                                  });
		}

		public
			Task<IEnumerable<T>> ProjectOn<V1, V2, V3, V4, V5, V6, T>(ILeafAttribute<V1> attribute1, ILeafAttribute<V2> attribute2,
			                                                           ILeafAttribute<V3> attribute3,
			                                                           ILeafAttribute<V4> attribute4,
			                                                           ILeafAttribute<V5> attribute5,
			                                                           ILeafAttribute<V6> attribute6,
			                                                           Func<V1, V2, V3, V4, V5, V6, T> typeCreator)
		{
			return Task.Factory.StartNew(() =>
			                                  {
			                                  	// Same pattern with six attributes and indexes 0
			                                  	// through 5.
			                                  	var records =
			                                  		ProjectOn(attribute1, attribute2, attribute3, attribute4, attribute5, attribute6).
			                                  			Result;
			                                  	return ProjectRecords(records, typeCreator);
			                                  });
		}

		public
			Task<IEnumerable<T>> ProjectOn<V1, V2, V3, V4, V5, V6, V7, T>(ILeafAttribute<V1> attribute1,
			                                                                 ILeafAttribute<V2> attribute2,
			                                                                 ILeafAttribute<V3> attribute3,
			                                                                 ILeafAttribute<V4> attribute4,
			                                                                 ILeafAttribute<V5> attribute5,
			                                                                 ILeafAttribute<V6> attribute6,
			                                                                 ILeafAttribute<V7> attribute7,
			                                                                 Func<V1, V2, V3, V4, V5, V6, V7, T> typeCreator)
		{
			return Task.Factory.StartNew(() =>
			                                  {
			                                  	// Same pattern with seven attributes and indexes 0
			                                  	// through 6.
			                                  	var records =
			                                  		ProjectOn(attribute1, attribute2, attribute3, attribute4, attribute5, attribute6,
			                                  		          attribute7).Result;
			                                  	return ProjectRecords(records, typeCreator);
			                                  });
		}

		public
			Task<IEnumerable<T>> ProjectOn<V1, V2, V3, V4, V5, V6, V7, V8, T>(ILeafAttribute<V1> attribute1,
			                                                                     ILeafAttribute<V2> attribute2,
			                                                                     ILeafAttribute<V3> attribute3,
			                                                                     ILeafAttribute<V4> attribute4,
			                                                                     ILeafAttribute<V5> attribute5,
			                                                                     ILeafAttribute<V6> attribute6,
			                                                                     ILeafAttribute<V7> attribute7,
			                                                                     ILeafAttribute<V8> attribute8,
			                                                                     Func<V1, V2, V3, V4, V5, V6, V7, V8, T>
			                                                                     	typeCreator)
		{
			return Task.Factory.StartNew(() =>
			                                  {
			                                  	// The widest overload, with eight attributes and
			                                  	// indexes 0 through 7; more values need the params
			                                  	// overload and manual casting.
			                                  	var records =
			                                  		ProjectOn(attribute1, attribute2, attribute3, attribute4, attribute5, attribute6,
			                                  		          attribute7, attribute8).Result;
			                                  	return ProjectRecords(records, typeCreator);
			                                  });
		}

		private IEnumerable<T> ProjectRecords<V1, T>(IEnumerable<object[]> records, Func<V1, T> typeCreator)
		{
			// An iterator, so no row is cast or passed to typeCreator until the caller enumerates.
			// A bad cast surfaces then, not when the task completes.
			foreach (var values in records)
			{
				// Casting an object to V1 unboxes or converts the reference, so it throws
				// InvalidCastException unless the stored value's runtime type fits V1. A null
				// value cast to a non-nullable value type throws NullReferenceException.
				var value1 = (V1) values[0];
				yield return typeCreator(value1);
			}
		}

		private IEnumerable<T> ProjectRecords<V1, V2, T>(IEnumerable<object[]> records, Func<V1, V2, T> typeCreator)
		{
			// Reads indexes 0 and 1 in the order the attributes were passed to ProjectOn.
			foreach (var values in records)
			{
				var value1 = (V1) values[0];
				var value2 = (V2) values[1];
				yield return typeCreator(value1, value2);
			}
		}

		private IEnumerable<T> ProjectRecords<V1, V2, V3, T>(IEnumerable<object[]> records, Func<V1, V2, V3, T> typeCreator)
		{
			// A row shorter than three values throws IndexOutOfRangeException at the first missing
			// index.
			foreach (var values in records)
			{
				var value1 = (V1) values[0];
				var value2 = (V2) values[1];
				var value3 = (V3) values[2];
				yield return
					typeCreator(value1, value2, value3);
			}
		}

		private IEnumerable<T> ProjectRecords<V1, V2, V3, V4, T>(IEnumerable<object[]> records,
		                                                            Func<V1, V2, V3, V4, T> typeCreator)
		{
			// Each row is read again if the caller enumerates the result more than once, and
			// typeCreator is called again too.
			foreach (var values in records)
			{
				var value1 = (V1) values[0];
				var value2 = (V2) values[1];
				var value3 = (V3) values[2];
				var value4 = (V4) values[3];
				yield return
					typeCreator(value1, value2, value3, value4);
			}
		}

		private IEnumerable<T> ProjectRecords<V1, V2, V3, V4, V5, T>(IEnumerable<object[]> records,
		                                                                Func<V1, V2, V3, V4, V5, T> typeCreator)
		{
			// Casts run in index order, so the first value that fails its cast stops the row
			// before typeCreator is called.
			foreach (var values in records)
			{
				var value1 = (V1) values[0];
				var value2 = (V2) values[1];
				var value3 = (V3) values[2];
				var value4 = (V4) values[3];
				var value5 = (V5) values[4];
				yield return
					typeCreator(value1, value2, value3, value4, value5);
			}
		}

		private IEnumerable<T> ProjectRecords<V1, V2, V3, V4, V5, V6, T>(IEnumerable<object[]> records,
		                                                                    Func<V1, V2, V3, V4, V5, V6, T> typeCreator)
		{
			// Same positional casts for six values, indexes 0 through 5.
			foreach (var values in records)
			{
				var value1 = (V1) values[0];
				var value2 = (V2) values[1];
				var value3 = (V3) values[2];
				var value4 = (V4) values[3];
				var value5 = (V5) values[4];
				var value6 = (V6) values[5];
				yield return
					typeCreator(value1, value2, value3, value4, value5, value6);
			}
		}

		private IEnumerable<T> ProjectRecords<V1, V2, V3, V4, V5, V6, V7, T>(IEnumerable<object[]> records,
		                                                                        Func<V1, V2, V3, V4, V5, V6, V7, T> typeCreator)
		{
			// Same positional casts for seven values, indexes 0 through 6.
			foreach (var values in records)
			{
				var value1 = (V1) values[0];
				var value2 = (V2) values[1];
				var value3 = (V3) values[2];
				var value4 = (V4) values[3];
				var value5 = (V5) values[4];
				var value6 = (V6) values[5];
				var value7 = (V7) values[6];
				yield return
					typeCreator(value1, value2, value3, value4, value5, value6, value7);
			}
		}

		private IEnumerable<T> ProjectRecords<V1, V2, V3, V4, V5, V6, V7, V8, T>(IEnumerable<object[]> records,
		                                                                            Func<V1, V2, V3, V4, V5, V6, V7, V8, T>
		                                                                            	typeCreator)
		{
			// Reads indexes 0 through 7, the last case handled by a typed overload; an empty
			// result yields no items and never calls typeCreator.
			foreach (var values in records)
			{
				var value1 = (V1) values[0];
				var value2 = (V2) values[1];
				var value3 = (V3) values[2];
				var value4 = (V4) values[3];
				var value5 = (V5) values[4];
				var value6 = (V6) values[5];
				var value7 = (V7) values[6];
				var value8 = (V8) values[7];
				yield return
					typeCreator(value1, value2, value3, value4, value5, value6, value7, value8);
			}
		}

		#endregion
	}
}
