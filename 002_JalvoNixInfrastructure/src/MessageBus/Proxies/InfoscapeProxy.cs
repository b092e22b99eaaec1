/*
 * Implements the service interface as a client over a message bus. Each of the five request
 * methods stores a pending TaskCompletionSource under a new Guid, sends the request and returns
 * that source's task. Typed reply handlers and one shared error handler look the Guid up in the
 * shared dictionary under a lock, remove it, and then complete the task. Five kinds of event
 * message are unpacked and raised as matching .NET events. All subscriptions are made in the
 * constructor, so the handlers are in place before any request can be sent.
 */
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.MessageBus.Messages;
using JalvoNix.Infrastructure.Services;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using JalvoNix.Infrastructure.Exceptions;
namespace JalvoNix.Infrastructure.MessageBus.Proxies
{
    /// <summary>
    /// Turns service calls into bus requests and pairs each reply with its request through
    /// MessageId and CorrelationId. A reply either completes the caller's task or fails it with
    /// JalvoNixServerException.
    /// </summary>
    public class InfoscapeProxy : IInfoscapeService
    {
        #region private members
        /// <summary>
        /// Set once in the constructor, with no null check. Every subscription and every Send goes
        /// through it.
        /// </summary>
        private readonly IMessageBus _messageBus;

        #region Request Response
        /// <summary>
        /// Pending requests keyed by MessageId. The values are TaskCompletionSource&lt;T&gt; with
        /// different T (object, ValueListKey, ChartViewKey), so the value type is object. Every
        /// read or write locks on this dictionary itself. An entry leaves only when a reply or
        /// error with the matching CorrelationId arrives.
        /// </summary>
        private Dictionary<Guid, object> _requests = new Dictionary<Guid, object>();
        #endregion
        #endregion
        #region constructors
        /// <summary>
        /// Subscribes to event messages and then response messages before returning. Any request
        /// sent through this instance therefore already has its reply handler in place.
        /// </summary>
        public InfoscapeProxy(IMessageBus messageBus)
        {
            _messageBus = messageBus;
            SubscribeToEventMessages();
            SubscribeToResponseMessages();
        }
        #endregion
        #region event subscriptions
        /// <summary>
        /// Each event message type gets one handler. The handler copies the message's fields into
        /// the arguments of the matching event and raises it.
        /// </summary>
        private void SubscribeToEventMessages()
        {
            _messageBus.Subscribe<IInfoscapeService_InfoscapeViewSwitchedEventMessage>(IInfoscapeService_InfoscapeViewSwitchedEventMessage_EventMessageHandler);
            _messageBus.Subscribe<IInfoscapeService_ZoomCompletedEventMessage>(IInfoscapeService_ZoomCompletedEventMessage_EventMessageHandler);
            _messageBus.Subscribe<IInfoscapeService_ResetCompletedEventMessage>(IInfoscapeService_ResetCompletedEventMessage_EventMessageHandler);
            _messageBus.Subscribe<IInfoscapeService_SelectionCompletedEventMessage>(IInfoscapeService_SelectionCompletedEventMessage_EventMessageHandler);
            _messageBus.Subscribe<IInfoscapeService_SwitchViewCompletedEventMessage>(IInfoscapeService_SwitchViewCompletedEventMessage_EventMessageHandler);
        }
        /// <summary>
        /// There are five typed reply subscriptions plus one ResponseErrorMessage subscription. The
        /// error subscription serves every operation, because it only needs the CorrelationId to
        /// find the waiting task.
        /// </summary>
        private void SubscribeToResponseMessages()
        {
            _messageBus.Subscribe<IInfoscapeService_SwitchViewResponse>(IInfoscapeService_SwitchViewResponse_ResponseMessageHandler);
            _messageBus.Subscribe<IInfoscapeService_CreateValueListResponse>(IInfoscapeService_CreateValueListResponse_ResponseMessageHandler);
            _messageBus.Subscribe<IInfoscapeService_RemoveValueListResponse>(IInfoscapeService_RemoveValueListResponse_ResponseMessageHandler);
            _messageBus.Subscribe<IInfoscapeService_CreateChartViewResponse>(IInfoscapeService_CreateChartViewResponse_ResponseMessageHandler);
            _messageBus.Subscribe<IInfoscapeService_RemoveChartViewResponse>(IInfoscapeService_RemoveChartViewResponse_ResponseMessageHandler);
            _messageBus.Subscribe<ResponseErrorMessage>(ResponseErrorMessageHandler);
        }
        #endregion
        #region IInfoscapeService events

        /// <summary>
        /// Each event starts with an empty handler, so the handlers below can raise it without a
        /// null check even when nobody has subscribed.
        /// </summary>
        public event Action<InfoscapeKey, ViewType> InfoscapeViewSwitched = (param0, param1) => { };

        /// <summary>
        /// Arg1 is passed as the InfoscapeKey and Arg2 as the ViewType, in that order.
        /// </summary>
        private void IInfoscapeService_InfoscapeViewSwitchedEventMessage_EventMessageHandler(IInfoscapeService_InfoscapeViewSwitchedEventMessage eventMessage)
        {
            var arg1 = eventMessage.Arg1;
            var arg2 = eventMessage.Arg2;
            InfoscapeViewSwitched(arg1, arg2);
        }

        public event Action<InfoscapeKey> ZoomCompleted = (param0) => { };

        private void IInfoscapeService_ZoomCompletedEventMessage_EventMessageHandler(IInfoscapeService_ZoomCompletedEventMessage eventMessage)
        {
            var obj = eventMessage.Obj;
            ZoomCompleted(obj);
        }

        public event Action<InfoscapeKey> ResetCompleted = (param0) => { };

        private void IInfoscapeService_ResetCompletedEventMessage_EventMessageHandler(IInfoscapeService_ResetCompletedEventMessage eventMessage)
        {
            var obj = eventMessage.Obj;
            ResetCompleted(obj);
        }

        public event Action<InfoscapeKey> SelectionCompleted = (param0) => { };

        private void IInfoscapeService_SelectionCompletedEventMessage_EventMessageHandler(IInfoscapeService_SelectionCompletedEventMessage eventMessage)
        {
            var obj = eventMessage.Obj;
            SelectionCompleted(obj);
        }

        public event Action<InfoscapeKey> SwitchViewCompleted = (param0) => { };

        private void IInfoscapeService_SwitchViewCompletedEventMessage_EventMessageHandler(IInfoscapeService_SwitchViewCompletedEventMessage eventMessage)
        {
            var obj = eventMessage.Obj;
            SwitchViewCompleted(obj);
        }

        #endregion
        #region IInfoscapeService methods

        /// <summary>
        /// Has no result value, so it uses TaskCompletionSource&lt;object&gt;. Its reply handler
        /// completes it with null, and callers see only a plain Task.
        /// </summary>
        public Task SwitchView(InfoscapeKey infoscapeKey, ViewType viewType)
        {
            var taskCompletionSource = new TaskCompletionSource<object>();
            var request = new IInfoscapeService_SwitchViewRequest
            {
                InfoscapeKey = infoscapeKey,
                ViewType = viewType,
            };
            // A fresh Guid for each call keeps Dictionary.Add from throwing on a duplicate key.
            // The reply must carry the same value back as its CorrelationId.
            request.MessageId = Guid.NewGuid();
            // Registration happens before Send. If a reply arrived first, the handler's
            // TryGetValue would miss it, drop the reply, and leave the returned task pending.
            lock (_requests)
                _requests.Add(request.MessageId, taskCompletionSource);
            _messageBus.Send(request);
            return taskCompletionSource.Task;
        }

        /// <summary>
        /// referenceGuid is sent through as the string it is. The ValueListKey given to the caller
        /// comes from the reply's Result.
        /// </summary>
        public Task<ValueListKey> CreateValueList(InfoscapeKey infoscapeKey, AttributeKey attributeKey, string referenceGuid)
        {
            var taskCompletionSource = new TaskCompletionSource<ValueListKey>();
            var request = new IInfoscapeService_CreateValueListRequest
            {
                InfoscapeKey = infoscapeKey,
                AttributeKey = attributeKey,
                ReferenceGuid = referenceGuid,
            };
            request.MessageId = Guid.NewGuid();
            lock (_requests)
                _requests.Add(request.MessageId, taskCompletionSource);
            _messageBus.Send(request);
            return taskCompletionSource.Task;
        }

        /// <summary>
        /// Follows the same pattern as SwitchView: an object-typed source that is completed with
        /// null on reply.
        /// </summary>
        public Task RemoveValueList(ValueListKey valueListKey)
        {
            var taskCompletionSource = new TaskCompletionSource<object>();
            var request = new IInfoscapeService_RemoveValueListRequest
            {
                ValueListKey = valueListKey,
            };
            request.MessageId = Guid.NewGuid();
            lock (_requests)
                _requests.Add(request.MessageId, taskCompletionSource);
            _messageBus.Send(request);
            return taskCompletionSource.Task;
        }

        /// <summary>
        /// Non-IList sequences are turned into a list once, so the request carries concrete data
        /// and not a deferred query. For example, a LINQ Where query becomes a
        /// List&lt;AttributeKey&gt;, while an array or List&lt;T&gt; is sent unchanged. A null
        /// attributes makes ToList throw before anything is registered or sent.
        /// </summary>
        public Task<ChartViewKey> CreateChartView(InfoscapeKey infoscapeKey, IEnumerable<AttributeKey> attributes)
        {
            if (!(attributes is IList))
            {
                attributes = attributes.ToList();
            }
            var taskCompletionSource = new TaskCompletionSource<ChartViewKey>();
            var request = new IInfoscapeService_CreateChartViewRequest
            {
                InfoscapeKey = infoscapeKey,
                Attributes = attributes,
            };
            request.MessageId = Guid.NewGuid();
            lock (_requests)
                _requests.Add(request.MessageId, taskCompletionSource);
            _messageBus.Send(request);
            return taskCompletionSource.Task;
        }

        /// <summary>
        /// Uses an object-typed source, which the RemoveChartView reply handler completes with
        /// null.
        /// </summary>
        public Task RemoveChartView(ChartViewKey chartViewKey)
        {
            var taskCompletionSource = new TaskCompletionSource<object>();
            var request = new IInfoscapeService_RemoveChartViewRequest
            {
                ChartViewKey = chartViewKey,
            };
            request.MessageId = Guid.NewGuid();
            lock (_requests)
                _requests.Add(request.MessageId, taskCompletionSource);
            _messageBus.Send(request);
            return taskCompletionSource.Task;
        }

        #endregion

        /// <summary>
        /// The stored source's generic type is unknown here, so dynamic binds SetException at
        /// runtime to whichever TaskCompletionSource&lt;T&gt; was registered. An unknown
        /// CorrelationId returns without doing anything.
        /// </summary>
        private void ResponseErrorMessageHandler(ResponseErrorMessage response)
        {
            dynamic tcs;
            lock (_requests)
            {
                if (!_requests.TryGetValue(response.CorrelationId, out tcs)) return;
                // Removing the entry under the same lock as the lookup means only one handler can
                // take this entry, so the task is completed at most once.
                _requests.Remove(response.CorrelationId);
            }
            // The server's error is wrapped so awaiting callers get a JalvoNixServerException
            // rather than the raw message.
            var exception = new JalvoNixServerException(response.Error);
            // This runs after the lock is released, so continuations that run synchronously on the
            // awaiting side do not execute while _requests is held.
            tcs.SetException(exception);
        }

        /// <summary>
        /// Looks up and removes the entry under the lock, then completes it outside the lock. The
        /// cast expects the TaskCompletionSource&lt;object&gt; that SwitchView registered under
        /// this Guid.
        /// </summary>
        private void IInfoscapeService_SwitchViewResponse_ResponseMessageHandler(IInfoscapeService_SwitchViewResponse response)
        {
            TaskCompletionSource<object> tcs;
            lock (_requests)
            {
                object request;
                if (!_requests.TryGetValue(response.CorrelationId, out request)) return;
                tcs = (TaskCompletionSource<object>)request;
                _requests.Remove(response.CorrelationId);
            }
            // The operation has no return value, so null only marks completion.
            tcs.SetResult(null);

        }
        /// <summary>
        /// Same pattern, casting to the TaskCompletionSource&lt;ValueListKey&gt; that
        /// CreateValueList stored.
        /// </summary>
        private void IInfoscapeService_CreateValueListResponse_ResponseMessageHandler(IInfoscapeService_CreateValueListResponse response)
        {
            TaskCompletionSource<ValueListKey> tcs;
            lock (_requests)
            {
                object request;
                if (!_requests.TryGetValue(response.CorrelationId, out request)) return;
                tcs = (TaskCompletionSource<ValueListKey>)request;
                _requests.Remove(response.CorrelationId);
            }
            // The reply's Result becomes the value of the caller's awaited task.
            tcs.SetResult(response.Result);

        }
        /// <summary>
        /// Completes the source registered by RemoveValueList. A reply with no match, such as one
        /// already completed by an error, is ignored.
        /// </summary>
        private void IInfoscapeService_RemoveValueListResponse_ResponseMessageHandler(IInfoscapeService_RemoveValueListResponse response)
        {
            TaskCompletionSource<object> tcs;
            lock (_requests)
            {
                object request;
                if (!_requests.TryGetValue(response.CorrelationId, out request)) return;
                tcs = (TaskCompletionSource<object>)request;
                _requests.Remove(response.CorrelationId);
            }
            tcs.SetResult(null);

        }
        /// <summary>
        /// Casts to the TaskCompletionSource&lt;ChartViewKey&gt; that CreateChartView stored for
        /// this Guid.
        /// </summary>
        private void IInfoscapeService_CreateChartViewResponse_ResponseMessageHandler(IInfoscapeService_CreateChartViewResponse response)
        {
            TaskCompletionSource<ChartViewKey> tcs;
            lock (_requests)
            {
                object request;
                if (!_requests.TryGetValue(response.CorrelationId, out request)) return;
                tcs = (TaskCompletionSource<ChartViewKey>)request;
                _requests.Remove(response.CorrelationId);
            }
            // The ChartViewKey from the reply is handed to the waiting caller.
            tcs.SetResult(response.Result);

        }
        /// <summary>
        /// The last typed handler. Like the others, it completes the task only after removing the
        /// entry under the lock.
        /// </summary>
        private void IInfoscapeService_RemoveChartViewResponse_ResponseMessageHandler(IInfoscapeService_RemoveChartViewResponse response)
        {
            TaskCompletionSource<object> tcs;
            lock (_requests)
            {
                object request;
                if (!_requests.TryGetValue(response.CorrelationId, out request)) return;
                tcs = (TaskCompletionSource<object>)request;
                _requests.Remove(response.CorrelationId);
            }
            // There is no result to return, so null just completes the Task given by
            // RemoveChartView.
            tcs.SetResult(null);

        }

    }
}
