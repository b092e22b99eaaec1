/*
 * Implements the option service over the bus as request and response. Each method sends a request
 * and returns a task that completes when a response with a matching correlation id arrives.
 * Between Send and the response, the pending TaskCompletionSource is held in _requests, keyed by
 * message id and guarded by a lock on that dictionary. Each typed handler removes its entry and
 * sets the result, while ResponseErrorMessageHandler faults the task with JalvoNixServerException.
 * Responses whose id is not pending are ignored, so a task whose reply never arrives stays
 * incomplete.
 */
using JalvoNix.Infrastructure.MessageBus.Messages;
using JalvoNix.Infrastructure.Options;
using JalvoNix.Infrastructure.Services;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using JalvoNix.Infrastructure.Exceptions;

namespace JalvoNix.Infrastructure.MessageBus.Proxies
{
    public class OptionProxy : IOptionService
    {
        private readonly IMessageBus _messageBus;
        /// <summary>
        /// Values are stored as object because the sources differ in type (object,
        /// OptionCollection, ChartOption); each entry is added before Send and removed by the first
        /// matching response or error.
        /// </summary>
        private Dictionary<Guid, object> _requests = new Dictionary<Guid, object>();

        public OptionProxy(
            IMessageBus messageBus)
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
            _messageBus.Subscribe<IOptionService_SetOptionsResponse>(IOptionService_SetOptionsResponse_ResponseMessageHandler);
            _messageBus.Subscribe<IOptionService_GetDefaultOptionsResponse>(IOptionService_GetDefaultOptionsResponse_ResponseMessageHandler);
            _messageBus.Subscribe<IOptionService_GetChartOptionResponse>(IOptionService_GetChartOptionResponse_ResponseMessageHandler);
            _messageBus.Subscribe<IOptionService_SetChartOptionResponse>(IOptionService_SetChartOptionResponse_ResponseMessageHandler);
            // Error replies come on one shared message type and are matched against this proxy's
            // own map, so errors for ids it did not issue are skipped.
            _messageBus.Subscribe<ResponseErrorMessage>(ResponseErrorMessageHandler);
        }

        #region Implementation of IOptionService

        public Task SetOptions(OptionCollection options)
        {
            // Operations with no result use TaskCompletionSource<object>, complete it with null
            // and expose only the non-generic Task.
            var completionSource = new TaskCompletionSource<object>();

            var message = new IOptionService_SetOptionsRequest()
            {
                Options = options,
            };
            message.MessageId = Guid.NewGuid(); // immer machen
            // The entry is registered before Send because a response delivered before it exists
            // would find no id and be dropped, leaving the task pending.
            lock (_requests)
            {
                _requests.Add(message.MessageId, completionSource);
            }
            _messageBus.Send(message);
            return completionSource.Task;
        }

        public Task<OptionCollection> GetDefaultOptions()
        {
            var completionSource = new TaskCompletionSource<OptionCollection>();

            var message = new IOptionService_GetDefaultOptionsRequest()
            {
            };
            message.MessageId = Guid.NewGuid(); // immer machen
            lock (_requests)
            {
                _requests.Add(message.MessageId, completionSource);
            }
            _messageBus.Send(message);
            return completionSource.Task;
        }

        public Task<ChartOption> GetChartOption()
        {
            var completionSource = new TaskCompletionSource<ChartOption>();

            var message = new IOptionService_GetChartOptionRequest()
            {
            };
            message.MessageId = Guid.NewGuid(); // immer machen
            lock (_requests)
            {
                _requests.Add(message.MessageId, completionSource);
            }
            _messageBus.Send(message);
            return completionSource.Task;
        }

        public Task SetChartOption(ChartOption chartOption)
        {
            var completionSource = new TaskCompletionSource<object>();

            var message = new IOptionService_SetChartOptionRequest()
            {
                ChartOption = chartOption,
            };
            message.MessageId = Guid.NewGuid(); // immer machen
            lock (_requests)
            {
                _requests.Add(message.MessageId, completionSource);
            }
            _messageBus.Send(message);
            return completionSource.Task;
        }

        #endregion

        #region ResponseMessageHandler

        private void ResponseErrorMessageHandler(ResponseErrorMessage response)
        {
            object completionSource;
            lock (_requests)
            {
                // TryGetValue and Remove happen under one lock, so only one of the error handler
                // and the typed handler can claim an entry, and a task is completed at most once.
                if (!_requests.TryGetValue(response.CorrelationId, out completionSource))
                    return;
                _requests.Remove(response.CorrelationId);
            }

            // dynamic lets SetException bind at run time to whichever of the three
            // TaskCompletionSource types was stored, without a cast per type.
            dynamic taskCompletionSource = (dynamic)completionSource;

            // The server's error payload is wrapped so that awaiting callers see a
            // JalvoNixServerException.
            var ex = new JalvoNixServerException(response.Error);
                        
            taskCompletionSource.SetException(ex);
        }

        private void IOptionService_SetOptionsResponse_ResponseMessageHandler(IOptionService_SetOptionsResponse response)
        {
            TaskCompletionSource<object> taskCompletionSource;
            lock (_requests)
            {
                object completionSource;
                if (!_requests.TryGetValue(response.CorrelationId, out completionSource))
                    return;
                _requests.Remove(response.CorrelationId);
                // The cast relies on this response type answering only ids created by SetOptions;
                // a source of another type would throw InvalidCastException after its entry was
                // already removed.
                taskCompletionSource = (TaskCompletionSource<object>)completionSource;
            }
            // Completion runs outside the lock, so any continuation run inline by SetResult does
            // not execute while _requests is locked.
            taskCompletionSource.SetResult(null);
        }

        private void IOptionService_GetDefaultOptionsResponse_ResponseMessageHandler(IOptionService_GetDefaultOptionsResponse response)
        {
            TaskCompletionSource<OptionCollection> taskCompletionSource;
            lock (_requests)
            {
                object completionSource;
                if (!_requests.TryGetValue(response.CorrelationId, out completionSource))
                    return;
                _requests.Remove(response.CorrelationId);
                taskCompletionSource = (TaskCompletionSource<OptionCollection>)completionSource;
            }
            // response.Result becomes the awaited value of GetDefaultOptions exactly as received.
            taskCompletionSource.SetResult(response.Result);
        }

        private void IOptionService_GetChartOptionResponse_ResponseMessageHandler(IOptionService_GetChartOptionResponse response)
        {
            TaskCompletionSource<ChartOption> taskCompletionSource;
            lock (_requests)
            {
                object completionSource;
                if (!_requests.TryGetValue(response.CorrelationId, out completionSource))
                    return;
                _requests.Remove(response.CorrelationId);
                taskCompletionSource = (TaskCompletionSource<ChartOption>)completionSource;
            }
            // As with default options, the received ChartOption is handed straight to the caller
            // awaiting GetChartOption.
            taskCompletionSource.SetResult(response.Result);
        }

        private void IOptionService_SetChartOptionResponse_ResponseMessageHandler(IOptionService_SetChartOptionResponse response)
        {
            TaskCompletionSource<object> taskCompletionSource;
            lock (_requests)
            {
                object completionSource;
                if (!_requests.TryGetValue(response.CorrelationId, out completionSource))
                    return;
                _requests.Remove(response.CorrelationId);
                taskCompletionSource = (TaskCompletionSource<object>)completionSource;
            }
            // SetChartOption's task completes with null, since the response carries no value the
            // caller needs.
            taskCompletionSource.SetResult(null);
        }

        #endregion



    }
}
