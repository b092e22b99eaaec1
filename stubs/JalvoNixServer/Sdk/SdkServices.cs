// Part of the stand-in for the analysis server: the SDK services (ISDKService, ISDKImportService,
// ISDKRecordService, ISDKSelectionService, ISDKZoomService, ISDKSearchService, ISDKExportService,
// ISDKNotificationService) and the main window layout of ILayoutService, answered from an
// in-memory SdkStore. Event messages (notifications, exported rows) go out before the response
// of the request that caused them; a request that fails is answered with a ResponseErrorMessage.
using System;
using System.Collections.Generic;
using System.Linq;
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.DataObjects;
using JalvoNix.Infrastructure.Expressions;
using JalvoNix.Infrastructure.MessageBus.Messages;

namespace JalvoNixServer.Sdk
{
    public static class SdkServices
    {
        /// <summary>Registers the handlers of the SDK services, each server with a store of its own.</summary>
        public static void Register(ServerHost host)
        {
            var store = new SdkStore();
            RegisterTables(host, store);
            RegisterImport(host, store);
            RegisterRecords(host, store);
            RegisterSelectionZoomSearch(host, store);
            RegisterExport(host, store);
            host.Handle<ILayoutService_SetMainWindowLayoutRequest>((m, s) => Locked(store, () =>
            {
                store.MainWindowLayout = m.MainWindowLayoutDto;
                return new ILayoutService_SetMainWindowLayoutResponse();
            }));
            host.Handle<ILayoutService_GetMainWindowLayoutRequest>((m, s) => Locked(store, () =>
                new ILayoutService_GetMainWindowLayoutResponse { Result = store.MainWindowLayout }));
        }

        private static Response Locked(SdkStore store, Func<Response> answer)
        {
            lock (store.SyncRoot)
                return answer();
        }

        private static void RegisterTables(ServerHost host, SdkStore store)
        {
            host.Handle<ISDKService_CreateTableRequest>((m, s) => Locked(store, () =>
                new ISDKService_CreateTableResponse { Result = store.CreateTable(m.TableName, m.Description, m.TableClass, m.TableKeyGuid) }));
            host.Handle<ISDKService_RemoveTableRequest>((m, s) => Locked(store, () =>
            {
                store.RemoveTable(m.TableKey);
                return new ISDKService_RemoveTableResponse();
            }));
            host.Handle<ISDKService_GetTableClassesRequest>((m, s) => Locked(store, () =>
                new ISDKService_GetTableClassesResponse { Result = store.Tables.Select(t => t.TableClass).Where(c => !string.IsNullOrEmpty(c)).Distinct().ToList() }));
            host.Handle<ISDKService_GetTablesRequest>((m, s) => Locked(store, () =>
                new ISDKService_GetTablesResponse
                {
                    Result = store.Tables.Select(t => new TableDto
                    {
                        TableKey = t.Key,
                        Name = t.Name,
                        Description = t.Description,
                        TableClass = t.TableClass,
                        PublicationTimestamp = t.PublicationTimestamp
                    }).ToList()
                }));
            host.Handle<ISDKService_GetAttributesRequest>((m, s) => Locked(store, () =>
                new ISDKService_GetAttributesResponse
                {
                    Result = store.Table(m.TableKey).Attributes.Select(a => new AttributeDto
                    {
                        Key = a.Key,
                        Name = a.Name,
                        IsGroup = a.Kind == SdkAttributeKind.Group,
                        Parent = a.Parent,
                        LinkSource = a.LinkSource,
                        FormatDataType = a.Kind == SdkAttributeKind.Group ? (FormatDataType?)null : a.Kind == SdkAttributeKind.Linked ? FormatDataType.String : a.Type
                    }).ToList()
                }));
            host.Handle<ISDKService_CreateInfoscapeRequest>((m, s) => Locked(store, () =>
            {
                var infoscape = new SdkInfoscape { Key = new InfoscapeKey(Guid.NewGuid(), m.TableKey), Table = store.Table(m.TableKey) };
                store.Infoscapes.Add(infoscape.Key, infoscape);
                return new ISDKService_CreateInfoscapeResponse { Result = infoscape.Key };
            }));
            host.Handle<ISDKService_RemoveInfoscapeRequest>((m, s) => Locked(store, () =>
            {
                store.Infoscapes.Remove(store.Infoscape(m.InfoscapeKey).Key);
                return new ISDKService_RemoveInfoscapeResponse();
            }));
            host.Handle<ISDKService_GetRecordCountRequest>((m, s) => Locked(store, () =>
                new ISDKService_GetRecordCountResponse { Result = store.Infoscape(m.InfoscapeKey).Table.Records.Count }));
            host.Handle<ISDKService_GetQualifiedRecordCountRequest>((m, s) => Locked(store, () =>
                new ISDKService_GetQualifiedRecordCountResponse { Result = store.Infoscape(m.InfoscapeKey).Qualified().Count }));
            host.Handle<ISDKService_GetSelectedRecordCountRequest>((m, s) => Locked(store, () =>
                new ISDKService_GetSelectedRecordCountResponse { Result = store.Infoscape(m.InfoscapeKey).SelectedRecords().Count }));
        }

        private static void RegisterImport(ServerHost host, SdkStore store)
        {
            host.Handle<ISDKImportService_CreateAttributeRequest>((m, s) => Locked(store, () =>
                new ISDKImportService_CreateAttributeResponse
                {
                    Result = store.AddAttribute(m.TableKey, new SdkAttribute { Name = m.Name, Kind = SdkAttributeKind.Data, Type = m.Type, EstimateFormat = m.EstimateFormat, Parent = m.Parent }, m.ReferenceGuid)
                }));
            host.Handle<ISDKImportService_CreateFormattedAttributeRequest>((m, s) => Locked(store, () =>
                new ISDKImportService_CreateFormattedAttributeResponse
                {
                    Result = store.AddAttribute(m.TableKey, new SdkAttribute { Name = m.Name, Kind = SdkAttributeKind.Data, Type = m.FormatDto.FormatDataType, Format = m.FormatDto, Parent = m.Parent }, m.ReferenceGuid)
                }));
            host.Handle<ISDKImportService_CreateAttributeGroupRequest>((m, s) => Locked(store, () =>
                new ISDKImportService_CreateAttributeGroupResponse
                {
                    Result = store.AddAttribute(m.TableKey, new SdkAttribute { Name = m.Name, Kind = SdkAttributeKind.Group, Parent = m.Parent }, m.ReferenceGuid)
                }));
            host.Handle<ISDKImportService_CreateLinkedAttributeRequest>((m, s) => Locked(store, () =>
            {
                if (!m.Source.HasValue)
                    throw new ArgumentException(string.Format("The linked attribute {0} has no source.", m.Name));
                return new ISDKImportService_CreateLinkedAttributeResponse
                {
                    Result = store.AddAttribute(m.TableKey, new SdkAttribute { Name = m.Name, Kind = SdkAttributeKind.Linked, Type = FormatDataType.String, Format = m.Format, LinkSource = m.Source, Parent = m.Parent }, m.ReferenceGuid)
                };
            }));
            host.Handle<ISDKImportService_CreateSummaryAttributeRequest>((m, s) => Locked(store, () =>
                new ISDKImportService_CreateSummaryAttributeResponse
                {
                    Result = store.AddAttribute(m.TableKey, new SdkAttribute { Name = m.Name, Kind = SdkAttributeKind.Summary, Type = m.Format.FormatDataType, Format = m.Format, Summary = m.Parameters, Parent = m.Parent }, m.ReferenceGuid)
                }));
            host.Handle<ISDKImportService_CreateFormulaAttributeRequest>((m, s) => Locked(store, () =>
                new ISDKImportService_CreateFormulaAttributeResponse
                {
                    Result = store.AddAttribute(m.TableKey, new SdkAttribute { Name = m.Name, Kind = SdkAttributeKind.Formula, Type = m.Format.FormatDataType, Format = m.Format, Formula = m.FormulaParametersDto.Formula, Parent = m.Parent }, m.ReferenceGuid)
                }));
            host.Handle<ISDKImportService_CreateCoupledGroupRequest>((m, s) => Locked(store, () =>
            {
                SdkTable table = store.Table(m.TableKey);
                foreach (AttributeKey coupled in m.CoupledAttributes)
                    table.Attribute(coupled);
                return new ISDKImportService_CreateCoupledGroupResponse();
            }));
            host.Handle<ISDKImportService_SetDerivedAttributeReferences1Request>((m, s) => Locked(store, () =>
            {
                SetReferences(store, m.DerivedAttribute, m.SourceAttribute, null, new[] { m.SourceAttribute });
                return new ISDKImportService_SetDerivedAttributeReferences1Response();
            }));
            host.Handle<ISDKImportService_SetDerivedAttributeReferences2Request>((m, s) => Locked(store, () =>
            {
                SetReferences(store, m.DerivedAttribute, m.SourceAttribute, m.PerAttribute, new[] { m.SourceAttribute, m.PerAttribute });
                return new ISDKImportService_SetDerivedAttributeReferences2Response();
            }));
            host.Handle<ISDKImportService_SetDerivedAttributeReferences3Request>((m, s) => Locked(store, () =>
            {
                SetReferences(store, m.DerivedAttribute, null, null, m.ReferencedAttributeKeys);
                return new ISDKImportService_SetDerivedAttributeReferences3Response();
            }));
            host.Handle<ISDKImportService_SetFormulaAlwaysToComputeRequest>((m, s) => Locked(store, () =>
            {
                SdkAttribute derived = store.Attribute(m.DerivedAttribute);
                if (derived.Kind != SdkAttributeKind.Formula)
                    throw new ArgumentException(string.Format("The attribute {0} has no formula.", derived.Name));
                return new ISDKImportService_SetFormulaAlwaysToComputeResponse();
            }));
            host.Handle<ISDKImportService_AddRecordsRequest>((m, s) => Locked(store, () =>
            {
                SdkTable table = store.Table(m.TableKey);
                table.Records.AddRange(store.ToRecords(table, m.Records));
                return new ISDKImportService_AddRecordsResponse();
            }));
            host.Handle<ISDKImportService_InitializeTableRequest>((m, s) => Locked(store, () =>
            {
                store.InitializeTable(m.TableKey);
                return new ISDKImportService_InitializeTableResponse();
            }));
        }

        /// <summary>
        /// A derived attribute's references: a summary takes its source (and per attribute) from
        /// them; every referenced attribute must be of the derived attribute's table.
        /// </summary>
        private static void SetReferences(SdkStore store, AttributeKey derivedKey, AttributeKey? source, AttributeKey? per, IList<AttributeKey> references)
        {
            SdkAttribute derived = store.Attribute(derivedKey);
            SdkTable table = store.Tables.First(t => t.Attributes.Contains(derived));
            if (derived.Kind == SdkAttributeKind.Data || derived.Kind == SdkAttributeKind.Group)
                throw new ArgumentException(string.Format("The attribute {0} is not derived.", derived.Name));
            foreach (AttributeKey reference in references)
                table.Attribute(reference);
            if (derived.Kind == SdkAttributeKind.Summary && source.HasValue)
            {
                derived.Summary.SourceAttribute = source.Value;
                derived.Summary.PerAttribute = per;
            }
            if (derived.Kind == SdkAttributeKind.Linked && source.HasValue)
                derived.LinkSource = source;
        }

        private static void RegisterRecords(ServerHost host, SdkStore store)
        {
            host.Handle<ISDKRecordService_InsertRecordsRequest>((m, s) => Locked(store, () =>
            {
                SdkTable table = store.Table(m.TableKey);
                table.Records.AddRange(store.ToRecords(table, m.Records));
                return new ISDKRecordService_InsertRecordsResponse();
            }));
            host.Handle<ISDKRecordService_UpdateRecordsRequest>((m, s) => Locked(store, () =>
            {
                store.UpdateRecords(m.TableKey, m.Condition, m.Assigments);
                return new ISDKRecordService_UpdateRecordsResponse();
            }));
            host.Handle<ISDKRecordService_DeleteRecordsRequest>((m, s) => Locked(store, () =>
            {
                store.DeleteRecords(m.TableKey, m.Condition);
                return new ISDKRecordService_DeleteRecordsResponse();
            }));
        }

        /// <summary>
        /// A request on an infoscape: its failure is also told to the infoscape's Error
        /// notification before the ResponseErrorMessage goes out.
        /// </summary>
        private static void OnInfoscape<TRequest>(ServerHost host, SdkStore store, Func<TRequest, InfoscapeKey> key, Func<TRequest, ServerSession, SdkInfoscape, Response> answer)
            where TRequest : Request
        {
            host.Handle<TRequest>((m, s) =>
            {
                try
                {
                    lock (store.SyncRoot)
                        return answer(m, s, store.Infoscape(key(m)));
                }
                catch (Exception ex)
                {
                    s.Push(new ISDKNotificationService_ErrorEventMessage { Arg1 = key(m), Arg2 = ex.Message });
                    throw;
                }
            });
        }

        /// <summary>
        /// Changes the zoom restrictions, then tells the zoom, the restriction states that changed,
        /// and a warning when no record is left.
        /// </summary>
        private static void Zoom(ServerSession session, SdkInfoscape infoscape, ZoomType zoomType, Action change)
        {
            Dictionary<AttributeKey, AttributeRestrictionState> before = infoscape.RestrictionStates();
            change();
            Dictionary<AttributeKey, AttributeRestrictionState> after = infoscape.RestrictionStates();
            session.Push(new ISDKNotificationService_ZoomedEventMessage { Arg1 = infoscape.Key, Arg2 = zoomType });
            PushRestrictionStates(session, infoscape, before, after);
            if (infoscape.Qualified().Count == 0)
                session.Push(new ISDKNotificationService_WarningEventMessage { Arg1 = infoscape.Key, Arg2 = "The zoom leaves no records." });
        }

        private static void PushRestrictionStates(ServerSession session, SdkInfoscape infoscape, Dictionary<AttributeKey, AttributeRestrictionState> before, Dictionary<AttributeKey, AttributeRestrictionState> after)
        {
            List<AttributeRestrictionStateDto> changed = after.Where(state => before[state.Key] != state.Value)
                .Select(state => new AttributeRestrictionStateDto { AttributeKey = state.Key, AttributeRestrictionState = state.Value })
                .ToList();
            if (changed.Count > 0)
                session.Push(new ISDKNotificationService_AttributeRestrictionStatesChangedEventMessage { Arg1 = infoscape.Key, Arg2 = changed });
        }

        private static void SelectionChanged(ServerSession session, SdkInfoscape infoscape, IList<AttributeKey> attributes)
        {
            session.Push(new ISDKNotificationService_SelectionChangedEventMessage { Obj = infoscape.Key });
            session.Push(new ISDKNotificationService_AttributeSelectionChangedEventMessage { Arg1 = infoscape.Key, Arg2 = attributes });
        }

        private static void RegisterSelectionZoomSearch(ServerHost host, SdkStore store)
        {
            OnInfoscape<ISDKSelectionService_SelectRequest>(host, store, m => m.InfoscapeKey, (m, s, infoscape) =>
            {
                infoscape.Table.Attribute(m.AttributeKey);
                List<SdkRecord> selected = infoscape.Qualified().Where(r => infoscape.Table.Matches(m.Condition, r)).ToList();
                infoscape.Selected.Clear();
                infoscape.Selected.UnionWith(selected);
                SelectionChanged(s, infoscape, new List<AttributeKey> { m.AttributeKey });
                return new ISDKSelectionService_SelectResponse();
            });
            OnInfoscape<ISDKSelectionService_ClearSelectionRequest>(host, store, m => m.InfoscapeKey, (m, s, infoscape) =>
            {
                infoscape.Selected.Clear();
                SelectionChanged(s, infoscape, new List<AttributeKey>());
                return new ISDKSelectionService_ClearSelectionResponse();
            });
            OnInfoscape<ISDKZoomService_ZoomInRequest>(host, store, m => m.InfoscapeKey, (m, s, infoscape) =>
            {
                infoscape.Table.Attribute(m.AttributeKey);
                Zoom(s, infoscape, ZoomType.ZoomIn, () => infoscape.Restrictions.Add(new SdkRestriction { Attribute = m.AttributeKey, Condition = m.Condition }));
                return new ISDKZoomService_ZoomInResponse();
            });
            OnInfoscape<ISDKZoomService_ZoomExcludeRequest>(host, store, m => m.InfoscapeKey, (m, s, infoscape) =>
            {
                infoscape.Table.Attribute(m.AttributeKey);
                Zoom(s, infoscape, ZoomType.ZoomExclude, () => infoscape.Restrictions.Add(new SdkRestriction { Attribute = m.AttributeKey, Condition = m.Condition, Exclude = true }));
                return new ISDKZoomService_ZoomExcludeResponse();
            });
            OnInfoscape<ISDKZoomService_ZoomOutRequest>(host, store, m => m.InfoscapeKey, (m, s, infoscape) =>
            {
                List<AttributeKey> keys = (m.AttributeKeys ?? new AttributeKey[0]).ToList();
                Zoom(s, infoscape, ZoomType.ZoomOut, () => infoscape.Restrictions.RemoveAll(r => keys.Count == 0 || keys.Contains(r.Attribute)));
                return new ISDKZoomService_ZoomOutResponse();
            });
            OnInfoscape<ISDKZoomService_ResetRequest>(host, store, m => m.InfoscapeKey, (m, s, infoscape) =>
            {
                Dictionary<AttributeKey, AttributeRestrictionState> before = infoscape.RestrictionStates();
                infoscape.Restrictions.Clear();
                infoscape.Selected.Clear();
                s.Push(new ISDKNotificationService_ResettedEventMessage { Obj = infoscape.Key });
                PushRestrictionStates(s, infoscape, before, infoscape.RestrictionStates());
                return new ISDKZoomService_ResetResponse();
            });
            OnInfoscape<ISDKSearchService_SearchRequest>(host, store, m => m.InfoscapeKey, (m, s, infoscape) =>
                new ISDKSearchService_SearchResponse { Result = Search(s, store, infoscape, m.SearchText, false, m.SearchOptions, m.IgnoreCase) });
            OnInfoscape<ISDKSearchService_SearchWithRegExRequest>(host, store, m => m.InfoscapeKey, (m, s, infoscape) =>
                new ISDKSearchService_SearchWithRegExResponse { Result = Search(s, store, infoscape, m.Regex, true, m.SearchOptions, m.IgnoreCase) });
        }

        /// <summary>An empty text or a pattern that is no regular expression is not valid.</summary>
        private static SearchResult Search(ServerSession session, SdkStore store, SdkInfoscape infoscape, string text, bool isRegex, SearchOptions options, bool ignoreCase)
        {
            if (string.IsNullOrEmpty(text))
                return SearchResult.NotValid;
            Func<string, bool> isMatch;
            try
            {
                isMatch = SdkStore.SearchPattern(text, isRegex, options, ignoreCase);
            }
            catch (ArgumentException)
            {
                return SearchResult.NotValid;
            }
            SearchResult result = store.Search(infoscape, isMatch);
            if (result == SearchResult.Succeeded)
                session.Push(new ISDKNotificationService_SelectionChangedEventMessage { Obj = infoscape.Key });
            return result;
        }

        private static void RegisterExport(ServerHost host, SdkStore store)
        {
            OnInfoscape<ISDKExportService_ExportRecordsRequest>(host, store, m => m.InfoscapeKey, (m, s, i) =>
                StringRows(s, i, i.Records(RecordChoiceType.All), null, rows => new ISDKExportService_RecordExportedEventMessage { Arg1 = i.Key, Arg2 = m.ExportId, Arg3 = rows }, new ISDKExportService_ExportRecordsResponse()));
            OnInfoscape<ISDKExportService_ExportQualifiedRecordsRequest>(host, store, m => m.InfoscapeKey, (m, s, i) =>
                StringRows(s, i, i.Records(RecordChoiceType.Qualified), null, rows => new ISDKExportService_RecordExportedEventMessage { Arg1 = i.Key, Arg2 = m.ExportId, Arg3 = rows }, new ISDKExportService_ExportQualifiedRecordsResponse()));
            OnInfoscape<ISDKExportService_ExportSelectedRecordsRequest>(host, store, m => m.InfoscapeKey, (m, s, i) =>
                StringRows(s, i, i.Records(RecordChoiceType.Selected), null, rows => new ISDKExportService_RecordExportedEventMessage { Arg1 = i.Key, Arg2 = m.ExportId, Arg3 = rows }, new ISDKExportService_ExportSelectedRecordsResponse()));
            OnInfoscape<ISDKExportService_ExportObjectRecordsRequest>(host, store, m => m.InfoscapeKey, (m, s, i) =>
                ObjectRows(s, i, i.Records(RecordChoiceType.All), null, rows => new ISDKExportService_ObjectRecordExportedEventMessage { Arg1 = i.Key, Arg2 = m.ExportId, Arg3 = rows }, new ISDKExportService_ExportObjectRecordsResponse()));
            OnInfoscape<ISDKExportService_ExportQualifiedObjectRecordsRequest>(host, store, m => m.InfoscapeKey, (m, s, i) =>
                ObjectRows(s, i, i.Records(RecordChoiceType.Qualified), null, rows => new ISDKExportService_ObjectRecordExportedEventMessage { Arg1 = i.Key, Arg2 = m.ExportId, Arg3 = rows }, new ISDKExportService_ExportQualifiedObjectRecordsResponse()));
            OnInfoscape<ISDKExportService_ExportSelectedObjectRecordsRequest>(host, store, m => m.InfoscapeKey, (m, s, i) =>
                ObjectRows(s, i, i.Records(RecordChoiceType.Selected), null, rows => new ISDKExportService_ObjectRecordExportedEventMessage { Arg1 = i.Key, Arg2 = m.ExportId, Arg3 = rows }, new ISDKExportService_ExportSelectedObjectRecordsResponse()));
            OnInfoscape<ISDKExportService_ExportPartialObjectRecordsRequest>(host, store, m => m.InfoscapeKey, (m, s, i) =>
                ObjectRows(s, i, i.Records(m.RecordChoiceType), m.Attributes, rows => new ISDKExportService_ObjectRecordExportedEventMessage { Arg1 = i.Key, Arg2 = m.ExportId, Arg3 = rows }, new ISDKExportService_ExportPartialObjectRecordsResponse()));
            OnInfoscape<ISDKExportService_ExportPartialStringRecordsRequest>(host, store, m => m.InfoscapeKey, (m, s, i) =>
                StringRows(s, i, i.Records(m.RecordChoiceType), m.Attributes, rows => new ISDKExportService_StringRecordExportedEventMessage { Arg1 = i.Key, Arg2 = m.ExportId, Arg3 = rows }, new ISDKExportService_ExportPartialStringRecordsResponse()));
            OnInfoscape<ISDKExportService_GetObjectArrayProjectionRequest>(host, store, m => m.InfoscapeKey, (m, s, i) =>
                ObjectRows(s, i, i.Records(m.RecordChoiceType), m.AttributeKeys, rows => new ISDKExportService_ObjectRecordProjectedEventMessage { Arg1 = i.Key, Arg2 = m.ProjectionId, Arg3 = rows }, new ISDKExportService_GetObjectArrayProjectionResponse()));
            OnInfoscape<ISDKExportService_GetStringArrayProjectionRequest>(host, store, m => m.InfoscapeKey, (m, s, i) =>
                StringRows(s, i, i.Records(m.RecordChoiceType), m.AttributeKeys, rows => new ISDKExportService_StringRecordProjectedEventMessage { Arg1 = i.Key, Arg2 = m.ProjectionId, Arg3 = rows }, new ISDKExportService_GetStringArrayProjectionResponse()));
            OnInfoscape<ISDKExportService_GetProjectionRequest>(host, store, m => m.InfoscapeKey, (m, s, i) =>
            {
                List<SdkAttribute> attributes = Columns(i, m.AttributeKeys);
                return new ISDKExportService_GetProjectionResponse
                {
                    Result = i.Qualified().Select(r => attributes.Select(a => i.Table.Text(a, r)).ToArray()).ToList()
                };
            });
            OnInfoscape<ISDKExportService_ExportValueListRequest>(host, store, m => m.InfoscapeKey, (m, s, i) =>
            {
                SdkAttribute attribute = Columns(i, new[] { m.AttributeKey }).Single();
                FormatDataType type = attribute.Kind == SdkAttributeKind.Linked ? FormatDataType.String : attribute.Type;
                return new ISDKExportService_ExportValueListResponse
                {
                    Result = i.Qualified().GroupBy(r => i.Table.Text(attribute, r))
                        .Select(g => new { Value = g.Key, Order = SdkValues.Comparable(type, SdkValues.Parse(type, g.Key)), Frequency = g.LongCount() })
                        .OrderBy(v => v.Order, Comparer<IComparable>.Create((a, b) => a == null ? (b == null ? 0 : -1) : b == null ? 1 : SdkValues.Compare(a, b)))
                        .Select(v => new ValueListItemDto { Value = v.Value, Frequency = v.Frequency })
                        .ToList()
                };
            });
        }

        /// <summary>The attributes of an export in the order asked for; none asked for means every data attribute.</summary>
        private static List<SdkAttribute> Columns(SdkInfoscape infoscape, IEnumerable<AttributeKey> keys)
        {
            if (keys == null)
                return infoscape.Table.DataAttributes.ToList();
            List<SdkAttribute> attributes = keys.Select(k => infoscape.Table.Attribute(k)).ToList();
            SdkAttribute group = attributes.FirstOrDefault(a => a.Kind == SdkAttributeKind.Group);
            if (group != null)
                throw new ArgumentException(string.Format("The attribute {0} is a group and has no values.", group.Name));
            return attributes;
        }

        /// <summary>One event message per record, each with the text of the attributes, then the response.</summary>
        private static Response StringRows(ServerSession session, SdkInfoscape infoscape, List<SdkRecord> records, IEnumerable<AttributeKey> keys, Func<string[], Message> row, Response response)
        {
            List<SdkAttribute> attributes = Columns(infoscape, keys);
            foreach (SdkRecord record in records)
                session.Push(row(attributes.Select(a => infoscape.Table.Text(a, record)).ToArray()));
            return response;
        }

        /// <summary>One event message per record, each with the typed values of the attributes, then the response.</summary>
        private static Response ObjectRows(ServerSession session, SdkInfoscape infoscape, List<SdkRecord> records, IEnumerable<AttributeKey> keys, Func<object[], Message> row, Response response)
        {
            List<SdkAttribute> attributes = Columns(infoscape, keys);
            foreach (SdkRecord record in records)
            {
                session.Push(row(attributes.Select(a => SdkValues.ToObject(a.Kind == SdkAttributeKind.Linked ? FormatDataType.String : a.Type, infoscape.Table.Text(a, record))).ToArray()));
            }
            return response;
        }
    }
}
