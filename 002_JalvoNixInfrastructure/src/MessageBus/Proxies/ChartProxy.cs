/*
 * Implements the chart service contract by forwarding each call over a message bus and turning the
 * replies back into tasks and .NET events. The constructor subscribes handlers for seven event
 * messages, seven typed response messages and one shared error message. Each request method
 * registers a TaskCompletionSource in _requests under a fresh Guid, sends that Guid as MessageId,
 * and returns the task. A response handler finds the entry by CorrelationId, removes it and
 * completes or faults the task. Event messages are unpacked and re-raised unchanged. Every access
 * to _requests happens under a lock on the dictionary itself.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.DataObjects;
using JalvoNix.Infrastructure.Exceptions;
using JalvoNix.Infrastructure.MessageBus.Messages;
using JalvoNix.Infrastructure.Services;

namespace JalvoNix.Infrastructure.MessageBus.Proxies
{
    public class ChartProxy : IChartService
    {
        private readonly IMessageBus _messageBus;

        /// <summary>
        /// Both subscription sets are made here, before any request method can run, so a handler
        /// already exists for every reply to a request this instance sends.
        /// </summary>
        public ChartProxy(IMessageBus messageBus)
        {
            _messageBus = messageBus;
            SubscribeToEventMessages();
            SubscribeToResponseMessages();
        }

        private void SubscribeToEventMessages()
        {
            _messageBus.Subscribe<IChartService_ChartTitleChangedEventMessage>(IChartService_ChartTitleChangedEventMessage_EventMessageHandler);
            _messageBus.Subscribe<IChartService_ProjectionForChartValuesEventMessage>(IChartService_ProjectionForChartValuesEventMessage_EventMessageHandler);
            _messageBus.Subscribe<IChartService_AttributeFrequencyValuesEventMessage>(IChartService_AttributeFrequencyValuesEventMessage_EventMessageHandler);
            _messageBus.Subscribe<IChartService_DataCountLimitReachedEventMessage>(IChartService_DataCountLimitReachedEventMessage_EventMessageHandler);
            _messageBus.Subscribe<IChartService_SelectionHasToBeClearedEventMessage>(IChartService_SelectionHasToBeClearedEventMessage_EventMessageHandler);
            _messageBus.Subscribe<IChartService_ZoomOutAllowedChangedEventMessage>(IChartService_ZoomOutAllowedChangedEventMessage_EventMessageHandler);
            _messageBus.Subscribe<IChartService_ZoomCompletedEventMessage>(IChartService_ZoomCompletedEventMessage_EventMessageHandler);
        }

        private void SubscribeToResponseMessages()
        {
            _messageBus.Subscribe<IChartService_InitializeResponse>(IChartService_InitializeResponse_ResponseMessageHandler);
            _messageBus.Subscribe<IChartService_InitializeLayoutResponse>(IChartService_InitializeLayoutResponse_ResponseMessageHandler);
            _messageBus.Subscribe<IChartService_ZoomInResponse>(IChartService_ZoomInResponse_ResponseMessageHandler);
            _messageBus.Subscribe<IChartService_ZoomOutResponse>(IChartService_ZoomOutResponse_ResponseMessageHandler);
            _messageBus.Subscribe<IChartService_SelectValuesResponse>(IChartService_SelectValuesResponse_ResponseMessageHandler);
            _messageBus.Subscribe<IChartService_ChangeChartTypeResponse>(IChartService_ChangeChartTypeResponse_ResponseMessageHandler);
            _messageBus.Subscribe<IChartService_GetFormattedAxisTextResponse>(IChartService_GetFormattedAxisTextResponse_ResponseMessageHandler);
            // A single error subscription serves every request type. It fails whichever pending
            // request matches the CorrelationId, whatever kind of call that was.
            _messageBus.Subscribe<ResponseErrorMessage>(ResponseErrorMessageHandler);
        }

        #region Event handling

        /// <summary>
        /// Each event starts with a no-op delegate, so raising it needs no null check and does not
        /// throw when nobody is subscribed.
        /// </summary>
        public event Action<ChartViewKey, string> ChartTitleChanged = (_, __) => { };

        /// <summary>
        /// Each event handler copies the message's Arg fields in order into the event arguments, so
        /// the order of the fields must match the event's signature.
        /// </summary>
        private void IChartService_ChartTitleChangedEventMessage_EventMessageHandler(IChartService_ChartTitleChangedEventMessage eventMessage)
        {
            var arg1 = eventMessage.Arg1;
            var arg2 = eventMessage.Arg2;
            ChartTitleChanged(arg1, arg2);
        }

        /// <summary>
        /// Arg2 is a list of strings and Arg3 a list of ChartDataDto arrays; both are handed to
        /// subscribers as received, without copying or checking.
        /// </summary>
        public event Action<ChartViewKey, IList<string>, IList<ChartDataDto[]>> ProjectionForChartValues = (_, __, ___) => { };

        private void IChartService_ProjectionForChartValuesEventMessage_EventMessageHandler(IChartService_ProjectionForChartValuesEventMessage eventMessage)
        {
            var arg1 = eventMessage.Arg1;
            var arg2 = eventMessage.Arg2;
            var arg3 = eventMessage.Arg3;
            ProjectionForChartValues(arg1, arg2, arg3);
        }

        public event Action<ChartViewKey, string, IList<ChartDataDto[]>> AttributeFrequencyValues = (_, __, ___) => { };

        private void IChartService_AttributeFrequencyValuesEventMessage_EventMessageHandler(IChartService_AttributeFrequencyValuesEventMessage eventMessage)
        {
            var arg1 = eventMessage.Arg1;
            var arg2 = eventMessage.Arg2;
            var arg3 = eventMessage.Arg3;
            AttributeFrequencyValues(arg1, arg2, arg3);
        }

        public event Action<ChartViewKey> DataCountLimitReached = (_) => { };

        private void IChartService_DataCountLimitReachedEventMessage_EventMessageHandler(IChartService_DataCountLimitReachedEventMessage eventMessage)
        {
            // Messages with a single value carry it in Obj rather than in numbered Arg fields.
            var arg = eventMessage.Obj;
            DataCountLimitReached(arg);
        }

        public event Action<ChartViewKey> SelectionHasToBeCleared = (_) => { };

        private void IChartService_SelectionHasToBeClearedEventMessage_EventMessageHandler(IChartService_SelectionHasToBeClearedEventMessage eventMessage)
        {
            var arg = eventMessage.Obj;
            SelectionHasToBeCleared(arg);
        }

        /// <summary>
        /// The bool argument is taken straight from Arg2 of the message and is not compared with
        /// any earlier value.
        /// </summary>
        public event Action<ChartViewKey, bool> ZoomOutAllowedChanged = (_, __) => { };

        private void IChartService_ZoomOutAllowedChangedEventMessage_EventMessageHandler(IChartService_ZoomOutAllowedChangedEventMessage eventMessage)
        {
            var arg1 = eventMessage.Arg1;
            var arg2 = eventMessage.Arg2;
            ZoomOutAllowedChanged(arg1, arg2);
        }

        /// <summary>
        /// Unlike the other events, this one is keyed by an InfoscapeKey rather than a
        /// ChartViewKey.
        /// </summary>
        public event Action<InfoscapeKey> ZoomCompleted = (_) => { };

        private void IChartService_ZoomCompletedEventMessage_EventMessageHandler(IChartService_ZoomCompletedEventMessage eventMessage)
        {
            var arg = eventMessage.Obj;
            ZoomCompleted(arg);
        }

        #endregion

        #region IChartService Members

        /// <summary>
        /// The returned task completes with no value when an IChartService_InitializeResponse with
        /// a matching CorrelationId arrives. It faults with JalvoNixServerException if a
        /// ResponseErrorMessage arrives first. Until either arrives, the task stays pending and the
        /// entry stays in _requests.
        /// </summary>
        public Task Initialize(ChartViewKey chartViewKey)
        {
            var taskCompletionSource = new TaskCompletionSource<object>();
            var message = new IChartService_InitializeRequest()
            {
                ChartViewKey = chartViewKey,
                MessageId = Guid.NewGuid(),
            };
            // The entry is registered before Send. If Send came first, a reply delivered at once
            // on another thread would find no entry, the handler would return early, and the task
            // would never complete.
            lock (_requests)
            {
              // Dictionary.Add throws on a duplicate key. A fresh Guid per request makes such a
              // clash practically impossible.
              _requests.Add(message.MessageId, taskCompletionSource);
            }
            _messageBus.Send(message);
            return taskCompletionSource.Task;
        }

        /// <summary>
        /// Follows the same register, send and return sequence as Initialize, with the layout DTO
        /// added to the request.
        /// </summary>
        public Task InitializeLayout(ChartViewKey chartViewKey, ChartLayoutDto chartLayoutDto)
        {
            var taskCompletionSource = new TaskCompletionSource<object>();
            var message = new IChartService_InitializeLayoutRequest()
            {
                ChartViewKey = chartViewKey,
                ChartLayoutDto = chartLayoutDto,
                MessageId = Guid.NewGuid(),
            };
            lock (_requests)
            {
              _requests.Add(message.MessageId, taskCompletionSource);
            }
            _messageBus.Send(message);
            return taskCompletionSource.Task;
        }

        /// <summary>
        /// The index list goes into the message as the same reference the caller passed in.
        /// </summary>
        public Task ZoomIn(ChartViewKey chartViewKey, AttributeKey attributeKey, IList<int> distinctValueIndices)
        {
            var taskCompletionSource = new TaskCompletionSource<object>();
            var message = new IChartService_ZoomInRequest()
            {
                ChartViewKey = chartViewKey,
                AttributeKey = attributeKey,
                DistinctValueIndices = distinctValueIndices,
                MessageId = Guid.NewGuid(),
            };
            lock (_requests)
            {
              _requests.Add(message.MessageId, taskCompletionSource);
            }
            _messageBus.Send(message);
            return taskCompletionSource.Task;
        }

        public Task ZoomOut(ChartViewKey chartViewKey, AttributeKey attributeKey)
        {
            var taskCompletionSource = new TaskCompletionSource<object>();
            var message = new IChartService_ZoomOutRequest()
            {
                ChartViewKey = chartViewKey,
                AttributeKey = attributeKey,
                MessageId = Guid.NewGuid(),
            };
            lock (_requests)
            {
              _requests.Add(message.MessageId, taskCompletionSource);
            }
            _messageBus.Send(message);
            return taskCompletionSource.Task;
        }

        /// <summary>
        /// Has the same parameters as ZoomIn but builds a SelectValuesRequest, so the reply goes to
        /// the SelectValues handler.
        /// </summary>
        public Task SelectValues(ChartViewKey chartViewKey, AttributeKey attributeKey, IList<int> distinctValueIndices)
        {
            var taskCompletionSource = new TaskCompletionSource<object>();
            var message = new IChartService_SelectValuesRequest()
            {
                ChartViewKey = chartViewKey,
                AttributeKey = attributeKey,
                DistinctValueIndices = distinctValueIndices,
                MessageId = Guid.NewGuid(),
            };
            lock (_requests)
            {
              _requests.Add(message.MessageId, taskCompletionSource);
            }
            _messageBus.Send(message);
            return taskCompletionSource.Task;
        }

        public Task ChangeChartType(ChartViewKey chartViewKey, ChartType chartType)
        {
            var taskCompletionSource = new TaskCompletionSource<object>();
            var message = new IChartService_ChangeChartTypeRequest()
            {
                ChartViewKey = chartViewKey,
                ChartType = chartType,
                MessageId = Guid.NewGuid(),
            };
            lock (_requests)
            {
              _requests.Add(message.MessageId, taskCompletionSource);
            }
            _messageBus.Send(message);
            return taskCompletionSource.Task;
        }

        /// <summary>
        /// This is the only method that returns a value. It registers a
        /// TaskCompletionSource&lt;string&gt;, so its entry can only be completed by the
        /// string-typed response handler or by the error handler.
        /// </summary>
        public Task<string> GetFormattedAxisText(ChartViewKey chartViewKey, AttributeKey attributeKey, Double axisTickValue)
        {
            var taskCompletionSource = new TaskCompletionSource<string>();
            var message = new IChartService_GetFormattedAxisTextRequest()
            {
                ChartViewKey = chartViewKey,
                AttributeKey = attributeKey,
                AxisTickValue = axisTickValue,
                MessageId = Guid.NewGuid(),
            };
            lock (_requests)
            {
              _requests.Add(message.MessageId, taskCompletionSource);
            }
            _messageBus.Send(message);
            return taskCompletionSource.Task;
        }

        #endregion

        /// <summary>
        /// The entry is held as dynamic because it may be a TaskCompletionSource&lt;object&gt; or a
        /// TaskCompletionSource&lt;string&gt;. Dynamic dispatch calls SetException on whichever
        /// runtime type it is.
        /// </summary>
        private void ResponseErrorMessageHandler(ResponseErrorMessage response)
        {
            dynamic obj;
            obj = null;
            lock (_requests)
            {
              object entry;
              // An id that is not registered is ignored. That covers a repeated reply for a
              // request that has already been completed.
              if (!_requests.TryGetValue(response.CorrelationId, out entry))
              {
                  return;
              }
              obj = entry;
              // Removing the entry under the lock means each request is completed at most once. A
              // second reply with the same id returns early instead of throwing from a second
              // SetException.
              _requests.Remove(response.CorrelationId);
            }
            var exception = new JalvoNixServerException(response.Error);
            // The task is faulted after the lock is released, so continuations that run
            // synchronously do not execute while _requests is locked.
            obj.SetException(exception);
        }

        /// <summary>
        /// Every typed response handler follows the same steps: look up the entry by CorrelationId,
        /// remove it, convert it, then complete it outside the lock. The conversion from dynamic to
        /// TaskCompletionSource&lt;object&gt; succeeds only for entries registered by one of the
        /// methods returning a plain Task.
        /// </summary>
        private void IChartService_InitializeResponse_ResponseMessageHandler(IChartService_InitializeResponse response)
        {
            TaskCompletionSource<object> source;
            source = null;
            lock (_requests)
            {
              object entry;
              if (!_requests.TryGetValue(response.CorrelationId, out entry))
              {
                  return;
              }
              dynamic obj = entry;
              _requests.Remove(response.CorrelationId);
              source = obj;
            }
            // Completes the caller's Task with no value. The entry was removed under the lock, so
            // SetResult is not reached twice for one id.
            source.SetResult(null);
        }

        private void IChartService_InitializeLayoutResponse_ResponseMessageHandler(IChartService_InitializeLayoutResponse response)
        {
            TaskCompletionSource<object> source;
            source = null;
            lock (_requests)
            {
              object entry;
              if (!_requests.TryGetValue(response.CorrelationId, out entry))
              {
                  return;
              }
              dynamic obj = entry;
              _requests.Remove(response.CorrelationId);
              source = obj;
            }
            // Same completion path as Initialize. The response message carries no payload that is
            // read here.
            source.SetResult(null);
        }

        private void IChartService_ZoomInResponse_ResponseMessageHandler(IChartService_ZoomInResponse response)
        {
            TaskCompletionSource<object> source;
            source = null;
            lock (_requests)
            {
              object entry;
              if (!_requests.TryGetValue(response.CorrelationId, out entry))
              {
                  return;
              }
              dynamic obj = entry;
              _requests.Remove(response.CorrelationId);
              source = obj;
            }
            // Zoom results themselves reach callers through the ZoomCompleted and projection
            // events, not through this task, which carries no value.
            source.SetResult(null);
        }

        private void IChartService_ZoomOutResponse_ResponseMessageHandler(IChartService_ZoomOutResponse response)
        {
            TaskCompletionSource<object> source;
            source = null;
            lock (_requests)
            {
              object entry;
              if (!_requests.TryGetValue(response.CorrelationId, out entry))
              {
                  return;
              }
              dynamic obj = entry;
              _requests.Remove(response.CorrelationId);
              source = obj;
            }
            // Completes the ZoomOut task without a value, in the same way as the other handlers
            // that return no result.
            source.SetResult(null);
        }

        private void IChartService_SelectValuesResponse_ResponseMessageHandler(IChartService_SelectValuesResponse response)
        {
            TaskCompletionSource<object> source;
            source = null;
            lock (_requests)
            {
              object entry;
              if (!_requests.TryGetValue(response.CorrelationId, out entry))
              {
                  return;
              }
              dynamic obj = entry;
              _requests.Remove(response.CorrelationId);
              source = obj;
            }
            // Completes the SelectValues task without a value, in the same way as the other
            // handlers that return no result.
            source.SetResult(null);
        }

        private void IChartService_ChangeChartTypeResponse_ResponseMessageHandler(IChartService_ChangeChartTypeResponse response)
        {
            TaskCompletionSource<object> source;
            source = null;
            lock (_requests)
            {
              object entry;
              if (!_requests.TryGetValue(response.CorrelationId, out entry))
              {
                  return;
              }
              dynamic obj = entry;
              _requests.Remove(response.CorrelationId);
              source = obj;
            }
            // Completes the ChangeChartType task without a value, in the same way as the other
            // handlers that return no result.
            source.SetResult(null);
        }

        private void IChartService_GetFormattedAxisTextResponse_ResponseMessageHandler(IChartService_GetFormattedAxisTextResponse response)
        {
            // The local is typed TaskCompletionSource<string> to match what GetFormattedAxisText
            // registered. An entry of another type would fail at the dynamic conversion below.
            TaskCompletionSource<string> source;
            source = null;
            lock (_requests)
            {
              object entry;
              if (!_requests.TryGetValue(response.CorrelationId, out entry))
              {
                  return;
              }
              dynamic obj = entry;
              _requests.Remove(response.CorrelationId);
              source = obj;
            }
            // The reply's Result becomes the string returned by the awaited GetFormattedAxisText
            // call.
            source.SetResult(response.Result);
        }

        /// <summary>
        /// Maps each outgoing MessageId to its pending TaskCompletionSource. The value type is
        /// object because the sources differ in type argument. The field initializer runs before
        /// the constructor body, so the dictionary exists before any subscription is made.
        /// </summary>
        private Dictionary<Guid, object> _requests = new Dictionary<Guid, object>();
    }
}
