/*
 * Implements the catalog service over a message bus: each call sends a request tagged with a fresh
 * id and returns a task that completes when a matching response or error message arrives. Pending
 * requests live in a dictionary keyed by that id, guarded by a lock and shared between the calling
 * method and the bus handlers. Subscriptions are made in the constructor, before any request can
 * be sent.
 */
using JalvoNix.Infrastructure.DataObjects;
using JalvoNix.Infrastructure.Exceptions;
using JalvoNix.Infrastructure.MessageBus;
using JalvoNix.Infrastructure.MessageBus.Messages;
using JalvoNix.Infrastructure.Services;
using System;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace JalvoNix.Infrastructure.MessageBus.Proxies
{
    public class CatalogProxy : ICatalogService
    {
        private readonly IMessageBus _messageBus;
        /// <summary>
        /// Maps each pending request id to its TaskCompletionSource, stored as object so one table
        /// can hold sources of any result type; every access locks on this dictionary.
        /// </summary>
        private Dictionary<Guid, object> _requests = new Dictionary<Guid, object>();
        public CatalogProxy(IMessageBus messageBus)
        {
            _messageBus = messageBus;
            SubscribeToEventMessages();
            SubscribeToResponseMessages();
        }

        private void SubscribeToEventMessages()
        {
        }

        private void SubscribeToResponseMessages()
        {
            _messageBus.Subscribe<ICatalogService_GetCatalogItemsResponse>(ICatalogService_GetCatalogItemsResponse_ResponseMessageHandler);
            _messageBus.Subscribe<ResponseErrorMessage>(ResponseErrorMessageHandler);
        }

        public Task<IEnumerable<TableDto>> GetCatalogItems()
        {
            var tcs = new TaskCompletionSource<IEnumerable<TableDto>>();
            var request = new ICatalogService_GetCatalogItemsRequest();
            request.MessageId = Guid.NewGuid();
            lock (_requests)
            {
                // The entry is added before Send, so a response that arrives immediately still
                // finds it.
                _requests.Add(request.MessageId, tcs);
            }

            _messageBus.Send(request);

            return tcs.Task;
        }

        private void ResponseErrorMessageHandler(ResponseErrorMessage response)
        {
            // Declared dynamic because the pending source's result type varies, so SetException is
            // bound at runtime.
            dynamic requestTaskCompletionSource;
            lock (_requests)
            {
                object request;
                // A message whose correlation id has no entry, because it was already completed or
                // was never sent from here, is ignored.
                if (!_requests.TryGetValue(response.CorrelationId, out request))
                    return;
                _requests.Remove(response.CorrelationId);
                requestTaskCompletionSource = request;
            }
            var exception = new JalvoNixServerException(response.Error);
            // The task is completed outside the lock, so its continuations never run while the
            // lock is held.
            requestTaskCompletionSource.SetException(exception);
        }

        private void ICatalogService_GetCatalogItemsResponse_ResponseMessageHandler(ICatalogService_GetCatalogItemsResponse response)
        {
            TaskCompletionSource<IEnumerable<TableDto>> requestTaskCompletionSource;
            lock (_requests)
            {
                object request;
                if (!_requests.TryGetValue(response.CorrelationId, out request))
                    return;
                _requests.Remove(response.CorrelationId);
                requestTaskCompletionSource = (TaskCompletionSource<IEnumerable<TableDto>>)request;
            }

            requestTaskCompletionSource.SetResult(response.Result);
        }
    }
}
