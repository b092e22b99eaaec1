/*
 * Forwards export and projection calls over a message bus and turns the replies back into tasks
 * and events. Each public call gives its request a new MessageId and stores a TaskCompletionSource
 * under that id in _requests. It then sends the request. A reply handler completes that task only
 * when the reply's CorrelationId matches a stored id, and it removes the entry first. Event
 * messages from the bus are unpacked and raised again as ordinary .NET events. _requests is the
 * only state shared between callers and bus handlers, so every read or write of it takes a lock on
 * the dictionary.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using JalvoNix.Infrastructure.Services;
using JalvoNix.Infrastructure.MessageBus.Messages;
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.Exceptions;
using JalvoNix.Infrastructure.DataObjects;

#endregion

namespace JalvoNix.Infrastructure.MessageBus.Proxies
{
	/// <summary>
	/// Implements ISDKExportService without doing any work itself. Every operation becomes one
	/// request message, and its result comes back as one matching reply or error message.
	/// </summary>
	public class SDKExportProxy : ISDKExportService
	{
		/// <summary>
		/// Used both to subscribe in the constructor and to send every request. This class never
		/// replaces it.
		/// </summary>
		private readonly IMessageBus _messageBus;

		/// <summary>
		/// Subscribes at construction, so handlers are in place before any request can be sent
		/// through this instance. A reply that arrived before its handler existed could not
		/// complete its task.
		/// </summary>
		public SDKExportProxy(IMessageBus messageBus)
		{
			_messageBus = messageBus;

			// Event and reply subscriptions do not depend on each other, so these two calls can
			// run in either order.
			SubscribeToEventMessages();
			SubscribeToResponseMessages();
		}

		private void SubscribeToEventMessages()
		{
			// These five messages are not replies to any request. They carry pushed records, and
			// each handler only copies the three message arguments into the matching event.
			_messageBus.Subscribe<ISDKExportService_RecordExportedEventMessage>(ISDKExportService_RecordExportedEventMessage_EventMessageHandler);
			_messageBus.Subscribe<ISDKExportService_ObjectRecordExportedEventMessage>(ISDKExportService_ObjectRecordExportedEventMessage_EventMessageHandler);
			_messageBus.Subscribe<ISDKExportService_StringRecordExportedEventMessage>(ISDKExportService_StringRecordExportedEventMessage_EventMessageHandler);
			_messageBus.Subscribe<ISDKExportService_ObjectRecordProjectedEventMessage>(ISDKExportService_ObjectRecordProjectedEventMessage_EventMessageHandler);
			_messageBus.Subscribe<ISDKExportService_StringRecordProjectedEventMessage>(ISDKExportService_StringRecordProjectedEventMessage_EventMessageHandler);
		}

		private void SubscribeToResponseMessages()
		{
			// There is one subscription per reply type. Each handler casts the stored completion
			// source to the exact TaskCompletionSource type that its request method created.
			_messageBus.Subscribe<ISDKExportService_ExportRecordsResponse>(ISDKExportService_ExportRecordsResponse_ResponseMessageHandler);
			_messageBus.Subscribe<ISDKExportService_ExportSelectedRecordsResponse>(ISDKExportService_ExportSelectedRecordsResponse_ResponseMessageHandler);
			_messageBus.Subscribe<ISDKExportService_ExportQualifiedRecordsResponse>(ISDKExportService_ExportQualifiedRecordsResponse_ResponseMessageHandler);
			_messageBus.Subscribe<ISDKExportService_ExportObjectRecordsResponse>(ISDKExportService_ExportObjectRecordsResponse_ResponseMessageHandler);
			_messageBus.Subscribe<ISDKExportService_ExportSelectedObjectRecordsResponse>(ISDKExportService_ExportSelectedObjectRecordsResponse_ResponseMessageHandler);
			_messageBus.Subscribe<ISDKExportService_ExportQualifiedObjectRecordsResponse>(ISDKExportService_ExportQualifiedObjectRecordsResponse_ResponseMessageHandler);
			_messageBus.Subscribe<ISDKExportService_ExportPartialObjectRecordsResponse>(ISDKExportService_ExportPartialObjectRecordsResponse_ResponseMessageHandler);
			_messageBus.Subscribe<ISDKExportService_ExportPartialStringRecordsResponse>(ISDKExportService_ExportPartialStringRecordsResponse_ResponseMessageHandler);
			_messageBus.Subscribe<ISDKExportService_ExportValueListResponse>(ISDKExportService_ExportValueListResponse_ResponseMessageHandler);
			_messageBus.Subscribe<ISDKExportService_GetProjectionResponse>(ISDKExportService_GetProjectionResponse_ResponseMessageHandler);
			_messageBus.Subscribe<ISDKExportService_GetStringArrayProjectionResponse>(ISDKExportService_GetStringArrayProjectionResponse_ResponseMessageHandler);
			_messageBus.Subscribe<ISDKExportService_GetObjectArrayProjectionResponse>(ISDKExportService_GetObjectArrayProjectionResponse_ResponseMessageHandler);
			// A single error message type serves every request kind. Its handler cannot know the
			// stored task's result type, which is why it works through dynamic.
			_messageBus.Subscribe<ResponseErrorMessage>(ResponseErrorMessageHandler);
		}

		/// <summary>
		/// Starting with an empty delegate means raising the event with no subscribers calls a
		/// no-op instead of throwing on null.
		/// </summary>
		public event Action<InfoscapeKey, Guid, String[]> RecordExported = delegate { };
		/// <summary>
		/// Arg1 is the infoscape key, Arg2 the export id and Arg3 the record. Subscribers receive
		/// them in that order.
		/// </summary>
		private void ISDKExportService_RecordExportedEventMessage_EventMessageHandler(ISDKExportService_RecordExportedEventMessage eventMessage)
		{
			var infoscapeKey = eventMessage.Arg1;
			var exportId = eventMessage.Arg2;
			var record = eventMessage.Arg3;
			// Runs on whatever thread the bus uses to deliver the message, so subscriber code runs
			// on that thread too.
			RecordExported(infoscapeKey, exportId, record);
		}
		/// <summary>
		/// Same shape as RecordExported, except the record is an Object[] rather than a String[].
		/// </summary>
		public event Action<InfoscapeKey, Guid, Object[]> ObjectRecordExported = delegate { };
		private void ISDKExportService_ObjectRecordExportedEventMessage_EventMessageHandler(ISDKExportService_ObjectRecordExportedEventMessage eventMessage)
		{
			var infoscapeKey = eventMessage.Arg1;
			var exportId = eventMessage.Arg2;
			var record = eventMessage.Arg3;
			ObjectRecordExported(infoscapeKey, exportId, record);
		}
		public event Action<InfoscapeKey, Guid, String[]> StringRecordExported = delegate { };
		private void ISDKExportService_StringRecordExportedEventMessage_EventMessageHandler(ISDKExportService_StringRecordExportedEventMessage eventMessage)
		{
			var infoscapeKey = eventMessage.Arg1;
			var exportId = eventMessage.Arg2;
			var record = eventMessage.Arg3;
			StringRecordExported(infoscapeKey, exportId, record);
		}
		/// <summary>
		/// The second argument is named as a projection id here, unlike the export id in the three
		/// exported events. It is still a Guid.
		/// </summary>
		public event Action<InfoscapeKey, Guid, Object[]> ObjectRecordProjected = delegate { };
		private void ISDKExportService_ObjectRecordProjectedEventMessage_EventMessageHandler(ISDKExportService_ObjectRecordProjectedEventMessage eventMessage)
		{
			var infoscapeKey = eventMessage.Arg1;
			var projectionId = eventMessage.Arg2;
			var record = eventMessage.Arg3;
			ObjectRecordProjected(infoscapeKey, projectionId, record);
		}
		/// <summary>
		/// String form of ObjectRecordProjected. Arguments are again key, projection id and record.
		/// </summary>
		public event Action<InfoscapeKey, Guid, String[]> StringRecordProjected = delegate { };
		private void ISDKExportService_StringRecordProjectedEventMessage_EventMessageHandler(ISDKExportService_StringRecordProjectedEventMessage eventMessage)
		{
			var infoscapeKey = eventMessage.Arg1;
			var projectionId = eventMessage.Arg2;
			var record = eventMessage.Arg3;
			StringRecordProjected(infoscapeKey, projectionId, record);
		}

		/// <summary>
		/// The returned Task carries no value. It succeeds when an ExportRecords reply with this
		/// request's id arrives, or faults with JalvoNixServerException on a matching error
		/// message.
		/// </summary>
		public Task ExportRecords(InfoscapeKey infoscapeKey, Guid exportId)
		{
			var completionSource = new TaskCompletionSource<object>();

			var request = new ISDKExportService_ExportRecordsRequest()
			{
				InfoscapeKey = infoscapeKey,
				ExportId = exportId,
			};

			// The id must be set before it is used as the dictionary key below, because the reply
			// handlers find the entry by looking up the reply's CorrelationId.
			request.MessageId = Guid.NewGuid();
			// Bus handlers may run on other threads and remove entries at the same time as this
			// Add. The dictionary is not thread-safe on its own, so both sides lock it.
			lock (_requests)
			{
				// Dictionary.Add throws on a duplicate key. A fresh Guid per request makes a clash
				// with a still-pending entry practically impossible.
				_requests.Add(request.MessageId, completionSource);
			}

			// Registration happens before Send. If the order were swapped, a reply delivered
			// quickly could find no entry, be ignored, and leave the task pending.
			_messageBus.Send(request);
			// The task stays pending until a matching reply or error message arrives. Nothing in
			// this class sets a timeout or removes an unanswered entry.
			return completionSource.Task;
		}
		/// <summary>
		/// Same request pattern as ExportRecords, with its own request and reply types. The task
		/// completes with null on success.
		/// </summary>
		public Task ExportSelectedRecords(InfoscapeKey infoscapeKey, Guid exportId)
		{
			var completionSource = new TaskCompletionSource<object>();

			var request = new ISDKExportService_ExportSelectedRecordsRequest()
			{
				InfoscapeKey = infoscapeKey,
				ExportId = exportId,
			};

			request.MessageId = Guid.NewGuid();
			lock (_requests)
			{
				_requests.Add(request.MessageId, completionSource);
			}

			_messageBus.Send(request);
			return completionSource.Task;
		}
		/// <summary>
		/// Same pattern again. Only the request type and the reply type that completes the task
		/// differ.
		/// </summary>
		public Task ExportQualifiedRecords(InfoscapeKey infoscapeKey, Guid exportId)
		{
			var completionSource = new TaskCompletionSource<object>();

			var request = new ISDKExportService_ExportQualifiedRecordsRequest()
			{
				InfoscapeKey = infoscapeKey,
				ExportId = exportId,
			};

			request.MessageId = Guid.NewGuid();
			lock (_requests)
			{
				_requests.Add(request.MessageId, completionSource);
			}

			_messageBus.Send(request);
			return completionSource.Task;
		}
		/// <summary>
		/// Object-record variant. Its task still carries no value, and any records would come
		/// through the events this class raises.
		/// </summary>
		public Task ExportObjectRecords(InfoscapeKey infoscapeKey, Guid exportId)
		{
			var completionSource = new TaskCompletionSource<object>();

			var request = new ISDKExportService_ExportObjectRecordsRequest()
			{
				InfoscapeKey = infoscapeKey,
				ExportId = exportId,
			};

			request.MessageId = Guid.NewGuid();
			lock (_requests)
			{
				_requests.Add(request.MessageId, completionSource);
			}

			_messageBus.Send(request);
			return completionSource.Task;
		}
		public Task ExportSelectedObjectRecords(InfoscapeKey infoscapeKey, Guid exportId)
		{
			var completionSource = new TaskCompletionSource<object>();

			var request = new ISDKExportService_ExportSelectedObjectRecordsRequest()
			{
				InfoscapeKey = infoscapeKey,
				ExportId = exportId,
			};

			request.MessageId = Guid.NewGuid();
			lock (_requests)
			{
				_requests.Add(request.MessageId, completionSource);
			}

			_messageBus.Send(request);
			return completionSource.Task;
		}
		public Task ExportQualifiedObjectRecords(InfoscapeKey infoscapeKey, Guid exportId)
		{
			var completionSource = new TaskCompletionSource<object>();

			var request = new ISDKExportService_ExportQualifiedObjectRecordsRequest()
			{
				InfoscapeKey = infoscapeKey,
				ExportId = exportId,
			};

			request.MessageId = Guid.NewGuid();
			lock (_requests)
			{
				_requests.Add(request.MessageId, completionSource);
			}

			_messageBus.Send(request);
			return completionSource.Task;
		}
		/// <summary>
		/// Adds an attribute list and a RecordChoiceType to the request. Completion works exactly
		/// as in the other no-value exports.
		/// </summary>
		public Task ExportPartialObjectRecords(InfoscapeKey infoscapeKey, IEnumerable<AttributeKey> attributes, RecordChoiceType recordChoiceType, Guid exportId)
		{
			// An array or List<T> implements IList and is passed on unchanged. A lazy sequence
			// such as a Where query is copied into a List, so the request holds fixed values
			// rather than a query that would run again on each enumeration. A null argument fails
			// the IList test and makes ToList throw ArgumentNullException before anything is
			// registered.
			if (!(attributes is IList)) attributes = attributes.ToList();
			var completionSource = new TaskCompletionSource<object>();

			var request = new ISDKExportService_ExportPartialObjectRecordsRequest()
			{
				InfoscapeKey = infoscapeKey,
				Attributes = attributes,
				RecordChoiceType = recordChoiceType,
				ExportId = exportId,
			};

			request.MessageId = Guid.NewGuid();
			lock (_requests)
			{
				_requests.Add(request.MessageId, completionSource);
			}

			_messageBus.Send(request);
			return completionSource.Task;
		}
		/// <summary>
		/// Same as ExportPartialObjectRecords except for the request and reply types.
		/// </summary>
		public Task ExportPartialStringRecords(InfoscapeKey infoscapeKey, IEnumerable<AttributeKey> attributes, RecordChoiceType recordChoiceType, Guid exportId)
		{
			if (!(attributes is IList)) attributes = attributes.ToList();
			var completionSource = new TaskCompletionSource<object>();

			var request = new ISDKExportService_ExportPartialStringRecordsRequest()
			{
				InfoscapeKey = infoscapeKey,
				Attributes = attributes,
				RecordChoiceType = recordChoiceType,
				ExportId = exportId,
			};

			request.MessageId = Guid.NewGuid();
			lock (_requests)
			{
				_requests.Add(request.MessageId, completionSource);
			}

			_messageBus.Send(request);
			return completionSource.Task;
		}
		/// <summary>
		/// One of only two methods whose task carries data. Its completion source is typed to the
		/// result, so the matching handler must cast to exactly this type.
		/// </summary>
		public Task<IEnumerable<ValueListItemDto>> ExportValueList(InfoscapeKey infoscapeKey, AttributeKey attributeKey)
		{
			var completionSource = new TaskCompletionSource<IEnumerable<ValueListItemDto>>();

			var request = new ISDKExportService_ExportValueListRequest()
			{
				InfoscapeKey = infoscapeKey,
				AttributeKey = attributeKey,
			};

			request.MessageId = Guid.NewGuid();
			lock (_requests)
			{
				// The dictionary holds values as object because completion sources of different
				// result types share it. A mismatch between this type and the handler's cast would
				// throw InvalidCastException in the handler.
				_requests.Add(request.MessageId, completionSource);
			}

			_messageBus.Send(request);
			return completionSource.Task;
		}
		/// <summary>
		/// Returns projected rows directly in the task result. The projection methods below instead
		/// return a bare Task and have a projection id.
		/// </summary>
		public Task<IEnumerable<String[]>> GetProjection(InfoscapeKey infoscapeKey, IEnumerable<AttributeKey> attributeKeys)
		{
			// Same list materialisation as in the partial exports. Here it applies to the
			// attribute keys.
			if (!(attributeKeys is IList)) attributeKeys = attributeKeys.ToList();
			var completionSource = new TaskCompletionSource<IEnumerable<String[]>>();

			var request = new ISDKExportService_GetProjectionRequest()
			{
				InfoscapeKey = infoscapeKey,
				AttributeKeys = attributeKeys,
			};

			request.MessageId = Guid.NewGuid();
			lock (_requests)
			{
				_requests.Add(request.MessageId, completionSource);
			}

			_messageBus.Send(request);
			return completionSource.Task;
		}
		/// <summary>
		/// The task carries no rows. The projectionId goes out with the request, and the projected
		/// events deliver a Guid alongside each record.
		/// </summary>
		public Task GetStringArrayProjection(InfoscapeKey infoscapeKey, IEnumerable<AttributeKey> attributeKeys, RecordChoiceType recordChoiceType, Guid projectionId)
		{
			if (!(attributeKeys is IList)) attributeKeys = attributeKeys.ToList();
			var completionSource = new TaskCompletionSource<object>();

			var request = new ISDKExportService_GetStringArrayProjectionRequest()
			{
				InfoscapeKey = infoscapeKey,
				AttributeKeys = attributeKeys,
				RecordChoiceType = recordChoiceType,
				ProjectionId = projectionId,
			};

			request.MessageId = Guid.NewGuid();
			lock (_requests)
			{
				_requests.Add(request.MessageId, completionSource);
			}

			_messageBus.Send(request);
			return completionSource.Task;
		}
		/// <summary>
		/// Object-array counterpart of GetStringArrayProjection. It has the same registration and
		/// no-value completion.
		/// </summary>
		public Task GetObjectArrayProjection(InfoscapeKey infoscapeKey, IEnumerable<AttributeKey> attributeKeys, RecordChoiceType recordChoiceType, Guid projectionId)
		{
			if (!(attributeKeys is IList)) attributeKeys = attributeKeys.ToList();
			var completionSource = new TaskCompletionSource<object>();

			var request = new ISDKExportService_GetObjectArrayProjectionRequest()
			{
				InfoscapeKey = infoscapeKey,
				AttributeKeys = attributeKeys,
				RecordChoiceType = recordChoiceType,
				ProjectionId = projectionId,
			};

			request.MessageId = Guid.NewGuid();
			lock (_requests)
			{
				_requests.Add(request.MessageId, completionSource);
			}

			_messageBus.Send(request);
			return completionSource.Task;
		}

		/// <summary>
		/// Uses dynamic because this handler cannot know which TaskCompletionSource&lt;T&gt; was
		/// stored for the id. SetException is then bound at run time to whichever type it is. Any
		/// request kind can fail this way, and the caller sees an JalvoNixServerException carrying
		/// the server's error.
		/// </summary>
		private void ResponseErrorMessageHandler(ResponseErrorMessage response)
		{
			// remove request from list of active requests and resolve response
			dynamic requestItem = null;
			// Lookup and removal happen under one lock, so if a reply and an error carry the same
			// id, only the first handler to take the lock finds the entry and completes the task.
			lock(_requests)
			{
				// check is request is in list of active requests
				object item;
				// An id that is not pending is ignored. For example, an error that arrives after
				// the reply already removed the entry leaves the task's existing result untouched.
				if (!_requests.TryGetValue(response.CorrelationId, out item))
					return;
				requestItem = item;
				// Removing the entry here also ends the dictionary's reference to the completion
				// source.
				_requests.Remove(response.CorrelationId);
			}
			
			// Called after the lock is released. Continuations on the task can run synchronously
			// inside SetException, and running them while holding the lock would block every other
			// request and reply.
			requestItem.SetException(new JalvoNixServerException(response.Error));
		}

		/// <summary>
		/// ExportRecords stored a TaskCompletionSource&lt;object&gt;, so the cast below matches. A
		/// successful reply has no payload, so the task gets null.
		/// </summary>
		private void ISDKExportService_ExportRecordsResponse_ResponseMessageHandler(ISDKExportService_ExportRecordsResponse response)
		{
			// remove request from list of active requests and resolve response
			TaskCompletionSource<object> completionSource;
			lock(_requests)
			{
				// check is request is in list of active requests
				object requestItem;
				// A reply whose CorrelationId matches no pending id returns without doing
				// anything. This includes a reply for a request already failed by an error
				// message.
				if (!_requests.TryGetValue(response.CorrelationId, out requestItem))
					return;
				_requests.Remove(response.CorrelationId);
				completionSource = (TaskCompletionSource<object>)requestItem;
			}
			// Runs outside the lock for the same reason as in the error handler, since callers'
			// continuations may execute right here.
			completionSource.SetResult(null);
		}
		private void ISDKExportService_ExportSelectedRecordsResponse_ResponseMessageHandler(ISDKExportService_ExportSelectedRecordsResponse response)
		{
			// remove request from list of active requests and resolve response
			TaskCompletionSource<object> completionSource;
			lock(_requests)
			{
				// check is request is in list of active requests
				object requestItem;
				if (!_requests.TryGetValue(response.CorrelationId, out requestItem))
					return;
				_requests.Remove(response.CorrelationId);
				// The cast holds only while ExportSelectedRecords keeps creating
				// TaskCompletionSource<object>.
				completionSource = (TaskCompletionSource<object>)requestItem;
			}
			completionSource.SetResult(null);
		}
		private void ISDKExportService_ExportQualifiedRecordsResponse_ResponseMessageHandler(ISDKExportService_ExportQualifiedRecordsResponse response)
		{
			// remove request from list of active requests and resolve response
			TaskCompletionSource<object> completionSource;
			lock(_requests)
			{
				// check is request is in list of active requests
				object requestItem;
				if (!_requests.TryGetValue(response.CorrelationId, out requestItem))
					return;
				_requests.Remove(response.CorrelationId);
				completionSource = (TaskCompletionSource<object>)requestItem;
			}
			// A null result is all a caller of the non-generic Task can observe. Success is the
			// only information delivered.
			completionSource.SetResult(null);
		}
		private void ISDKExportService_ExportObjectRecordsResponse_ResponseMessageHandler(ISDKExportService_ExportObjectRecordsResponse response)
		{
			// remove request from list of active requests and resolve response
			TaskCompletionSource<object> completionSource;
			lock(_requests)
			{
				// check is request is in list of active requests
				object requestItem;
				if (!_requests.TryGetValue(response.CorrelationId, out requestItem))
					return;
				_requests.Remove(response.CorrelationId);
				completionSource = (TaskCompletionSource<object>)requestItem;
			}
			// Completes an ExportObjectRecords task. The task finishes when this reply arrives,
			// even if more records are pushed through events.
			completionSource.SetResult(null);
		}
		private void ISDKExportService_ExportSelectedObjectRecordsResponse_ResponseMessageHandler(ISDKExportService_ExportSelectedObjectRecordsResponse response)
		{
			// remove request from list of active requests and resolve response
			TaskCompletionSource<object> completionSource;
			lock(_requests)
			{
				// check is request is in list of active requests
				object requestItem;
				if (!_requests.TryGetValue(response.CorrelationId, out requestItem))
					return;
				_requests.Remove(response.CorrelationId);
				completionSource = (TaskCompletionSource<object>)requestItem;
			}
			completionSource.SetResult(null);
		}
		private void ISDKExportService_ExportQualifiedObjectRecordsResponse_ResponseMessageHandler(ISDKExportService_ExportQualifiedObjectRecordsResponse response)
		{
			// remove request from list of active requests and resolve response
			TaskCompletionSource<object> completionSource;
			lock(_requests)
			{
				// check is request is in list of active requests
				object requestItem;
				if (!_requests.TryGetValue(response.CorrelationId, out requestItem))
					return;
				_requests.Remove(response.CorrelationId);
				completionSource = (TaskCompletionSource<object>)requestItem;
			}
			// The reply completes the task with no data, just as in the other export handlers.
			completionSource.SetResult(null);
		}
		private void ISDKExportService_ExportPartialObjectRecordsResponse_ResponseMessageHandler(ISDKExportService_ExportPartialObjectRecordsResponse response)
		{
			// remove request from list of active requests and resolve response
			TaskCompletionSource<object> completionSource;
			lock(_requests)
			{
				// check is request is in list of active requests
				object requestItem;
				if (!_requests.TryGetValue(response.CorrelationId, out requestItem))
					return;
				_requests.Remove(response.CorrelationId);
				completionSource = (TaskCompletionSource<object>)requestItem;
			}
			// Resolves ExportPartialObjectRecords the same way. The attributes and choice type
			// sent in the request play no part in completion.
			completionSource.SetResult(null);
		}
		private void ISDKExportService_ExportPartialStringRecordsResponse_ResponseMessageHandler(ISDKExportService_ExportPartialStringRecordsResponse response)
		{
			// remove request from list of active requests and resolve response
			TaskCompletionSource<object> completionSource;
			lock(_requests)
			{
				// check is request is in list of active requests
				object requestItem;
				if (!_requests.TryGetValue(response.CorrelationId, out requestItem))
					return;
				_requests.Remove(response.CorrelationId);
				completionSource = (TaskCompletionSource<object>)requestItem;
			}
			completionSource.SetResult(null);
		}
		private void ISDKExportService_ExportValueListResponse_ResponseMessageHandler(ISDKExportService_ExportValueListResponse response)
		{
			// remove request from list of active requests and resolve response
			TaskCompletionSource<IEnumerable<ValueListItemDto>> completionSource;
			lock(_requests)
			{
				// check is request is in list of active requests
				object requestItem;
				if (!_requests.TryGetValue(response.CorrelationId, out requestItem))
					return;
				_requests.Remove(response.CorrelationId);
				// This cast must match the TaskCompletionSource<IEnumerable<ValueListItemDto>>
				// created in ExportValueList, or it throws InvalidCastException after the entry
				// has already been removed.
				completionSource = (TaskCompletionSource<IEnumerable<ValueListItemDto>>)requestItem;
			}
			// The reply's Result is passed through as it is, including null or an empty sequence,
			// without any copying or checks.
			completionSource.SetResult(response.Result);
		}
		private void ISDKExportService_GetProjectionResponse_ResponseMessageHandler(ISDKExportService_GetProjectionResponse response)
		{
			// remove request from list of active requests and resolve response
			TaskCompletionSource<IEnumerable<String[]>> completionSource;
			lock(_requests)
			{
				// check is request is in list of active requests
				object requestItem;
				if (!_requests.TryGetValue(response.CorrelationId, out requestItem))
					return;
				_requests.Remove(response.CorrelationId);
				// Must stay in step with the completion source type created in GetProjection.
				completionSource = (TaskCompletionSource<IEnumerable<String[]>>)requestItem;
			}
			// The rows become the task result. A caller awaiting GetProjection receives exactly
			// this value.
			completionSource.SetResult(response.Result);
		}
		private void ISDKExportService_GetStringArrayProjectionResponse_ResponseMessageHandler(ISDKExportService_GetStringArrayProjectionResponse response)
		{
			// remove request from list of active requests and resolve response
			TaskCompletionSource<object> completionSource;
			lock(_requests)
			{
				// check is request is in list of active requests
				object requestItem;
				if (!_requests.TryGetValue(response.CorrelationId, out requestItem))
					return;
				_requests.Remove(response.CorrelationId);
				completionSource = (TaskCompletionSource<object>)requestItem;
			}
			// The projection's data does not pass through this reply. The task signals completion
			// only.
			completionSource.SetResult(null);
		}
		private void ISDKExportService_GetObjectArrayProjectionResponse_ResponseMessageHandler(ISDKExportService_GetObjectArrayProjectionResponse response)
		{
			// remove request from list of active requests and resolve response
			TaskCompletionSource<object> completionSource;
			lock(_requests)
			{
				// check is request is in list of active requests
				object requestItem;
				if (!_requests.TryGetValue(response.CorrelationId, out requestItem))
					return;
				_requests.Remove(response.CorrelationId);
				completionSource = (TaskCompletionSource<object>)requestItem;
			}
			// Same as the string-array reply handler, for GetObjectArrayProjection.
			completionSource.SetResult(null);
		}

		/// <summary>
		/// Maps each pending request's MessageId to its completion source. Values are typed object
		/// so that completion sources of different generic types can share one map. This field
		/// initializer runs before the constructor body, so the map exists before any subscription
		/// is made. Entries leave the map only through the reply and error handlers, and the
		/// dictionary itself is the lock object everywhere it is touched.
		/// </summary>
		private Dictionary<Guid, object> _requests = new Dictionary<Guid, object>();
	}
}
