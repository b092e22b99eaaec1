/*
 * Implements the schema service over a message bus. Each call sends a request message tagged with
 * a fresh id and returns a task. That task completes when a response or error message arrives
 * whose correlation id matches the request id. Pending completion sources are kept in a shared
 * dictionary keyed by that id, guarded by a lock, and used by both the calling method and the bus
 * handlers. Subscriptions are made in the constructor, before any request can be sent.
 */
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.DataObjects;
using JalvoNix.Infrastructure.Exceptions;
using JalvoNix.Infrastructure.MessageBus.Messages;
using JalvoNix.Infrastructure.Services;

using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace JalvoNix.Infrastructure.MessageBus.Proxies
{
    public class SchemaProxy: ISchemaService
    {
        private readonly IMessageBus _messageBus;

        /// <summary>
        /// Values are completion sources stored as object, so the error handler can complete any of
        /// them without knowing its result type.
        /// </summary>
        private Dictionary<Guid, Object> _requests = new Dictionary<Guid, Object>();

        public SchemaProxy(IMessageBus messageBus)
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
            _messageBus.Subscribe<ISchemaService_GetAttributesResponse>(ISchemaService_GetAttributesResponse_ResponseMessageHandler);

            _messageBus.Subscribe<ResponseErrorMessage>(ResponseErrorMessageHandler);
        }

        #region ISchemaService Implementation

        public Task<IEnumerable<AttributeDto>> GetAttributes(TableKey tableKey)
        {
            TaskCompletionSource<IEnumerable<AttributeDto>> tcs = new TaskCompletionSource<IEnumerable<AttributeDto>>();

            ISchemaService_GetAttributesRequest request = new ISchemaService_GetAttributesRequest()
            {
                TableKey = tableKey,
            };
            request.MessageId = Guid.NewGuid();

            lock(_requests)
            {
                // The entry is registered before sending so that a fast response can already find
                // it; registering later would let the handler return early and leave the task
                // pending.
                _requests.Add(request.MessageId, tcs);
            }

            _messageBus.Send(request);

            return tcs.Task;
        }

        #endregion

        private void ResponseErrorMessageHandler(ResponseErrorMessage response)
        {
            dynamic tcs = null;
            
            lock(_requests)
            {
                object o;
                // Unknown ids are ignored, so a duplicate reply finds nothing because the first
                // one removed the entry.
                if(_requests.TryGetValue(response.CorrelationId, out o) == false) return;

                _requests.Remove(response.CorrelationId);

                tcs = o;
            }

            JalvoNixServerException exception = new JalvoNixServerException(response.Error);
            // Completion happens outside the lock, so continuations that run synchronously do not
            // execute while the lock is held.
            tcs.SetException(exception);
        }

        private void ISchemaService_GetAttributesResponse_ResponseMessageHandler(ISchemaService_GetAttributesResponse response)
        {
            TaskCompletionSource<IEnumerable<AttributeDto>> tcs = null;
            
            lock(_requests)
            {
                object o;
                if(_requests.TryGetValue(response.CorrelationId, out o) == false) return;

                _requests.Remove(response.CorrelationId);

                // Only GetAttributes adds entries, so this cast matches the type it stored.
                tcs = (TaskCompletionSource<IEnumerable<AttributeDto>>)o;
            }

            tcs.SetResult(response.Result);
        }
    }
}
