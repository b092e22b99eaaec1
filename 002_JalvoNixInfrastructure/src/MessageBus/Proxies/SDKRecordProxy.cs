/*
 * Turns record insert, delete and update calls into request messages on the message bus and
 * returns a task that finishes when the matching reply arrives. Each call stamps its request with
 * a fresh Guid, stores a TaskCompletionSource under that id in _requests, then sends the request.
 * The handlers subscribed in the constructor find the entry by the reply's CorrelationId, remove
 * it, and then either complete the task or fault it with JalvoNixServerException when a
 * ResponseErrorMessage comes back. _requests is the only shared state, and every access to it
 * locks the dictionary itself.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.Exceptions;
using JalvoNix.Infrastructure.Expressions;
using JalvoNix.Infrastructure.MessageBus.Messages;
using JalvoNix.Infrastructure.Services;

namespace JalvoNix.Infrastructure.MessageBus.Proxies
{
	public class SDKRecordProxy : ISDKRecordService
	{
        private readonly IMessageBus _messageBus;
        /// <summary>
        /// Pending calls keyed by request MessageId, each value being one call's
        /// TaskCompletionSource&lt;object&gt; held as object; an entry leaves only when a reply or
        /// error carrying its id is handled.
        /// </summary>
        private System.Collections.Generic.Dictionary<System.Guid, object> _requests = new System.Collections.Generic.Dictionary<System.Guid, object>();

        public SDKRecordProxy(IMessageBus messageBus)
	        {
	            _messageBus = messageBus;

                // Subscribing here means replies are handled as soon as the proxy exists, before
                // any request can be sent.
                SubscribeToEventMessages();
                SubscribeToResponseMessages();
	        }

        private void SubscribeToEventMessages()
        {
        }

        private void SubscribeToResponseMessages()
        {
            _messageBus.Subscribe<ISDKRecordService_InsertRecordsResponse>(ISDKRecordService_InsertRecordsResponse_ResponseMessageHandler);
            _messageBus.Subscribe<ISDKRecordService_DeleteRecordsResponse>(ISDKRecordService_DeleteRecordsResponse_ResponseMessageHandler);
            _messageBus.Subscribe<ISDKRecordService_UpdateRecordsResponse>(ISDKRecordService_UpdateRecordsResponse_ResponseMessageHandler);
            _messageBus.Subscribe<ResponseErrorMessage>(ResponseErrorMessageHandler);
			}

        public Task InsertRecords(TableKey tableKey, IList<string[]> records)
        {
            var completionSource = new TaskCompletionSource<object>();
            var request = new ISDKRecordService_InsertRecordsRequest
            {
                TableKey = tableKey,
                Records = records
            };
            request.MessageId = Guid.NewGuid();

            // The entry is added before Send so that a reply delivered while Send is still running
            // can find it; a reply that arrived before the entry existed would be dropped and the
            // task would never finish.
            lock (_requests)
            {
                _requests.Add(request.MessageId, completionSource);
            }

            _messageBus.Send(request);
            // The task completes with a null result, so callers can only await it for completion
            // or failure.
            return completionSource.Task;
        }

        public Task DeleteRecords(TableKey tableKey, ConditionDto condition)
        {
            var completionSource = new TaskCompletionSource<object>();
            var request = new ISDKRecordService_DeleteRecordsRequest
            {
                TableKey = tableKey,
                Condition = condition
            };
            request.MessageId = Guid.NewGuid();

            lock (_requests)
            {
                _requests.Add(request.MessageId, completionSource);
            }

            _messageBus.Send(request);
            return completionSource.Task;
        }

        public Task UpdateRecords(TableKey tableKey, ConditionDto condition, IList<AssigmentDto> assigments)
        {
            var completionSource = new TaskCompletionSource<object>();
            var request = new ISDKRecordService_UpdateRecordsRequest
            {
                TableKey = tableKey,
                Condition = condition,
                Assigments = assigments
            };
            request.MessageId = Guid.NewGuid();

            lock (_requests)
            {
                _requests.Add(request.MessageId, completionSource);
            }

            _messageBus.Send(request);
            return completionSource.Task;
        }

        private void ResponseErrorMessageHandler(ResponseErrorMessage response)
        {
            object completionSource;
            lock (_requests)
            {
                // A correlation id with no entry here, including one already answered, is ignored.
                if (!_requests.TryGetValue(response.CorrelationId, out completionSource))
                    return;
                // Removing inside the lock means a second reply for the same id finds nothing, so
                // the task is never completed twice, which would throw.
                _requests.Remove(response.CorrelationId);
            }

            // The entry is stored as object, so SetException is bound at runtime on the
            // TaskCompletionSource<object>; it runs outside the lock because continuations of the
            // task may run inline on this thread.
            var exception = new JalvoNixServerException(response.Error);
            ((dynamic)completionSource).SetException(exception);
        }

        private void ISDKRecordService_InsertRecordsResponse_ResponseMessageHandler(ISDKRecordService_InsertRecordsResponse response)
        {
            TaskCompletionSource<object> completionSource;
            lock (_requests)
            {
                object request;
                if (!_requests.TryGetValue(response.CorrelationId, out request))
                    return;
                // Every entry is a TaskCompletionSource<object>, so this cast holds; the reply
                // type is not matched against the request kind, and the id alone picks the task.
                completionSource = (TaskCompletionSource<object>)request;
                _requests.Remove(response.CorrelationId);
            }

            // Completed outside the lock, for the same reason as in the error handler.
            completionSource.SetResult(null);
        }

        private void ISDKRecordService_DeleteRecordsResponse_ResponseMessageHandler(ISDKRecordService_DeleteRecordsResponse response)
        {
            TaskCompletionSource<object> completionSource;
            lock (_requests)
            {
                object request;
                if (!_requests.TryGetValue(response.CorrelationId, out request))
                    return;
                completionSource = (TaskCompletionSource<object>)request;
                _requests.Remove(response.CorrelationId);
            }

            completionSource.SetResult(null);
        }

        private void ISDKRecordService_UpdateRecordsResponse_ResponseMessageHandler(ISDKRecordService_UpdateRecordsResponse response)
        {
            TaskCompletionSource<object> completionSource;
            lock (_requests)
            {
                object request;
                if (!_requests.TryGetValue(response.CorrelationId, out request))
                    return;
                completionSource = (TaskCompletionSource<object>)request;
                _requests.Remove(response.CorrelationId);
            }

            completionSource.SetResult(null);
        }
	}
}
