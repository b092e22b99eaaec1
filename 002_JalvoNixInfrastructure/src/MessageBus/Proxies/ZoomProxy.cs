/*
 * Exposes five zoom operations as tasks backed by request and reply messages on the bus. Each
 * public method builds its request with the infoscape key (ZoomOutOnAttribute also carries an
 * attribute key), stamps a new Guid as MessageId, records a TaskCompletionSource<dynamic> in
 * _requests under it and sends. The matching reply handler removes the entry and completes the
 * task with null, since these replies carry no data. Callers get only a Task, so they can await
 * completion or failure but read no value. Error messages fault the pending task through the
 * shared error handler.
 */
using System;
using System.Collections.Generic;
using JalvoNix.Infrastructure.Services;
using JalvoNix.Infrastructure.MessageBus.Messages;
using System.Threading.Tasks;
using JalvoNix.Infrastructure.Common;
using System.Diagnostics.Contracts;
using JalvoNix.Infrastructure.Exceptions;

namespace JalvoNix.Infrastructure.MessageBus.Proxies
{
    public class ZoomProxy : IZoomService
    {
        private readonly IMessageBus _messageBus;
        public ZoomProxy(IMessageBus messageBus)
        {
            _messageBus = messageBus;
            // Subscriptions happen in the constructor, so a proxy is ready to receive replies as
            // soon as it exists; each instance subscribes its own handlers.
            this.SubscribeToEventMessages();
            this.SubscribeToResponseMessages();
            
        }

        

        #region Handling Requests and Responses using TaskCompletionSource

        /// <summary>
        /// Every entry is a TaskCompletionSource&lt;dynamic&gt; created by one of the five zoom
        /// methods; the dynamic value type lets the error handler call SetException without knowing
        /// the type.
        /// </summary>
        Dictionary<Guid, dynamic> _requests = new Dictionary<Guid, dynamic>();

        void SubscribeToEventMessages()
        {
            //Event messages must be subscribed here
        }

        void SubscribeToResponseMessages()
        {
            // Each reply kind has its own handler, but all of them look up the same dictionary by
            // CorrelationId alone, so matching never checks which operation raised the id.
            _messageBus.Subscribe<IZoomService_ZoomInResponse>(IZoomService_ZoomInResponse_ResponseMessageHandler);
            _messageBus.Subscribe<IZoomService_ZoomExcludeResponse>(IZoomService_ZoomExcludeResponse_ResponseMessageHandler);
            _messageBus.Subscribe<IZoomService_ZoomOutResponse>(IZoomService_ZoomOutResponse_ResponseMessageHandler);
            _messageBus.Subscribe<IZoomService_ZoomOutOnAttributeResponse>(IZoomService_ZoomOutOnAttributeResponse_ResponseMessageHandler);
            _messageBus.Subscribe<IZoomService_ResetResponse>(IZoomService_ResetResponse_ResponseMessageHandler);
            _messageBus.Subscribe<ResponseErrorMessage>(ResponseErrorMessageHandler);
        }


        public Task ZoomIn(InfoscapeKey infoscapeKey)
        {
            // A generic source is used even though the result is discarded; the Task returned
            // below hides its value.
            var completionSource = new TaskCompletionSource<dynamic>();
            var request = new IZoomService_ZoomInRequest { InfoscapeKey = infoscapeKey }; 
            // A fresh Guid keeps keys distinct, so the Add below doesn't hit an existing key.
            request.MessageId = Guid.NewGuid();
            
            // Registered before Send so a reply arriving right away is not dropped as unknown.
            lock(_requests)
                _requests.Add(request.MessageId, completionSource);

            _messageBus.Send(request);

            return completionSource.Task;
        }

        void IZoomService_ZoomInResponse_ResponseMessageHandler(IZoomService_ZoomInResponse response)
        {
            dynamic completionSourceDyn;
            // The check below runs inside the lock, so if two replies with one id arrive
            // together, only the first finds the entry and the second is dropped.
            lock(_requests)
            {
                // The locked TryGetValue is what drops replies for ids not raised here, including
                // error messages meant for other proxies on the same bus.
                if (!_requests.TryGetValue(response.CorrelationId, out completionSourceDyn))
                    return;
                _requests.Remove(response.CorrelationId);

            }

            var completionSource = (TaskCompletionSource<dynamic>)completionSourceDyn;
            // Null is the only result set; callers awaiting the plain Task see just success.
            completionSource.SetResult(null);
        }

        public Task ZoomExclude(InfoscapeKey infoscapeKey)
        {
            var completionSource = new TaskCompletionSource<dynamic>();
            var request = new IZoomService_ZoomExcludeRequest { InfoscapeKey = infoscapeKey }; 
            request.MessageId = Guid.NewGuid();
            
            lock(_requests)
                _requests.Add(request.MessageId, completionSource);

            _messageBus.Send(request);

            return completionSource.Task;
        }

        void IZoomService_ZoomExcludeResponse_ResponseMessageHandler(IZoomService_ZoomExcludeResponse response)
        {
            dynamic completionSourceDyn;
            lock(_requests)
            {
                if (!_requests.TryGetValue(response.CorrelationId, out completionSourceDyn))
                    return;
                _requests.Remove(response.CorrelationId);

            }

            // Cast is to TaskCompletionSource<dynamic>, the type every zoom method stores, then
            // completed outside the lock like ZoomIn.
            var completionSource = (TaskCompletionSource<dynamic>)completionSourceDyn;
            completionSource.SetResult(null);
        }

        public Task ZoomOut(InfoscapeKey infoscapeKey)
        {
            var completionSource = new TaskCompletionSource<dynamic>();
            var request = new IZoomService_ZoomOutRequest { InfoscapeKey = infoscapeKey }; 
            request.MessageId = Guid.NewGuid();
            
            lock(_requests)
                _requests.Add(request.MessageId, completionSource);

            _messageBus.Send(request);

            return completionSource.Task;
        }

        void IZoomService_ZoomOutResponse_ResponseMessageHandler(IZoomService_ZoomOutResponse response)
        {
            dynamic completionSourceDyn;
            lock(_requests)
            {
                if (!_requests.TryGetValue(response.CorrelationId, out completionSourceDyn))
                    return;
                _requests.Remove(response.CorrelationId);

            }

            var completionSource = (TaskCompletionSource<dynamic>)completionSourceDyn;
            completionSource.SetResult(null);
        }

        public Task ZoomOutOnAttribute(InfoscapeKey infoscapeKey, AttributeKey attributeKey)
        {
            var completionSource = new TaskCompletionSource<dynamic>();
            // Unlike the other four requests, this one also carries the attribute key to the
            // server.
            var request = new IZoomService_ZoomOutOnAttributeRequest { InfoscapeKey = infoscapeKey, AttributeKey = attributeKey }; 
            request.MessageId = Guid.NewGuid();
            
            lock(_requests)
                _requests.Add(request.MessageId, completionSource);

            _messageBus.Send(request);

            return completionSource.Task;
        }

        void IZoomService_ZoomOutOnAttributeResponse_ResponseMessageHandler(IZoomService_ZoomOutOnAttributeResponse response)
        {
            dynamic completionSourceDyn;
            lock(_requests)
            {
                if (!_requests.TryGetValue(response.CorrelationId, out completionSourceDyn))
                    return;
                _requests.Remove(response.CorrelationId);

            }

            var completionSource = (TaskCompletionSource<dynamic>)completionSourceDyn;
            completionSource.SetResult(null);
        }

        public Task Reset(InfoscapeKey infoscapeKey)
        {
            var completionSource = new TaskCompletionSource<dynamic>();
            var request = new IZoomService_ResetRequest { InfoscapeKey = infoscapeKey }; 
            request.MessageId = Guid.NewGuid();
            
            lock(_requests)
                _requests.Add(request.MessageId, completionSource);

            // Reset follows the same add-then-send order; the task stays pending until a
            // ResetResponse or an error message with this id comes back.
            _messageBus.Send(request);

            return completionSource.Task;
        }

        void IZoomService_ResetResponse_ResponseMessageHandler(IZoomService_ResetResponse response)
        {
            dynamic completionSourceDyn;
            lock(_requests)
            {
                if (!_requests.TryGetValue(response.CorrelationId, out completionSourceDyn))
                    return;
                _requests.Remove(response.CorrelationId);

            }

            var completionSource = (TaskCompletionSource<dynamic>)completionSourceDyn;
            // SetResult runs outside the lock, so continuations that run inline do not hold the
            // dictionary while they run.
            completionSource.SetResult(null);
        }

        /// <summary>
        /// Handles failures for all five zoom operations; ResponseErrorMessage is also subscribed
        /// by other proxies, and each acts only on ids in its own dictionary.
        /// </summary>
        void ResponseErrorMessageHandler(ResponseErrorMessage response)
        {
            dynamic completionSourceDyn;

            lock(_requests)
            {
                if (!_requests.TryGetValue(response.CorrelationId, out completionSourceDyn))
                    return;
                _requests.Remove(response.CorrelationId);
            }

            // The server's error becomes JalvoNixServerException, so awaiting the task rethrows it
            // at the caller.
            var error = new JalvoNixServerException(response.Error);
            // SetException is bound at run time on the stored source; the entry was already
            // removed, so a later reply with this id is ignored.
            completionSourceDyn.SetException(error);
        }

        #endregion

    }
}
