/*
 * Wraps an export service's asynchronous exports and projections of one table's records. It turns
 * the service's shared per-row events into this object's own events, each carrying the caller's
 * user state. Every public method creates a fresh Guid and stores the user state under it. It then
 * subscribes a lambda that captures that Guid, starts the service call with the same Guid, and
 * returns a continuation that unsubscribes and drops the state. The private handlers ignore rows
 * whose id differs from the captured one or whose state is gone, then raise the matching public
 * event.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.Services;

#endregion

namespace JalvoNix.SDK.Core.Internal
{
  /// <summary>
  /// Every lambda subscribed to a service event sees every row that event carries, so the id check
  /// in the handlers is what stops operations on one instance from receiving each other's rows.
  /// </summary>
  public class TableExporter : ITableExporter
  {
    private readonly ISDKExportService _sdkExportService;
    private readonly ISDKService _sdkService;

    /// <summary>
    /// Assigned only in the constructor; every service call and GetLeafAttributeKeys read it.
    /// </summary>
    private InfoscapeKey _infoscapeKey;

    /// <summary>
    /// Maps each running operation's Guid to the caller's userState, which may be null. The calling
    /// thread adds entries, continuations remove them and service event callbacks read them, so
    /// every access takes a lock on the dictionary itself.
    /// </summary>
    private readonly Dictionary<Guid, object> _userStates = new Dictionary<Guid, object>();


    public TableExporter(InfoscapeKey infoscapeKey, ISDKExportService sdkExportService, ISDKService sdkService)
    {
      _infoscapeKey = infoscapeKey;
      _sdkExportService = sdkExportService;
      _sdkService = sdkService;
    }

    #region ITableExporter Members

    /// <summary>
    /// Raised once per row that ExportRecords receives.
    /// </summary>
    public event EventHandler<ExportObjectRecordsEventArgs> RecordExported;
    /// <summary>
    /// Raised once per row that ExportSelectedRecords receives.
    /// </summary>
    public event EventHandler<ExportObjectRecordsEventArgs> SelectedRecordExported;
    /// <summary>
    /// Raised once per row that ExportQualifiedRecords receives.
    /// </summary>
    public event EventHandler<ExportObjectRecordsEventArgs> QualifiedRecordExported;

    /// <summary>
    /// Raised per row of ProjectRecordsAsObjectArray; StringRecordProjected is the same for
    /// ProjectRecordsAsStringArray.
    /// </summary>
    public event EventHandler<ObjectRecordsEventArgs> ObjectRecordProjected;
    public event EventHandler<StringRecordsEventArgs> StringRecordProjected;

    /// <summary>
    /// Raised by both overloads of ExportRecordsAsObjectArray; StringRecordExported serves both
    /// ExportRecordsAsStringArray overloads.
    /// </summary>
    public event EventHandler<ObjectRecordsEventArgs> ObjectRecordExported;
    public event EventHandler<StringRecordsEventArgs> StringRecordExported;

    /// <summary>
    /// Exports all records of the table and routes each row to RecordExported along with userState.
    /// The returned task ends after the cleanup in its continuation.
    /// </summary>
    public Task ExportRecords(object userState = null)
    {
      var exportId = Guid.NewGuid();
      // The state is stored before subscribing and starting, so the first row already finds it.
      lock (_userStates) _userStates.Add(exportId, userState);
      Action<InfoscapeKey, Guid, object[]> action = (infoscapeKey, id, values)
        => SdkExportServiceObjectRecordExported(infoscapeKey, id, values, exportId);

      // Subscribing before the service call matters: rows raised before this line would never
      // reach the handler.
      _sdkExportService.ObjectRecordExported += action;
      Task t = _sdkExportService.ExportObjectRecords(_infoscapeKey, exportId);
      // The continuation runs whether the export completed, faulted or was cancelled, so the
      // subscription and the stored state are always released; it only finishes after that
      // cleanup, not when the last row arrives, and then passes on the export's fault.
      return t.ContinueWith(st =>
      {
        _sdkExportService.ObjectRecordExported -= action;
        lock (_userStates) _userStates.Remove(exportId);
        st.GetAwaiter().GetResult();
      })
        ;
    }

    /// <summary>
    /// Same sequence as ExportRecords, but calls ExportSelectedObjectRecords and routes rows to
    /// SelectedRecordExported. It listens on the same service event, so rows of other running
    /// exports also reach its lambda and are filtered by id.
    /// </summary>
    public Task ExportSelectedRecords(object userState = null)
    {
      var exportId = Guid.NewGuid();
      lock (_userStates) _userStates.Add(exportId, userState);
      Action<InfoscapeKey, Guid, object[]> action = (infoscapeKey, id, values)
        => SdkExportServiceSelectedObjectRecordExported(infoscapeKey, id, values, exportId);

      _sdkExportService.ObjectRecordExported += action;
      Task t = _sdkExportService.ExportSelectedObjectRecords(_infoscapeKey, exportId);
      return t.ContinueWith(st =>
      {
        _sdkExportService.ObjectRecordExported -= action;
        lock (_userStates) _userStates.Remove(exportId);
        st.GetAwaiter().GetResult();
      })
        ;
    }

    /// <summary>
    /// Same sequence as ExportRecords, but calls ExportQualifiedObjectRecords and routes rows to
    /// QualifiedRecordExported.
    /// </summary>
    public Task ExportQualifiedRecords(object userState = null)
    {
      var exportId = Guid.NewGuid();
      lock (_userStates) _userStates.Add(exportId, userState);
      Action<InfoscapeKey, Guid, object[]> action = (infoscapeKey, id, values)
        => SdkExportServiceQualifiedObjectRecordExported(infoscapeKey, id, values, exportId);

      _sdkExportService.ObjectRecordExported += action;
      Task t = _sdkExportService.ExportQualifiedObjectRecords(_infoscapeKey, exportId);
      return t.ContinueWith(st =>
      {
        _sdkExportService.ObjectRecordExported -= action;
        lock (_userStates) _userStates.Remove(exportId);
        st.GetAwaiter().GetResult();
      })
        ;
    }

    /// <summary>
    /// Exports every non-group attribute of the table as object rows, limited by recordChoiceType.
    /// The rows surface through ObjectRecordExported.
    /// </summary>
    public Task ExportRecordsAsObjectArray(RecordChoiceType recordChoiceType, object userState = null)
    {
      var exportId = Guid.NewGuid();
      lock (_userStates) _userStates.Add(exportId, userState);
      Action<InfoscapeKey, Guid, object[]> action = (infoscapeKey, id, values)
        => SdkExportServiceObjectRecordExportedEventHandler(infoscapeKey, id, values, exportId);

      _sdkExportService.ObjectRecordExported += action;
      // Runs after the subscription and state are in place and blocks the calling thread until the
      // attribute list is loaded.
      IEnumerable<AttributeKey> attributeKeys = GetLeafAttributeKeys();
      Task t = _sdkExportService.ExportPartialObjectRecords(_infoscapeKey, attributeKeys, recordChoiceType, exportId);
      return t.ContinueWith(st =>
      {
        _sdkExportService.ObjectRecordExported -= action;
        lock (_userStates) _userStates.Remove(exportId);
        st.GetAwaiter().GetResult();
      })
        ;
    }

    /// <summary>
    /// Like the overload above, but the caller chooses the attributes, and their keys are sent in
    /// the given order.
    /// </summary>
    public Task ExportRecordsAsObjectArray(IEnumerable<ILeafAttribute> attributes, RecordChoiceType recordChoiceType,
      object userState = null)
    {
      var exportId = Guid.NewGuid();
      lock (_userStates) _userStates.Add(exportId, userState);
      Action<InfoscapeKey, Guid, object[]> action = (infoscapeKey, id, values)
        => SdkExportServiceObjectRecordExportedEventHandler(infoscapeKey, id, values, exportId);

      _sdkExportService.ObjectRecordExported += action;
      // Select is deferred, so the attributes are read only when the service enumerates the keys,
      // not here.
      IEnumerable<AttributeKey> attributeKeys = attributes.Select(x => x.AttributeKey);
      Task t = _sdkExportService.ExportPartialObjectRecords(_infoscapeKey, attributeKeys, recordChoiceType, exportId);
      return t.ContinueWith(st =>
      {
        _sdkExportService.ObjectRecordExported -= action;
        lock (_userStates) _userStates.Remove(exportId);
        st.GetAwaiter().GetResult();
      })
        ;
    }

    /// <summary>
    /// String-row counterpart of ExportRecordsAsObjectArray. It subscribes to the service's
    /// StringRecordExported instead, so its rows never mix with object-row exports.
    /// </summary>
    public Task ExportRecordsAsStringArray(RecordChoiceType recordChoiceType, object userState = null)
    {
      var exportId = Guid.NewGuid();
      lock (_userStates) _userStates.Add(exportId, userState);
      Action<InfoscapeKey, Guid, string[]> action = (infoscapeKey, id, values)
        => SdkExportServiceStringRecordExportedEventHandler(infoscapeKey, id, values, exportId);

      _sdkExportService.StringRecordExported += action;
      IEnumerable<AttributeKey> attributeKeys = GetLeafAttributeKeys();
      Task t = _sdkExportService.ExportPartialStringRecords(_infoscapeKey, attributeKeys, recordChoiceType, exportId);
      return t.ContinueWith(st =>
      {
        _sdkExportService.StringRecordExported -= action;
        lock (_userStates) _userStates.Remove(exportId);
        st.GetAwaiter().GetResult();
      })
        ;
    }

    public Task ExportRecordsAsStringArray(IEnumerable<ILeafAttribute> attributes, RecordChoiceType recordChoiceType,
      object userState = null)
    {
      var exportId = Guid.NewGuid();
      lock (_userStates) _userStates.Add(exportId, userState);
      Action<InfoscapeKey, Guid, string[]> action = (infoscapeKey, id, values)
        => SdkExportServiceStringRecordExportedEventHandler(infoscapeKey, id, values, exportId);

      _sdkExportService.StringRecordExported += action;
      IEnumerable<AttributeKey> attributeKeys = attributes.Select(x => x.AttributeKey);
      Task t = _sdkExportService.ExportPartialStringRecords(_infoscapeKey, attributeKeys, recordChoiceType, exportId);
      return t.ContinueWith(st =>
      {
        _sdkExportService.StringRecordExported -= action;
        lock (_userStates) _userStates.Remove(exportId);
        st.GetAwaiter().GetResult();
      })
        ;
    }

    /// <summary>
    /// Projection rather than export: rows arrive through the service's ObjectRecordProjected event
    /// and surface as ObjectRecordProjected. The Guid plays the same routing role as an export id.
    /// </summary>
    public Task ProjectRecordsAsObjectArray(IEnumerable<ILeafAttribute> attributes, RecordChoiceType recordChoiceType,
      object userState = null)
    {
      var projectionId = Guid.NewGuid();
      lock (_userStates) _userStates.Add(projectionId, userState);
      Action<InfoscapeKey, Guid, object[]> action = (infoscapeKey, id, values)
        => SdkExportServiceObjectRecordProjectedEventHandler(infoscapeKey, id, values, projectionId);

      _sdkExportService.ObjectRecordProjected += action;
      IEnumerable<AttributeKey> attributeKeys = attributes.Select(x => x.AttributeKey);
      Task p = _sdkExportService.GetObjectArrayProjection(_infoscapeKey, attributeKeys, recordChoiceType, projectionId);
      return p.ContinueWith(pt =>
      {
        _sdkExportService.ObjectRecordProjected -= action;
        lock (_userStates) _userStates.Remove(projectionId);
        pt.GetAwaiter().GetResult();
      })
        ;
    }

    /// <summary>
    /// String counterpart of ProjectRecordsAsObjectArray, paired through StringRecordProjected on
    /// both sides.
    /// </summary>
    public Task ProjectRecordsAsStringArray(IEnumerable<ILeafAttribute> attributes, RecordChoiceType recordChoiceType,
      object userState = null)
    {
      var projectionId = Guid.NewGuid();
      lock (_userStates) _userStates.Add(projectionId, userState);
      Action<InfoscapeKey, Guid, string[]> action = (infoscapeKey, id, values)
        => SdkExportServiceStringRecordProjectedEventHandler(infoscapeKey, id, values, projectionId);

      _sdkExportService.StringRecordProjected += action;
      IEnumerable<AttributeKey> attributeKeys = attributes.Select(x => x.AttributeKey);
      Task p = _sdkExportService.GetStringArrayProjection(_infoscapeKey, attributeKeys, recordChoiceType, projectionId);
      return p.ContinueWith(pt =>
      {
        _sdkExportService.StringRecordProjected -= action;
        lock (_userStates) _userStates.Remove(projectionId);
        pt.GetAwaiter().GetResult();
      }
      );
    }

    #endregion

    /// <summary>
    /// Runs for every row the service's ObjectRecordExported raises while ExportRecords is running,
    /// whatever operation it belongs to.
    /// </summary>
    private void SdkExportServiceObjectRecordExported(InfoscapeKey infoscapeKey, Guid exportId, object[] values,
      Guid origExportId)
    {
      // Example: with exports A and B both running, a row for B reaches A's lambda with exportId B
      // and origExportId A, and is dropped here.
      if (exportId != origExportId)
      {
        return;
      }

      object us;
      lock (_userStates)
      {
        // A missing entry means the continuation has already removed the state, so a row arriving
        // after cleanup is dropped. TryGetValue is used because a stored null userState is still a
        // valid entry.
        if (!_userStates.TryGetValue(exportId, out us))
        {
          return;
        }
      }

      // Rows are raised only when someone subscribes to this event.
      var handler = RecordExported;
      if (handler != null)
      {
        // The handler runs outside the lock, so a slow subscriber does not hold up adds, removes
        // or lookups for other operations.
        handler(this, new ExportObjectRecordsEventArgs(values, us));
      }
    }

    /// <summary>
    /// Same filtering as SdkExportServiceObjectRecordExported, used by ExportSelectedRecords and
    /// raising SelectedRecordExported.
    /// </summary>
    private void SdkExportServiceSelectedObjectRecordExported(InfoscapeKey infoscapeKey, Guid exportId,
      object[] values, Guid origExportId)
    {
      if (exportId != origExportId)
      {
        return;
      }

      object us;
      lock (_userStates)
      {
        if (!_userStates.TryGetValue(exportId, out us))
        {
          return;
        }
      }

      var handler = SelectedRecordExported;
      if (handler != null)
      {
        handler(this, new ExportObjectRecordsEventArgs(values, us));
      }
    }

    /// <summary>
    /// Same filtering, used by ExportQualifiedRecords and raising QualifiedRecordExported.
    /// </summary>
    private void SdkExportServiceQualifiedObjectRecordExported(InfoscapeKey infoscapeKey, Guid exportId,
      object[] values, Guid origExportId)
    {
      if (exportId != origExportId)
      {
        return;
      }

      object us;
      lock (_userStates)
      {
        if (!_userStates.TryGetValue(exportId, out us))
        {
          return;
        }
      }

      var handler = QualifiedRecordExported;
      if (handler != null)
      {
        handler(this, new ExportObjectRecordsEventArgs(values, us));
      }
    }

    /// <summary>
    /// Shared by both ExportRecordsAsObjectArray overloads; each subscription captures its own id.
    /// </summary>
    private void SdkExportServiceObjectRecordExportedEventHandler(InfoscapeKey infoscapeKey, Guid exportId,
      object[] values, Guid origExportId)
    {
      if (exportId != origExportId)
      {
        return;
      }

      object us;
      lock (_userStates)
      {
        if (!_userStates.TryGetValue(exportId, out us))
        {
          return;
        }
      }

      var handler = ObjectRecordExported;
      if (handler != null)
      {
        handler(this, new ObjectRecordsEventArgs(values, us));
      }
    }

    /// <summary>
    /// Shared by both ExportRecordsAsStringArray overloads, receiving string rows from the
    /// service's StringRecordExported.
    /// </summary>
    private void SdkExportServiceStringRecordExportedEventHandler(InfoscapeKey infoscapeKey, Guid exportId,
      string[] values, Guid origExportId)
    {
      if (exportId != origExportId)
      {
        return;
      }

      object us;
      lock (_userStates)
      {
        if (!_userStates.TryGetValue(exportId, out us))
        {
          return;
        }
      }

      var handler = StringRecordExported;
      if (handler != null)
      {
        handler(this, new StringRecordsEventArgs(values, us));
      }
    }


    /// <summary>
    /// Filters projected object rows by projection id, then raises ObjectRecordProjected with the
    /// stored state.
    /// </summary>
    private void SdkExportServiceObjectRecordProjectedEventHandler(InfoscapeKey infoscapeKey, Guid projectionId,
      object[] values, Guid origProjectionId)
    {
      if (projectionId != origProjectionId)
      {
        return;
      }

      object us;
      lock (_userStates)
      {
        if (!_userStates.TryGetValue(projectionId, out us))
        {
          return;
        }
      }

      var handler = ObjectRecordProjected;
      if (handler != null)
      {
        handler(this, new ObjectRecordsEventArgs(values, us));
      }
    }

    /// <summary>
    /// Filters projected string rows by projection id, then raises StringRecordProjected.
    /// </summary>
    private void SdkExportServiceStringRecordProjectedEventHandler(InfoscapeKey infoscapeKey, Guid projectionId,
      string[] values, Guid origProjectionId)
    {
      if (projectionId != origProjectionId)
      {
        return;
      }

      object us;
      lock (_userStates)
      {
        if (!_userStates.TryGetValue(projectionId, out us))
        {
          return;
        }
      }

      var handler = StringRecordProjected;
      if (handler != null)
      {
        handler(this, new StringRecordsEventArgs(values, us));
      }
    }

    /// <summary>
    /// Loads the attributes of the table named by the infoscape key and keeps only those that are
    /// not groups. It blocks on the service task via Result, which wraps any failure in an
    /// AggregateException.
    /// </summary>
    private IEnumerable<AttributeKey> GetLeafAttributeKeys()
    {
      var result = _sdkService.GetAttributes(_infoscapeKey.TableKey).Result;
      // Lazy query: the IsGroup filter runs each time the returned sequence is enumerated.
      IEnumerable<AttributeKey> attributeKeys = result.Where(a => !a.IsGroup).Select(x => x.Key);
      return attributeKeys;
    }
  }
}
