/*
 * Turns each ISDKService call into a request message on a message bus, and turns the matching
 * reply message back into a finished task. Each public method creates a TaskCompletionSource,
 * gives the request a fresh Guid MessageId, stores the source in _requests under that id and then
 * sends the request. When a reply arrives, its CorrelationId is used to find and remove the stored
 * source. The source is then completed with the reply's result, or faulted with a
 * JalvoNixServerException for a ResponseErrorMessage. Every read or write of _requests happens
 * inside a lock on that dictionary, so request calls and reply handlers never change it at the
 * same time.
 */
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.DataObjects;
using JalvoNix.Infrastructure.Exceptions;
using JalvoNix.Infrastructure.MessageBus.Messages;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using JalvoNix.Infrastructure.Services;

namespace JalvoNix.Infrastructure.MessageBus.Proxies
{
    /// <summary>
    /// No work is done locally: the outcome of every call depends on a reply message whose
    /// CorrelationId equals the MessageId of the request sent for that call.
    /// </summary>
    public class SDKProxy : ISDKService
    {
        private readonly IMessageBus _messageBus;
        /// <summary>
        /// Pending requests, keyed by MessageId. The value type is dynamic because each entry is a
        /// TaskCompletionSource of a different result type (TableKey, long, object and others). The
        /// typed handlers cast it back, and the error handler calls SetException without knowing
        /// the type. An entry lives from just before Send until the first reply with its id removes
        /// it. If no reply ever comes, the entry stays and the task never completes.
        /// </summary>
        private Dictionary<Guid, dynamic> _requests = new Dictionary<Guid, dynamic>();

        public SDKProxy(IMessageBus messageBus)
        {
            _messageBus = messageBus;

            this.SubscribeToEventMessages();
            // Handlers are registered in the constructor, before any public method can be called,
            // so a reply to the very first request already has a handler to reach.
            this.SubscribeToResponseMessages();
        }

        private void SubscribeToEventMessages()
        {

        }

        /// <summary>
        /// Each reply type gets its own handler. Each handler's cast must name the same
        /// TaskCompletionSource type that the matching request method stored. For example,
        /// CreateTable stores TaskCompletionSource&lt;TableKey&gt;, and the CreateTable response
        /// handler casts to exactly that type.
        /// </summary>
        private void SubscribeToResponseMessages()
        {
            _messageBus.Subscribe<ISDKService_CreateTableResponse>(this.ISDKService_CreateTableResponse_ResponseMessageHandler);
            _messageBus.Subscribe<ISDKService_RemoveTableResponse>(this.ISDKService_RemoveTableResponse_ResponseMessageHandler);
            _messageBus.Subscribe<ISDKService_GetTableClassesResponse>(this.ISDKService_GetTableClassesResponse_ResponseMessageHandler);
            _messageBus.Subscribe<ISDKService_GetTablesResponse>(this.ISDKService_GetTablesResponse_ResponseMessageHandler);
            _messageBus.Subscribe<ISDKService_GetAttributesResponse>(this.ISDKService_GetAttributesResponse_ResponseMessageHandler);
            _messageBus.Subscribe<ISDKService_GetRecordCountResponse>(this.ISDKService_GetRecordCountResponse_ResponseMessageHandler);
            _messageBus.Subscribe<ISDKService_GetQualifiedRecordCountResponse>(this.ISDKService_GetQualifiedRecordCountResponse_ResponseMessageHandler);
            _messageBus.Subscribe<ISDKService_GetSelectedRecordCountResponse>(this.ISDKService_GetSelectedRecordCountResponse_ResponseMessageHandler);
            _messageBus.Subscribe<ISDKService_CreateInfoscapeResponse>(this.ISDKService_CreateInfoscapeResponse_ResponseMessageHandler);
            _messageBus.Subscribe<ISDKService_RemoveInfoscapeResponse>(this.ISDKService_RemoveInfoscapeResponse_ResponseMessageHandler);
            // This one handler serves every request type. A reply whose id has already been
            // removed by the typed response, or by an earlier error, is ignored by the TryGetValue
            // check.
            _messageBus.Subscribe<ResponseErrorMessage>(this.ResponseErrorMessageHandler);
        }

        /// <summary>
        /// The returned task completes with the TableKey from the server reply. It faults with
        /// JalvoNixServerException if the server answers with an error message.
        /// </summary>
        public Task<TableKey> CreateTable(string tableName, string description, string tableClass, string tableKeyGuid)
        {
            var tcs = new TaskCompletionSource<TableKey>();

            var request = new ISDKService_CreateTableRequest
            {
                TableName = tableName,
                Description = description,
                TableClass = tableClass,
                TableKeyGuid = tableKeyGuid
            };

            // A new Guid per call keeps ids distinct, so the Add below does not meet an existing
            // key. The reply handlers find the request by the reply's CorrelationId, so that value
            // must equal this MessageId.
            request.MessageId = Guid.NewGuid();

            lock (_requests)
            {
                // The entry is registered before Send. If the reply is handled before Send
                // returns, the entry must already be present; otherwise TryGetValue would miss it
                // and the task would never complete.
                _requests.Add(request.MessageId, tcs);
            }

            _messageBus.Send(request);

            // The caller gets the task at once. A reply handler completes it later; this method
            // never does.
            return tcs.Task;
        }

        public Task RemoveTable(TableKey tableKey)
        {
            // TaskCompletionSource<object> stands in for a call with no result. Its Task<object>
            // is returned as a plain Task, and the RemoveTable handler completes it with
            // SetResult(null).
            var tcs = new TaskCompletionSource<object>();

            var request = new ISDKService_RemoveTableRequest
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

        public Task<IEnumerable<string>> GetTableClasses()
        {
            var tcs = new TaskCompletionSource<IEnumerable<string>>();

            // This request carries nothing but its MessageId.
            var request = new ISDKService_GetTableClassesRequest();

            request.MessageId = Guid.NewGuid();

            lock (_requests)
            {
                _requests.Add(request.MessageId, tcs);
            }

            _messageBus.Send(request);

            return tcs.Task;
        }

        public Task<IEnumerable<TableDto>> GetTables()
        {
            var tcs = new TaskCompletionSource<IEnumerable<TableDto>>();

            var request = new ISDKService_GetTablesRequest();

            request.MessageId = Guid.NewGuid();

            lock (_requests)
            {
                _requests.Add(request.MessageId, tcs);
            }

            _messageBus.Send(request);

            return tcs.Task;
        }

        public Task<IEnumerable<AttributeDto>> GetAttributes(TableKey tableKey)
        {
            var tcs = new TaskCompletionSource<IEnumerable<AttributeDto>>();

            var request = new ISDKService_GetAttributesRequest()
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

        /// <summary>
        /// GetRecordCount, GetQualifiedRecordCount and GetSelectedRecordCount have the same shape
        /// and result type. Only their request and reply message types, and so their handlers, tell
        /// them apart.
        /// </summary>
        public Task<long> GetRecordCount(InfoscapeKey infoscapeKey)
        {
            var tcs = new TaskCompletionSource<long>();

            var request = new ISDKService_GetRecordCountRequest()
            {
                InfoscapeKey = infoscapeKey
            };

            request.MessageId = Guid.NewGuid();

            lock (_requests)
            {
                _requests.Add(request.MessageId, tcs);
            }

            _messageBus.Send(request);

            return tcs.Task;
        }

        public Task<long> GetQualifiedRecordCount(InfoscapeKey infoscapeKey)
        {
            var tcs = new TaskCompletionSource<long>();

            var request = new ISDKService_GetQualifiedRecordCountRequest()
            {
                InfoscapeKey = infoscapeKey
            };

            request.MessageId = Guid.NewGuid();

            lock (_requests)
            {
                _requests.Add(request.MessageId, tcs);
            }

            _messageBus.Send(request);

            return tcs.Task;
        }

        public Task<long> GetSelectedRecordCount(InfoscapeKey infoscapeKey)
        {
            var tcs = new TaskCompletionSource<long>();

            var request = new ISDKService_GetSelectedRecordCountRequest()
            {
                InfoscapeKey = infoscapeKey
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
        /// Takes a TableKey and yields an InfoscapeKey, the key type taken by the record-count
        /// methods and by RemoveInfoscape.
        /// </summary>
        public Task<InfoscapeKey> CreateInfoscape(TableKey tableKey)
        {
            var tcs = new TaskCompletionSource<InfoscapeKey>();

            var request = new ISDKService_CreateInfoscapeRequest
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

        /// <summary>
        /// Like RemoveTable, this returns the Task of a TaskCompletionSource&lt;object&gt;, which
        /// its handler completes with null.
        /// </summary>
        public Task RemoveInfoscape(InfoscapeKey infoscapeKey)
        {
            var tcs = new TaskCompletionSource<object>();

            var request = new ISDKService_RemoveInfoscapeRequest
            {
                InfoscapeKey = infoscapeKey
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
            // Declared dynamic because the stored source can be any TaskCompletionSource<T>.
            // SetException is bound at run time to whichever type was stored.
            dynamic tcs = null;

            lock (_requests)
            {
                object request;
                // A missing id means an earlier reply, typed or error, has already completed this
                // request, or the id was never stored by this proxy. In either case the reply is
                // dropped.
                if (!_requests.TryGetValue(response.CorrelationId, out request))
                    return;
                // The lookup and the removal happen under the same lock, so only one reply can
                // claim a given entry. As a result, SetResult or SetException is reached at most
                // once per source.
                _requests.Remove(response.CorrelationId);

                tcs = request;
            }

            var exception = new JalvoNixServerException(response.Error);
            // Called after the lock is released. Completing a TaskCompletionSource can run the
            // awaiting code's continuations synchronously, and those would otherwise run while
            // _requests is still locked.
            tcs.SetException(exception);
        }

        private void ISDKService_CreateTableResponse_ResponseMessageHandler(ISDKService_CreateTableResponse response)
        {
            TaskCompletionSource<TableKey> tcs = null;

            lock (_requests)
            {
                object request;
                if (!_requests.TryGetValue(response.CorrelationId, out request))
                    return;
                _requests.Remove(response.CorrelationId);

                // Precondition: the CorrelationId of a CreateTable response must be an id stored
                // by CreateTable, because only that entry holds a TaskCompletionSource<TableKey>.
                tcs = (TaskCompletionSource<TableKey>)request;
            }

            // As in every handler, the result is set outside the lock, for the same reason given
            // in the error handler.
            tcs.SetResult(response.Result);
        }

        private void ISDKService_RemoveTableResponse_ResponseMessageHandler(ISDKService_RemoveTableResponse response)
        {
            TaskCompletionSource<object> tcs = null;

            lock (_requests)
            {
                object request;
                if (!_requests.TryGetValue(response.CorrelationId, out request))
                    return;
                _requests.Remove(response.CorrelationId);

                tcs = (TaskCompletionSource<object>)request;
            }

            // There is no result to pass on, so null completes the Task<object> that RemoveTable
            // returned as a plain Task.
            tcs.SetResult(null);
        }

        private void ISDKService_GetTableClassesResponse_ResponseMessageHandler(ISDKService_GetTableClassesResponse response)
        {
            TaskCompletionSource<IEnumerable<string>> tcs = null;

            lock (_requests)
            {
                object request;
                if (!_requests.TryGetValue(response.CorrelationId, out request))
                    return;
                _requests.Remove(response.CorrelationId);

                tcs = (TaskCompletionSource<IEnumerable<string>>)request;
            }

            // response.Result is passed through unchanged, so the caller receives whatever
            // sequence the reply carried.
            tcs.SetResult(response.Result);
        }

        private void ISDKService_GetTablesResponse_ResponseMessageHandler(ISDKService_GetTablesResponse response)
        {
            TaskCompletionSource<IEnumerable<TableDto>> tcs = null;

            lock (_requests)
            {
                object request;
                if (!_requests.TryGetValue(response.CorrelationId, out request))
                    return;
                _requests.Remove(response.CorrelationId);

                tcs = (TaskCompletionSource<IEnumerable<TableDto>>)request;
            }

            // The TableDto sequence is handed to the caller as the reply delivered it; nothing is
            // copied or checked here.
            tcs.SetResult(response.Result);
        }

        private void ISDKService_GetAttributesResponse_ResponseMessageHandler(ISDKService_GetAttributesResponse response)
        {
            TaskCompletionSource<IEnumerable<AttributeDto>> tcs = null;

            lock (_requests)
            {
                object request;
                if (!_requests.TryGetValue(response.CorrelationId, out request))
                    return;
                _requests.Remove(response.CorrelationId);

                tcs = (TaskCompletionSource<IEnumerable<AttributeDto>>)request;
            }

            // Completes the task returned by GetAttributes with the reply's AttributeDto sequence.
            tcs.SetResult(response.Result);
        }

        private void ISDKService_GetRecordCountResponse_ResponseMessageHandler(ISDKService_GetRecordCountResponse response)
        {
            TaskCompletionSource<long> tcs = null;

            lock (_requests)
            {
                object request;
                if (!_requests.TryGetValue(response.CorrelationId, out request))
                    return;
                _requests.Remove(response.CorrelationId);

                // Same lookup, remove and cast steps as the other handlers; only the source type,
                // TaskCompletionSource<long>, ties the entry to GetRecordCount.
                tcs = (TaskCompletionSource<long>)request;
            }

            tcs.SetResult(response.Result);
        }

        private void ISDKService_GetQualifiedRecordCountResponse_ResponseMessageHandler(ISDKService_GetQualifiedRecordCountResponse response)
        {
            TaskCompletionSource<long> tcs = null;

            lock (_requests)
            {
                object request;
                if (!_requests.TryGetValue(response.CorrelationId, out request))
                    return;
                _requests.Remove(response.CorrelationId);

                tcs = (TaskCompletionSource<long>)request;
            }

            // The qualified count goes to the task from GetQualifiedRecordCount, whose id this
            // reply must carry.
            tcs.SetResult(response.Result);
        }

        private void ISDKService_GetSelectedRecordCountResponse_ResponseMessageHandler(ISDKService_GetSelectedRecordCountResponse response)
        {
            TaskCompletionSource<long> tcs = null;

            lock (_requests)
            {
                object request;
                if (!_requests.TryGetValue(response.CorrelationId, out request))
                    return;
                _requests.Remove(response.CorrelationId);

                tcs = (TaskCompletionSource<long>)request;
            }

            // The selected count goes to the task from GetSelectedRecordCount, whose id this reply
            // must carry.
            tcs.SetResult(response.Result);
        }

        private void ISDKService_CreateInfoscapeResponse_ResponseMessageHandler(ISDKService_CreateInfoscapeResponse response)
        {
            TaskCompletionSource<InfoscapeKey> tcs = null;

            lock (_requests)
            {
                object request;
                if (!_requests.TryGetValue(response.CorrelationId, out request))
                    return;
                _requests.Remove(response.CorrelationId);

                tcs = (TaskCompletionSource<InfoscapeKey>)request;
            }

            // The InfoscapeKey from the reply becomes the result of the task returned by
            // CreateInfoscape.
            tcs.SetResult(response.Result);
        }

        private void ISDKService_RemoveInfoscapeResponse_ResponseMessageHandler(ISDKService_RemoveInfoscapeResponse response)
        {
            TaskCompletionSource<object> tcs = null;

            lock (_requests)
            {
                object request;
                if (!_requests.TryGetValue(response.CorrelationId, out request))
                    return;
                _requests.Remove(response.CorrelationId);

                tcs = (TaskCompletionSource<object>)request;
            }

            // Mirrors the RemoveTable handler: null completes the untyped task returned by
            // RemoveInfoscape.
            tcs.SetResult(null);
        }
    }
}
