/*
 * Turns each zoom call into a request message on the bus and returns a task that completes when
 * the matching reply arrives. Each call creates a TaskCompletionSource, stores it in _requests
 * under a fresh MessageId, and then sends the request. The handlers subscribed in the constructor
 * look up the reply's CorrelationId in that dictionary, remove the entry and complete the task. A
 * typed response completes the task with a null result, while a ResponseErrorMessage faults it
 * with a JalvoNixServerException. The dictionary is the only shared state, and every access to it
 * happens under a lock on it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.Expressions;
using JalvoNix.Infrastructure.MessageBus.Messages;
using JalvoNix.Infrastructure.Services;

namespace JalvoNix.Infrastructure.MessageBus.Proxies
{
    public class SDKZoomProxy : ISDKZoomService
    {
        #region Fields

        private readonly IMessageBus _messageBus;

        /// <summary>
        /// Pending calls keyed by request MessageId, with each TaskCompletionSource&lt;object&gt;
        /// held as object; an entry lives from just before Send until the first reply carrying that
        /// id.
        /// </summary>
        private Dictionary<Guid, object> _requests = new Dictionary<Guid, object>();

        #endregion

        #region Constructors

        public SDKZoomProxy(IMessageBus messageBus)
        {
            _messageBus = messageBus;

            // Handlers are registered here, in the constructor, so they are in place before the
            // first request goes out.
            SubscribeToEventMessages();
            SubscribeToResponseMessages();
        }

        #endregion

        #region ISDKZoomService Members

        public Task ZoomIn(InfoscapeKey infoscapeKey, AttributeKey attributeKey, ConditionDto condition)
        {
            var tcs = new TaskCompletionSource<object>();

            var request = new ISDKZoomService_ZoomInRequest
                {
                    InfoscapeKey = infoscapeKey, AttributeKey = attributeKey, Condition = condition
                };
            // A new Guid per call gives each pending entry its own key, which the handlers match
            // against a reply's CorrelationId.
            request.MessageId=Guid.NewGuid();

            // The entry is stored before Send so that a reply handled straight away already finds
            // its task in _requests.
            lock (_requests)
            {
                _requests.Add(request.MessageId, tcs);
            }

            _messageBus.Send(request);

            // The task stays pending until a ZoomIn response or a ResponseErrorMessage with this
            // id is handled.
            return tcs.Task;
        }

        public Task ZoomExclude(InfoscapeKey infoscapeKey, AttributeKey attributeKey, ConditionDto condition)
        {
            var tcs = new TaskCompletionSource<object>();

            var request = new ISDKZoomService_ZoomExcludeRequest
                {
                    InfoscapeKey = infoscapeKey, AttributeKey = attributeKey, Condition = condition
                };
            request.MessageId=Guid.NewGuid();

            lock (_requests)
            {
                _requests.Add(request.MessageId, tcs);
            }

            _messageBus.Send(request);

            return tcs.Task;
        }

        public Task ZoomOut(InfoscapeKey infoscapeKey, IEnumerable<AttributeKey> attributeKeys)
        {
            // A sequence that is not an IList, such as a deferred LINQ query, is materialized once
            // here so the request carries a fixed list; a null argument makes ToList throw
            // ArgumentNullException before anything is queued.
            if (!(attributeKeys is IList))
            {
                attributeKeys = attributeKeys.ToList();
            }

            var tcs = new TaskCompletionSource<object>();

            var request = new ISDKZoomService_ZoomOutRequest
                {
                    InfoscapeKey = infoscapeKey, AttributeKeys = attributeKeys
                };
            request.MessageId=Guid.NewGuid();

            lock (_requests)
            {
                _requests.Add(request.MessageId, tcs);
            }

            _messageBus.Send(request);

            return tcs.Task;
        }

        public Task Reset(InfoscapeKey infoscapeKey)
        {
            var tcs = new TaskCompletionSource<object>();

            var request = new ISDKZoomService_ResetRequest {InfoscapeKey = infoscapeKey};
            request.MessageId=Guid.NewGuid();

            lock (_requests)
            {
                _requests.Add(request.MessageId, tcs);
            }

            _messageBus.Send(request);

            return tcs.Task;
        }

        #endregion

        #region Message Handling

        private void SubscribeToEventMessages()
        {

        }

        private void SubscribeToResponseMessages()
        {
            // Each reply type has its own handler, and ResponseErrorMessage uses the same pending
            // dictionary, so an error for any of the four calls faults that call's task.
            _messageBus.Subscribe<ISDKZoomService_ZoomInResponse>(ISDKZoomService_ZoomInResponse_ResponseMessageHandler);
            _messageBus.Subscribe<ISDKZoomService_ZoomExcludeResponse>(ISDKZoomService_ZoomExcludeResponse_ResponseMessageHandler);
            _messageBus.Subscribe<ISDKZoomService_ZoomOutResponse>(ISDKZoomService_ZoomOutResponse_ResponseMessageHandler);
            _messageBus.Subscribe<ISDKZoomService_ResetResponse>(ISDKZoomService_ResetResponse_ResponseMessageHandler);
            _messageBus.Subscribe<ResponseErrorMessage>(ResponseErrorMessageHandler);
        }

        private void ResponseErrorMessageHandler(ResponseErrorMessage response)
        {
            // Declared dynamic because the dictionary stores object; SetException is then bound at
            // run time on the TaskCompletionSource<object>.
            dynamic tcs;

            lock (_requests)
            {
                // Entry is removed inside the same lock as the read, so the task is completed at
                // most once through this path.
                // Replies whose CorrelationId is not pending are ignored, so an error or a second
                // reply for a request already completed is dropped.
                if(!_requests.TryGetValue(response.CorrelationId, out tcs))
                    return;
                _requests.Remove(response.CorrelationId);
            }

            // The task faults with the server's Error wrapped in a JalvoNixServerException, which
            // awaiting callers receive as the thrown exception.
            tcs.SetException(new JalvoNix.Infrastructure.Exceptions.JalvoNixServerException(response.Error)); 

        }

        private void ISDKZoomService_ZoomInResponse_ResponseMessageHandler(ISDKZoomService_ZoomInResponse response)
        {
            TaskCompletionSource<object> tcs;
            lock (_requests)
            {
                object m;
                if(!_requests.TryGetValue(response.CorrelationId, out m))
                    return;

                _requests.Remove(response.CorrelationId);

                tcs = (TaskCompletionSource<object>)m;
            }

            // Completed after the lock is released, so continuations that run synchronously inside
            // SetResult do not execute while _requests is held; the result is null because these
            // calls return a plain Task.
            tcs.SetResult(null);
        }

        private void ISDKZoomService_ZoomExcludeResponse_ResponseMessageHandler(ISDKZoomService_ZoomExcludeResponse response)
        {
            TaskCompletionSource<object> tcs;
            lock (_requests)
            {
                object m;
                if(!_requests.TryGetValue(response.CorrelationId, out m))
                    return;

                _requests.Remove(response.CorrelationId);

                tcs = (TaskCompletionSource<object>)m;
            }

            tcs.SetResult(null);
        }

        private void ISDKZoomService_ZoomOutResponse_ResponseMessageHandler(
            ISDKZoomService_ZoomOutResponse response)
        {
            TaskCompletionSource<object> tcs;
            lock (_requests)
            {
                object m;
                if(!_requests.TryGetValue(response.CorrelationId, out m))
                    return;

                _requests.Remove(response.CorrelationId);

                tcs = (TaskCompletionSource<object>)m;
            }

            tcs.SetResult(null);
        }

        private void ISDKZoomService_ResetResponse_ResponseMessageHandler(
            ISDKZoomService_ResetResponse response)
        {
            TaskCompletionSource<object> tcs;
            lock (_requests)
            {
                object m;
                if(!_requests.TryGetValue(response.CorrelationId, out m))
                    return;

                _requests.Remove(response.CorrelationId);

                tcs = (TaskCompletionSource<object>)m;
            }

            tcs.SetResult(null);
        }

        #endregion
    }
}
