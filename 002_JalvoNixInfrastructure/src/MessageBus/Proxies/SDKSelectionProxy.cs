/*
 * Sends selection-clear and select requests over the message bus and hands back tasks that
 * complete when replies with the same correlation id come in. Each public method registers a
 * TaskCompletionSource in _requests under a new Guid before sending. The constructor's
 * subscriptions route each ClearSelection or Select reply, or a ResponseErrorMessage, back to that
 * entry by CorrelationId, removing it before completing or faulting the task. All reads and writes
 * of _requests lock the dictionary.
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
	public class SDKSelectionProxy : ISDKSelectionService
	{
        private readonly IMessageBus _messageBus;
        /// <summary>
        /// Maps an outstanding request's MessageId to its TaskCompletionSource&lt;object&gt;;
        /// entries are removed only by the reply handlers below.
        /// </summary>
        private System.Collections.Generic.Dictionary<System.Guid, object> _requests = new System.Collections.Generic.Dictionary<System.Guid, object>();

        public SDKSelectionProxy(IMessageBus messageBus)
	        {
	            _messageBus = messageBus;

                SubscribeToEventMessages();
                // Subscriptions are in place from construction, so no reply can arrive unhandled
                // for a request this proxy sent.
                SubscribeToResponseMessages();
	        }

        private void SubscribeToEventMessages()
        {
        }

        private void SubscribeToResponseMessages()
        {
            _messageBus.Subscribe<ISDKSelectionService_ClearSelectionResponse>(ISDKSelectionService_ClearSelectionResponse_ResponseMessageHandler);
            _messageBus.Subscribe<ISDKSelectionService_SelectResponse>(ISDKSelectionService_SelectResponse_ResponseMessageHandler);
            _messageBus.Subscribe<ResponseErrorMessage>(ResponseErrorMessageHandler);
			}

        public Task ClearSelection(InfoscapeKey infoscapeKey)
        {
            var completionSource = new TaskCompletionSource<object>();
            var request = new ISDKSelectionService_ClearSelectionRequest
            {
                InfoscapeKey = infoscapeKey
            };
            request.MessageId = Guid.NewGuid();

            lock (_requests)
            {
                // Registered before Send so a reply delivered during Send can be matched;
                // Dictionary.Add would throw on a repeated id, which a new Guid makes practically
                // impossible.
                _requests.Add(request.MessageId, completionSource);
            }

            _messageBus.Send(request);
            // The task completes with null on a ClearSelection reply, or faults with
            // JalvoNixServerException on an error reply.
            return completionSource.Task;
        }

        public Task Select(InfoscapeKey infoscapeKey, AttributeKey attributeKey, ConditionDto condition)
        {
            var completionSource = new TaskCompletionSource<object>();
            var request = new ISDKSelectionService_SelectRequest
            {
                InfoscapeKey = infoscapeKey,
                AttributeKey = attributeKey,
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

        private void ResponseErrorMessageHandler(ResponseErrorMessage response)
        {
            object completionSource;
            lock (_requests)
            {
                // The lookup runs inside the lock, so an id removed concurrently by another reply is
                // simply ignored.
                if (!_requests.TryGetValue(response.CorrelationId, out completionSource))
                    return;
                // Removing before completing keeps a duplicate reply from completing the same task
                // twice.
                _requests.Remove(response.CorrelationId);
            }

            // The server error becomes an JalvoNixServerException on the caller's task.
            var exception = new JalvoNixServerException(response.Error);
            ((dynamic)completionSource).SetException(exception);
        }

        private void ISDKSelectionService_ClearSelectionResponse_ResponseMessageHandler(ISDKSelectionService_ClearSelectionResponse response)
        {
            TaskCompletionSource<object> completionSource;
            lock (_requests)
            {
                object request;
                if (!_requests.TryGetValue(response.CorrelationId, out request))
                    return;
                // Each stored value is a TaskCompletionSource<object>; the reply kind is not
                // checked against the request, so the id alone picks the task.
                completionSource = (TaskCompletionSource<object>)request;
                _requests.Remove(response.CorrelationId);
            }

            // Set outside the lock, since code awaiting the task may resume inline on this thread.
            completionSource.SetResult(null);
        }

        private void ISDKSelectionService_SelectResponse_ResponseMessageHandler(ISDKSelectionService_SelectResponse response)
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

            // Completes with null, so Select reports only success or failure and returns no data.
            completionSource.SetResult(null);
        }
	}
}
