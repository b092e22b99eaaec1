/*
 * Sends each ISDKImportService call as a request message over an IMessageBus and turns the
 * matching response message back into the result of a Task. Each call creates a
 * TaskCompletionSource, stores it in a shared dictionary under a fresh message id, sends the
 * request, and returns the pending task. Response handlers subscribed in the constructor look up
 * that id through the response's CorrelationId, remove the entry and complete the task with the
 * response's result, or with null for operations that return no value. A ResponseErrorMessage with
 * the same correlation id instead fails the task with a JalvoNixServerException.
 */
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.DataObjects;
using JalvoNix.Infrastructure.Exceptions;
using JalvoNix.Infrastructure.MessageBus.Messages;
using JalvoNix.Infrastructure.Services;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;

namespace JalvoNix.Infrastructure.MessageBus.Proxies
{
    public class SDKImportProxy : ISDKImportService
    {
        /// <summary>
        /// Bus used both to send requests and to receive their responses; set once in the
        /// constructor.
        /// </summary>
        private readonly IMessageBus _messageBus;

        /// <summary>
        /// Pending calls keyed by request MessageId. Values are stored as object because they hold
        /// either TaskCompletionSource&lt;AttributeKey&gt; or TaskCompletionSource&lt;Object&gt;,
        /// and each handler casts back to the type its own request method stored. Callers and bus
        /// handlers may touch it from different threads, so every read and write happens under lock
        /// on the dictionary itself.
        /// </summary>
        private Dictionary<Guid, object> _requests = new Dictionary<Guid, object>();

        public SDKImportProxy(IMessageBus messageBus)
        {
            _messageBus = messageBus;

            // Both subscription steps run in the constructor, before any method can send a
            // request, so a response can never arrive for which no handler is registered yet.
            SubscribeToEventMessages();
            SubscribeToResponseMessages();
        }

        private void SubscribeToEventMessages()
        {
        }

        private void SubscribeToResponseMessages()
        {
            // Each response type is routed to its own handler, which knows which
            // TaskCompletionSource type to cast the stored entry to.
            _messageBus.Subscribe<ISDKImportService_CreateAttributeResponse>(this.ISDKImportService_CreateAttributeResponse_ResponseMessageHandler);
			_messageBus.Subscribe<ISDKImportService_CreateFormattedAttributeResponse>(this.ISDKImportService_CreateFormattedAttributeResponse_ResponseMessageHandler);
			_messageBus.Subscribe<ISDKImportService_CreateAttributeGroupResponse>(this.ISDKImportService_CreateAttributeGroupResponse_ResponseMessageHandler);
			_messageBus.Subscribe<ISDKImportService_CreateLinkedAttributeResponse>(this.ISDKImportService_CreateLinkedAttributeResponse_ResponseMessageHandler);
			_messageBus.Subscribe<ISDKImportService_CreateSummaryAttributeResponse>(this.ISDKImportService_CreateSummaryAttributeResponse_ResponseMessageHandler);
			_messageBus.Subscribe<ISDKImportService_CreateFormulaAttributeResponse>(this.ISDKImportService_CreateFormulaAttributeResponse_ResponseMessageHandler);
			_messageBus.Subscribe<ISDKImportService_CreateCoupledGroupResponse>(this.ISDKImportService_CreateCoupledGroupResponse_ResponseMessageHandler);
			_messageBus.Subscribe<ISDKImportService_SetDerivedAttributeReferences1Response>(this.ISDKImportService_SetDerivedAttributeReferences1Response_ResponseMessageHandler);
			_messageBus.Subscribe<ISDKImportService_SetDerivedAttributeReferences2Response>(this.ISDKImportService_SetDerivedAttributeReferences2Response_ResponseMessageHandler);
			_messageBus.Subscribe<ISDKImportService_SetDerivedAttributeReferences3Response>(this.ISDKImportService_SetDerivedAttributeReferences3Response_ResponseMessageHandler);
			_messageBus.Subscribe<ISDKImportService_SetFormulaAlwaysToComputeResponse>(this.ISDKImportService_SetFormulaAlwaysToComputeResponse_ResponseMessageHandler);
			_messageBus.Subscribe<ISDKImportService_AddRecordsResponse>(this.ISDKImportService_AddRecordsResponse_ResponseMessageHandler);
			_messageBus.Subscribe<ISDKImportService_InitializeTableResponse>(this.ISDKImportService_InitializeTableResponse_ResponseMessageHandler);
			// One error handler covers every request type, because a failure only needs the
			// correlation id, not a typed result.
			_messageBus.Subscribe<ResponseErrorMessage>(ResponseErrorMessageHandler);
        }

		/// <summary>
		/// The returned task completes when an ISDKImportService_CreateAttributeResponse with this
		/// request's id arrives, with the AttributeKey that response carries, or faults on a
		/// ResponseErrorMessage for the same id. Nothing in this class times it out, so it stays
		/// pending until one of those two messages arrives.
		/// </summary>
		public Task<AttributeKey> CreateAttribute(TableKey tableKey, string name, FormatDataType type, bool hidePermanently, bool estimateFormat, AttributeKey? parent, string referenceGuid)
		{
			TaskCompletionSource<AttributeKey> tcs = new TaskCompletionSource<AttributeKey>();

			ISDKImportService_CreateAttributeRequest request = new ISDKImportService_CreateAttributeRequest
			{
				TableKey = tableKey,
				Name = name,
				Type = type,
				HidePermanently = hidePermanently,
				EstimateFormat = estimateFormat,
				Parent = parent,
				ReferenceGuid = referenceGuid
			};

			// A fresh Guid per call keeps concurrent calls apart; responses are matched only by
			// this id coming back as CorrelationId.
			request.MessageId = Guid.NewGuid();

			lock (_requests)
			{
				// Registration must come before Send: if the response came back before the entry
				// existed, the handler would not find the id, would drop the reply, and the task
				// would never complete.
				_requests.Add(request.MessageId, tcs);
			}

			_messageBus.Send(request);

			// The caller gets the task, not a result; this method never blocks waiting for the
			// reply.
			return tcs.Task;
		}

		/// <summary>
		/// Same send-and-wait pattern as CreateAttribute, but with a FormatDto instead of a data
		/// type; the result is the AttributeKey from
		/// ISDKImportService_CreateFormattedAttributeResponse.
		/// </summary>
		public Task<AttributeKey> CreateFormattedAttribute(TableKey tableKey, string name, FormatDto formatDto, bool transformFormat, bool hidePermanently, AttributeKey? parent, string referenceGuid)
		{
			TaskCompletionSource<AttributeKey> tcs = new TaskCompletionSource<AttributeKey>();

			ISDKImportService_CreateFormattedAttributeRequest request = new ISDKImportService_CreateFormattedAttributeRequest
			{
				TableKey = tableKey,
				Name = name,
				FormatDto = formatDto,
				TransformFormat = transformFormat,
				HidePermanently = hidePermanently,
				Parent = parent,
				ReferenceGuid = referenceGuid
			};

			request.MessageId = Guid.NewGuid();

			lock (_requests)
			{
				_requests.Add(request.MessageId, tcs);
			}

			_messageBus.Send(request);

			return tcs.Task;
		}

		/// <summary>
		/// Same pattern; the task yields the AttributeKey carried by
		/// ISDKImportService_CreateAttributeGroupResponse.
		/// </summary>
		public Task<AttributeKey> CreateAttributeGroup(TableKey tableKey, string name, bool isExpanded, bool hidePermanently, AttributeKey? parent, string referenceGuid)
		{
			TaskCompletionSource<AttributeKey> tcs = new TaskCompletionSource<AttributeKey>();

			ISDKImportService_CreateAttributeGroupRequest request = new ISDKImportService_CreateAttributeGroupRequest
			{
				TableKey = tableKey,
				Name = name,
				IsExpanded = isExpanded,
				HidePermanently = hidePermanently,
				Parent = parent,
				ReferenceGuid = referenceGuid
			};

			request.MessageId = Guid.NewGuid();

			lock (_requests)
			{
				_requests.Add(request.MessageId, tcs);
			}

			_messageBus.Send(request);

			return tcs.Task;
		}

		/// <summary>
		/// Same pattern; source may be null and is passed through unchanged, with the key coming
		/// back from ISDKImportService_CreateLinkedAttributeResponse.
		/// </summary>
		public Task<AttributeKey> CreateLinkedAttribute(TableKey tableKey, AttributeKey? source, string name, FormatDto format, bool hide, AttributeKey? parent, string referenceGuid)
		{
			TaskCompletionSource<AttributeKey> tcs = new TaskCompletionSource<AttributeKey>();

			ISDKImportService_CreateLinkedAttributeRequest request = new ISDKImportService_CreateLinkedAttributeRequest
			{
				TableKey = tableKey,
				Source = source,
				Name = name,
				Format = format,
				Hide = hide,
				Parent = parent,
				ReferenceGuid = referenceGuid
			};

			request.MessageId = Guid.NewGuid();

			lock (_requests)
			{
				_requests.Add(request.MessageId, tcs);
			}

			_messageBus.Send(request);

			return tcs.Task;
		}

		/// <summary>
		/// Same pattern; completes with the AttributeKey from
		/// ISDKImportService_CreateSummaryAttributeResponse.
		/// </summary>
		public Task<AttributeKey> CreateSummaryAttribute(TableKey tableKey, SummaryParametersDto parameters, string name, FormatDto format, bool hide, AttributeKey? parent, string referenceGuid)
		{
			TaskCompletionSource<AttributeKey> tcs = new TaskCompletionSource<AttributeKey>();

			ISDKImportService_CreateSummaryAttributeRequest request = new ISDKImportService_CreateSummaryAttributeRequest
			{
				TableKey = tableKey,
				Parameters = parameters,
				Name = name,
				Format = format,
				Hide = hide,
				Parent = parent,
				ReferenceGuid = referenceGuid
			};

			request.MessageId = Guid.NewGuid();

			lock (_requests)
			{
				_requests.Add(request.MessageId, tcs);
			}

			_messageBus.Send(request);

			return tcs.Task;
		}

		/// <summary>
		/// Same pattern; completes with the AttributeKey from
		/// ISDKImportService_CreateFormulaAttributeResponse.
		/// </summary>
		public Task<AttributeKey> CreateFormulaAttribute(TableKey tableKey, string name, FormulaParametersDto formulaParametersDto, FormatDto format, bool hide, AttributeKey? parent, string referenceGuid)
		{
			TaskCompletionSource<AttributeKey> tcs = new TaskCompletionSource<AttributeKey>();

			ISDKImportService_CreateFormulaAttributeRequest request = new ISDKImportService_CreateFormulaAttributeRequest
			{
				TableKey = tableKey,
				Name = name,
				FormulaParametersDto = formulaParametersDto,
				Format = format,
				Hide = hide,
				Parent = parent,
				ReferenceGuid = referenceGuid
			};

			request.MessageId = Guid.NewGuid();

			lock (_requests)
			{
				_requests.Add(request.MessageId, tcs);
			}

			_messageBus.Send(request);

			return tcs.Task;
		}

		/// <summary>
		/// Operations with no return value use TaskCompletionSource&lt;Object&gt; and expose it as
		/// a plain Task; the matching handler completes it with null, so callers only learn success
		/// or failure.
		/// </summary>
		public Task CreateCoupledGroup(TableKey tableKey, IList<AttributeKey> coupledAttributes, bool lastAttributeLeads, bool sortedReverse)
		{
			TaskCompletionSource<Object> tcs = new TaskCompletionSource<Object>();

			ISDKImportService_CreateCoupledGroupRequest request = new ISDKImportService_CreateCoupledGroupRequest
			{
				TableKey = tableKey,
				CoupledAttributes = coupledAttributes,
				LastAttributeLeads = lastAttributeLeads,
				SortedReverse = sortedReverse
			};

			request.MessageId = Guid.NewGuid();

			lock (_requests)
			{
				_requests.Add(request.MessageId, tcs);
			}

			_messageBus.Send(request);

			return tcs.Task;
		}

		/// <summary>
		/// Completes with no value once ISDKImportService_SetDerivedAttributeReferences1Response
		/// arrives for this id.
		/// </summary>
		public Task SetDerivedAttributeReferences1(AttributeKey derivedAttribute, AttributeKey sourceAttribute)
		{
			TaskCompletionSource<Object> tcs = new TaskCompletionSource<Object>();

			ISDKImportService_SetDerivedAttributeReferences1Request request = new ISDKImportService_SetDerivedAttributeReferences1Request
			{
				DerivedAttribute = derivedAttribute,
				SourceAttribute = sourceAttribute
			};

			request.MessageId = Guid.NewGuid();

			lock (_requests)
			{
				_requests.Add(request.MessageId, tcs);
			}

			_messageBus.Send(request);

			return tcs.Task;
		}

		/// <summary>
		/// Like SetDerivedAttributeReferences1 but also sends perAttribute; completes on the
		/// matching response type.
		/// </summary>
		public Task SetDerivedAttributeReferences2(AttributeKey derivedAttribute, AttributeKey sourceAttribute, AttributeKey perAttribute)
		{
			TaskCompletionSource<Object> tcs = new TaskCompletionSource<Object>();

			ISDKImportService_SetDerivedAttributeReferences2Request request = new ISDKImportService_SetDerivedAttributeReferences2Request
			{
				DerivedAttribute = derivedAttribute,
				SourceAttribute = sourceAttribute,
				PerAttribute = perAttribute
			};

			request.MessageId = Guid.NewGuid();

			lock (_requests)
			{
				_requests.Add(request.MessageId, tcs);
			}

			_messageBus.Send(request);

			return tcs.Task;
		}

		/// <summary>
		/// Sends the list reference as given; completes on
		/// ISDKImportService_SetDerivedAttributeReferences3Response.
		/// </summary>
		public Task SetDerivedAttributeReferences3(AttributeKey derivedAttribute, IList<AttributeKey> referencedAttributeKeys)
		{
			TaskCompletionSource<Object> tcs = new TaskCompletionSource<Object>();

			ISDKImportService_SetDerivedAttributeReferences3Request request = new ISDKImportService_SetDerivedAttributeReferences3Request
			{
				DerivedAttribute = derivedAttribute,
				ReferencedAttributeKeys = referencedAttributeKeys
			};

			request.MessageId = Guid.NewGuid();

			lock (_requests)
			{
				_requests.Add(request.MessageId, tcs);
			}

			_messageBus.Send(request);

			return tcs.Task;
		}

		/// <summary>
		/// Completes with no value once the matching
		/// ISDKImportService_SetFormulaAlwaysToComputeResponse arrives.
		/// </summary>
		public Task SetFormulaAlwaysToCompute(AttributeKey derivedAttribute)
		{
			TaskCompletionSource<Object> tcs = new TaskCompletionSource<Object>();

			ISDKImportService_SetFormulaAlwaysToComputeRequest request = new ISDKImportService_SetFormulaAlwaysToComputeRequest
			{
				DerivedAttribute = derivedAttribute
			};

			request.MessageId = Guid.NewGuid();

			lock (_requests)
			{
				_requests.Add(request.MessageId, tcs);
			}

			_messageBus.Send(request);

			return tcs.Task;
		}

		public Task AddRecords(TableKey tableKey, IEnumerable<string[]> records)
		{
			// Any input that is not already an IList is enumerated here into a List<string[]>, so
			// the request carries evaluated records rather than a deferred sequence. For example,
			// a lazy Select over a file's lines is read once at this call, while a string[][] or
			// List<string[]> passes through untouched. A null records fails here in ToList with
			// ArgumentNullException, before anything is registered or sent.
			if (!(records is System.Collections.IList))
			{
				records = records.ToList();
			}

			TaskCompletionSource<Object> tcs = new TaskCompletionSource<Object>();

			ISDKImportService_AddRecordsRequest request = new ISDKImportService_AddRecordsRequest
			{
				TableKey = tableKey,
				Records = records
			};

			request.MessageId = Guid.NewGuid();

			lock (_requests)
			{
				_requests.Add(request.MessageId, tcs);
			}

			_messageBus.Send(request);

			return tcs.Task;
		}

		/// <summary>
		/// Completes with no value once ISDKImportService_InitializeTableResponse arrives for this
		/// id.
		/// </summary>
		public Task InitializeTable(TableKey tableKey)
		{
			TaskCompletionSource<Object> tcs = new TaskCompletionSource<Object>();

			ISDKImportService_InitializeTableRequest request = new ISDKImportService_InitializeTableRequest
			{
				TableKey = tableKey
			};

			request.MessageId = Guid.NewGuid();

			lock (_requests)
			{
				_requests.Add(request.MessageId, tcs);
			}

			_messageBus.Send(request);

			return tcs.Task;
		}

        private void ResponseErrorMessageHandler(ResponseErrorMessage response)
        {
            // The stored entry may be either TaskCompletionSource type, so it is held as dynamic
            // and SetException is bound at run time to whichever type was stored.
            dynamic request = null;
            lock (_requests)
            {
                // The key check runs inside the lock, so a reply for an unknown or already answered
                // id is dropped here; of two replies racing for the same id, only the first finds
                // the entry and the second is dropped too.
                if (!_requests.TryGetValue(response.CorrelationId, out request))
                    return;
                _requests.Remove(response.CorrelationId);
            }

            // The server-side error from the message is wrapped so awaiting callers see a
            // JalvoNixServerException.
            var ex = new JalvoNixServerException(response.Error);

            // Runs outside the lock, so continuations that execute inline on completion cannot run
            // while _requests is held.
            request.SetException(ex);
        }

		/// <summary>
		/// Matches a create-attribute reply to its pending call and completes that task with the
		/// returned AttributeKey. A reply whose id is unknown, or was already answered by a
		/// response or an error, returns without effect.
		/// </summary>
		private void ISDKImportService_CreateAttributeResponse_ResponseMessageHandler(ISDKImportService_CreateAttributeResponse response)
		{
			TaskCompletionSource<AttributeKey> tcs = null;
			lock (_requests)
			{
				object request;
				if (!_requests.TryGetValue(response.CorrelationId, out request))
					return;
				// Removal inside the same lock as the lookup makes each entry complete at most
				// once, so SetResult below is never called twice for one task.
				_requests.Remove(response.CorrelationId);
				// The cast assumes the id was registered by CreateAttribute; an id registered by a
				// method of the other result type would throw InvalidCastException here, after the
				// entry has been removed.
				tcs = (TaskCompletionSource<AttributeKey>)request;
			}

			// Completion happens after the lock is released, for the same reason as in the error
			// handler.
			tcs.SetResult(response.Result);
		}

		private void ISDKImportService_CreateFormattedAttributeResponse_ResponseMessageHandler(ISDKImportService_CreateFormattedAttributeResponse response)
		{
			TaskCompletionSource<AttributeKey> tcs = null;
			lock (_requests)
			{
				object request;
				if (!_requests.TryGetValue(response.CorrelationId, out request))
					return;
				_requests.Remove(response.CorrelationId);
				tcs = (TaskCompletionSource<AttributeKey>)request;
			}

			tcs.SetResult(response.Result);
		}

		private void ISDKImportService_CreateAttributeGroupResponse_ResponseMessageHandler(ISDKImportService_CreateAttributeGroupResponse response)
		{
			TaskCompletionSource<AttributeKey> tcs = null;
			lock (_requests)
			{
				object request;
				if (!_requests.TryGetValue(response.CorrelationId, out request))
					return;
				_requests.Remove(response.CorrelationId);
				tcs = (TaskCompletionSource<AttributeKey>)request;
			}

			tcs.SetResult(response.Result);
		}

		private void ISDKImportService_CreateLinkedAttributeResponse_ResponseMessageHandler(ISDKImportService_CreateLinkedAttributeResponse response)
		{
			TaskCompletionSource<AttributeKey> tcs = null;
			lock (_requests)
			{
				object request;
				if (!_requests.TryGetValue(response.CorrelationId, out request))
					return;
				_requests.Remove(response.CorrelationId);
				tcs = (TaskCompletionSource<AttributeKey>)request;
			}

			tcs.SetResult(response.Result);
		}

		private void ISDKImportService_CreateSummaryAttributeResponse_ResponseMessageHandler(ISDKImportService_CreateSummaryAttributeResponse response)
		{
			TaskCompletionSource<AttributeKey> tcs = null;
			lock (_requests)
			{
				object request;
				if (!_requests.TryGetValue(response.CorrelationId, out request))
					return;
				_requests.Remove(response.CorrelationId);
				tcs = (TaskCompletionSource<AttributeKey>)request;
			}

			tcs.SetResult(response.Result);
		}

		private void ISDKImportService_CreateFormulaAttributeResponse_ResponseMessageHandler(ISDKImportService_CreateFormulaAttributeResponse response)
		{
			TaskCompletionSource<AttributeKey> tcs = null;
			lock (_requests)
			{
				object request;
				if (!_requests.TryGetValue(response.CorrelationId, out request))
					return;
				_requests.Remove(response.CorrelationId);
				tcs = (TaskCompletionSource<AttributeKey>)request;
			}

			tcs.SetResult(response.Result);
		}

		/// <summary>
		/// Void-operation handlers cast to TaskCompletionSource&lt;Object&gt; and complete with
		/// null, since the response carries no value the caller uses.
		/// </summary>
		private void ISDKImportService_CreateCoupledGroupResponse_ResponseMessageHandler(ISDKImportService_CreateCoupledGroupResponse response)
		{
			TaskCompletionSource<Object> tcs = null;
			lock (_requests)
			{
				object request;
				if (!_requests.TryGetValue(response.CorrelationId, out request))
					return;
				_requests.Remove(response.CorrelationId);
				tcs = (TaskCompletionSource<Object>)request;
			}

			tcs.SetResult(null);
		}

		private void ISDKImportService_SetDerivedAttributeReferences1Response_ResponseMessageHandler(ISDKImportService_SetDerivedAttributeReferences1Response response)
		{
			TaskCompletionSource<Object> tcs = null;
			lock (_requests)
			{
				object request;
				if (!_requests.TryGetValue(response.CorrelationId, out request))
					return;
				_requests.Remove(response.CorrelationId);
				tcs = (TaskCompletionSource<Object>)request;
			}

			tcs.SetResult(null);
		}

		private void ISDKImportService_SetDerivedAttributeReferences2Response_ResponseMessageHandler(ISDKImportService_SetDerivedAttributeReferences2Response response)
		{
			TaskCompletionSource<Object> tcs = null;
			lock (_requests)
			{
				object request;
				if (!_requests.TryGetValue(response.CorrelationId, out request))
					return;
				_requests.Remove(response.CorrelationId);
				tcs = (TaskCompletionSource<Object>)request;
			}

			tcs.SetResult(null);
		}

		private void ISDKImportService_SetDerivedAttributeReferences3Response_ResponseMessageHandler(ISDKImportService_SetDerivedAttributeReferences3Response response)
		{
			TaskCompletionSource<Object> tcs = null;
			lock (_requests)
			{
				object request;
				if (!_requests.TryGetValue(response.CorrelationId, out request))
					return;
				_requests.Remove(response.CorrelationId);
				tcs = (TaskCompletionSource<Object>)request;
			}

			tcs.SetResult(null);
		}

		private void ISDKImportService_SetFormulaAlwaysToComputeResponse_ResponseMessageHandler(ISDKImportService_SetFormulaAlwaysToComputeResponse response)
		{
			TaskCompletionSource<Object> tcs = null;
			lock (_requests)
			{
				object request;
				if (!_requests.TryGetValue(response.CorrelationId, out request))
					return;
				_requests.Remove(response.CorrelationId);
				tcs = (TaskCompletionSource<Object>)request;
			}

			tcs.SetResult(null);
		}

		/// <summary>
		/// The reply only signals that the records request finished; its content is not read beyond
		/// CorrelationId.
		/// </summary>
		private void ISDKImportService_AddRecordsResponse_ResponseMessageHandler(ISDKImportService_AddRecordsResponse response)
		{
			TaskCompletionSource<Object> tcs = null;
			lock (_requests)
			{
				object request;
				if (!_requests.TryGetValue(response.CorrelationId, out request))
					return;
				_requests.Remove(response.CorrelationId);
				tcs = (TaskCompletionSource<Object>)request;
			}

			tcs.SetResult(null);
		}

		private void ISDKImportService_InitializeTableResponse_ResponseMessageHandler(ISDKImportService_InitializeTableResponse response)
		{
			TaskCompletionSource<Object> tcs = null;
			lock (_requests)
			{
				object request;
				if (!_requests.TryGetValue(response.CorrelationId, out request))
					return;
				_requests.Remove(response.CorrelationId);
				tcs = (TaskCompletionSource<Object>)request;
			}

			// Last of the handlers; as in the others, a reply for an id missing from _requests has
			// already returned before this point.
			tcs.SetResult(null);
		}
    }
}
