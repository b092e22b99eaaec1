/*
 * Lets callers use IValueListService through the message bus. Each service call becomes a request
 * message, and each event message from the bus is re-raised as a .NET event. Every request method
 * creates a TaskCompletionSource and stamps the request with a fresh Guid MessageId. It stores the
 * source in _requests under that id, then sends the request. Response handlers look up the
 * response's CorrelationId, remove the entry under the same lock, and complete the task outside
 * it; a ResponseErrorMessage faults the task instead. The returned tasks complete with null and
 * carry no data, so the only values this class passes on come from the event messages.
 */
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.Exceptions;
using JalvoNix.Infrastructure.MessageBus.Messages;
using JalvoNix.Infrastructure.Services;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace JalvoNix.Infrastructure.MessageBus.Proxies
{
    /// <summary>
    /// Holds no value-list state of its own apart from the table of pending requests. Each public
    /// call and each event is a pass-through to or from the bus.
    /// </summary>
    public class ValueListProxy : IValueListService
    {
        /// <summary>
        /// The same bus is used to send requests and to receive both event and response messages.
        /// </summary>
        private readonly IMessageBus _messageBus;

        /// <summary>
        /// Pending requests keyed by the MessageId given to each outgoing request, with the
        /// TaskCompletionSource stored as object. Entries are added by the request methods and
        /// removed by the first response or error whose CorrelationId matches. Every read and write
        /// locks on this dictionary itself, because Dictionary is not safe for concurrent use.
        /// </summary>
        private Dictionary<Guid, object> _requests = new Dictionary<Guid, object>();

        public ValueListProxy(IMessageBus messageBus)
        {
            _messageBus = messageBus;

            // Subscribing in the constructor means the proxy listens from construction onward.
            // Nothing in this class ever unsubscribes.
            SubscribeToEventMessages();
            SubscribeToResponseMessages();
        }

        private void SubscribeToEventMessages()
        {
            // Each event message type is tied to a handler that forwards the message's fields to
            // the matching public event.
            _messageBus.Subscribe<IValueListService_AttributeSelectionStateChangedEventMessage>(IValueListService_AttributeSelectionStateChangedEventMessage_EventMessageHandler);
            _messageBus.Subscribe<IValueListService_ScrollValueChangedEventMessage>(IValueListService_ScrollValueChangedEventMessage_EventMessageHandler);
            _messageBus.Subscribe<IValueListService_SelectionClearedEventMessage>(IValueListService_SelectionClearedEventMessage_EventMessageHandler);
            _messageBus.Subscribe<IValueListService_ValueListItemsCountEventMessage>(IValueListService_ValueListItemsCountEventMessage_EventMessageHandler);
            _messageBus.Subscribe<IValueListService_ValueListItemsEventMessage>(IValueListService_ValueListItemsEventMessage_EventMessageHandler);
            _messageBus.Subscribe<IValueListService_RestrictionStateChangedEventMessage>(IValueListService_RestrictionStateChangedEventMessage_EventMessageHandler);
            _messageBus.Subscribe<IValueListService_SortCompletedEventMessage>(IValueListService_SortCompletedEventMessage_EventMessageHandler);
            _messageBus.Subscribe<IValueListService_HasDistinctValuesChangedEventMessage>(IValueListService_HasDistinctValuesChangedEventMessage_EventMessageHandler);
            _messageBus.Subscribe<IValueListService_HasEmptyValuesChangedEventMessage>(IValueListService_HasEmptyValuesChangedEventMessage_EventMessageHandler);
        }

        private void SubscribeToResponseMessages()
        {
            // Each response type has its own handler, but all of them complete the pending task in
            // the same way, keyed only by CorrelationId.
            _messageBus.Subscribe<IValueListService_InitializeResponse>(IValueListService_InitializeResponse_ResponseMessageHandler);                
            _messageBus.Subscribe<IValueListService_GetValueListItemsCountResponse>(IValueListService_GetValueListItemsCountResponse_ResponseMessageHandler);                
            _messageBus.Subscribe<IValueListService_GetValueListItemsResponse>(IValueListService_GetValueListItemsResponse_ResponseMessageHandler);                
            _messageBus.Subscribe<IValueListService_SortResponse>(IValueListService_SortResponse_ResponseMessageHandler);                
            _messageBus.Subscribe<IValueListService_ClearSelectionResponse>(IValueListService_ClearSelectionResponse_ResponseMessageHandler);                
            _messageBus.Subscribe<IValueListService_SelectValuesResponse>(IValueListService_SelectValuesResponse_ResponseMessageHandler);                
            _messageBus.Subscribe<IValueListService_DeselectValuesResponse>(IValueListService_DeselectValuesResponse_ResponseMessageHandler);                
            _messageBus.Subscribe<IValueListService_HasDistinctValuesResponse>(IValueListService_HasDistinctValuesResponse_ResponseMessageHandler);                
            _messageBus.Subscribe<IValueListService_HasEmptyValuesResponse>(IValueListService_HasEmptyValuesResponse_ResponseMessageHandler);                

            // ResponseErrorMessage is one shared type for failures of any request. Its handler
            // faults whichever pending task has the matching id and ignores any id not in
            // _requests.
            _messageBus.Subscribe<ResponseErrorMessage>(ResponseErrorMessageHandler);
        }

        /// <summary>
        /// Initialising with an empty delegate means the event is never null, so the handlers below
        /// can invoke it without a null check even when no one has subscribed.
        /// </summary>
        public event Action<AttributeKey, AttributeSelectionState> AttributeSelectionStateChanged = delegate { };

        private void IValueListService_AttributeSelectionStateChangedEventMessage_EventMessageHandler(IValueListService_AttributeSelectionStateChangedEventMessage eventMessage)
        {
            // Raised synchronously inside the bus callback. An exception thrown by a subscriber
            // escapes this handler.
            AttributeSelectionStateChanged(eventMessage.Arg1, eventMessage.Arg2);
        }

        public event Action<ValueListKey, int> ScrollValueChanged = delegate { };

        private void IValueListService_ScrollValueChangedEventMessage_EventMessageHandler(IValueListService_ScrollValueChangedEventMessage eventMessage)
        {
            // Arg1 and Arg2 are forwarded unchanged, in the same order as the event's parameters.
            ScrollValueChanged(eventMessage.Arg1, eventMessage.Arg2);
        }

        public event Action<InfoscapeKey> SelectionCleared = delegate { };

        private void IValueListService_SelectionClearedEventMessage_EventMessageHandler(IValueListService_SelectionClearedEventMessage eventMessage)
        {
            // This message type carries a single value in Obj rather than Arg1/Arg2, matching the
            // one-parameter event.
            SelectionCleared(eventMessage.Obj);
        }

        public event Action<ValueListKey, long> ValueListItemsCount = delegate { };

        private void IValueListService_ValueListItemsCountEventMessage_EventMessageHandler(IValueListService_ValueListItemsCountEventMessage eventMessage)
        {
            // The count arrives as a long. It is forwarded as is, with no narrowing.
            ValueListItemsCount(eventMessage.Arg1, eventMessage.Arg2);
        }

        public event Action<ValueListKey, IEnumerable<Infrastructure.DataObjects.ValueListItemDto>> ValueListItems = delegate { };

        private void IValueListService_ValueListItemsEventMessage_EventMessageHandler(IValueListService_ValueListItemsEventMessage eventMessage)
        {
            // The item sequence is handed to subscribers as received, without being copied or
            // enumerated here.
            ValueListItems(eventMessage.Arg1, eventMessage.Arg2);
        }

        public event Action<AttributeKey, AttributeRestrictionState> RestrictionStateChanged = delegate { };

        private void IValueListService_RestrictionStateChangedEventMessage_EventMessageHandler(IValueListService_RestrictionStateChangedEventMessage eventMessage)
        {
            // Forwards the attribute key and its new restriction state.
            RestrictionStateChanged(eventMessage.Arg1, eventMessage.Arg2);
        }

        public event Action<ValueListKey> SortCompleted = delegate { };

        private void IValueListService_SortCompletedEventMessage_EventMessageHandler(IValueListService_SortCompletedEventMessage eventMessage)
        {
            // Single-value message, like SelectionCleared, so Obj is forwarded.
            SortCompleted(eventMessage.Obj);
        }

        public event Action<ValueListKey, bool> HasDistinctValuesChanged = delegate { };

        private void IValueListService_HasDistinctValuesChangedEventMessage_EventMessageHandler(IValueListService_HasDistinctValuesChangedEventMessage eventMessage)
        {
            // Forwards the list key and the new flag value unchanged.
            HasDistinctValuesChanged(eventMessage.Arg1, eventMessage.Arg2);
        }

        public event Action<ValueListKey, bool> HasEmptyValuesChanged = delegate { };

        private void IValueListService_HasEmptyValuesChangedEventMessage_EventMessageHandler(IValueListService_HasEmptyValuesChangedEventMessage eventMessage)
        {
            // Forwards the list key and the new flag value unchanged.
            HasEmptyValuesChanged(eventMessage.Arg1, eventMessage.Arg2);
        }

        /// <summary>
        /// Follows the same send-and-await pattern as every request method below: create a source,
        /// build the request, assign an id, register it, send, and return the source's task.
        /// </summary>
        public Task Initialize(ValueListKey valueListKey)
        {
            // Typed as object only because the stored table is shared. The task is completed with
            // null and the method exposes it as a plain Task.
            TaskCompletionSource<object> source = new TaskCompletionSource<object>();
                        
            IValueListService_InitializeRequest messageBusRequest = new IValueListService_InitializeRequest() 
            {
                ValueListKey = valueListKey
            };

            // A new Guid per request keeps the keys distinct. Dictionary.Add would throw
            // ArgumentException on a duplicate key.
            messageBusRequest.MessageId = Guid.NewGuid();

            lock (_requests)
            {
                // Registration happens before Send, so a response that arrives immediately still
                // finds its entry. If the order were reversed, the response could be dropped by
                // the TryGetValue check and the task would never complete.
                _requests.Add(messageBusRequest.MessageId, source);
            }

            _messageBus.Send(messageBusRequest);

            // The task completes only when a matching response or error message arrives. This
            // method sets no timeout and offers no cancellation.
            return source.Task;
        }

        /// <summary>
        /// The returned task signals only that the request was answered. The count itself reaches
        /// callers through the ValueListItemsCount event.
        /// </summary>
        public Task GetValueListItemsCount(ValueListKey valueListKey)
        {
            TaskCompletionSource<object> source = new TaskCompletionSource<object>();
                        
            IValueListService_GetValueListItemsCountRequest messageBusRequest = new IValueListService_GetValueListItemsCountRequest() 
            {
                ValueListKey = valueListKey
            };

            messageBusRequest.MessageId = Guid.NewGuid();

            lock (_requests)
            {
                _requests.Add(messageBusRequest.MessageId, source);
            }

            _messageBus.Send(messageBusRequest);

            return source.Task;
        }

        public Task GetValueListItems(ValueListKey valueListKey, int firstVisibleItem, int itemCount)
        {
            // Same registration pattern as Initialize. The request carries the list key plus the
            // paging window.
            TaskCompletionSource<object> source = new TaskCompletionSource<object>();
                        
            IValueListService_GetValueListItemsRequest messageBusRequest = new IValueListService_GetValueListItemsRequest() 
            {
                ValueListKey = valueListKey,
                FirstVisibleItem = firstVisibleItem,
                ItemCount = itemCount
            };

            messageBusRequest.MessageId = Guid.NewGuid();

            lock (_requests)
            {
                _requests.Add(messageBusRequest.MessageId, source);
            }

            _messageBus.Send(messageBusRequest);

            return source.Task;
        }

        /// <summary>
        /// Sort mode and order are passed through unchanged. Completion of this task and the
        /// SortCompleted event come from separate message types.
        /// </summary>
        public Task Sort(ValueListKey valueListKey, ValueListSortMode sortMode, SortOrder sortOrder)
        {
            TaskCompletionSource<object> source = new TaskCompletionSource<object>();
                        
            IValueListService_SortRequest messageBusRequest = new IValueListService_SortRequest() 
            {
                ValueListKey = valueListKey,
                SortMode = sortMode,
                SortOrder = sortOrder
            };

            messageBusRequest.MessageId = Guid.NewGuid();

            lock (_requests)
            {
                _requests.Add(messageBusRequest.MessageId, source);
            }

            _messageBus.Send(messageBusRequest);

            return source.Task;
        }

        /// <summary>
        /// Unlike the other calls, this one is keyed by an InfoscapeKey rather than a ValueListKey.
        /// </summary>
        public Task ClearSelection(InfoscapeKey infoscapeKey)
        {
            TaskCompletionSource<object> source = new TaskCompletionSource<object>();
                        
            IValueListService_ClearSelectionRequest messageBusRequest = new IValueListService_ClearSelectionRequest() 
            {
                InfoscapeKey = infoscapeKey
            };

            messageBusRequest.MessageId = Guid.NewGuid();

            lock (_requests)
            {
                _requests.Add(messageBusRequest.MessageId, source);
            }

            _messageBus.Send(messageBusRequest);

            return source.Task;
        }

        /// <summary>
        /// The from and to indices go into the request exactly as given. Nothing here checks that
        /// from is not greater than to.
        /// </summary>
        public Task SelectValues(ValueListKey valueListKey, int fromDistinctValueIndex, int toDistinctValueIndex)
        {
            TaskCompletionSource<object> source = new TaskCompletionSource<object>();
                        
            IValueListService_SelectValuesRequest messageBusRequest = new IValueListService_SelectValuesRequest() 
            {
                ValueListKey = valueListKey,
                FromDistinctValueIndex = fromDistinctValueIndex,
                ToDistinctValueIndex = toDistinctValueIndex
            };

            messageBusRequest.MessageId = Guid.NewGuid();

            lock (_requests)
            {
                _requests.Add(messageBusRequest.MessageId, source);
            }

            _messageBus.Send(messageBusRequest);

            return source.Task;
        }

        /// <summary>
        /// The request property for the start of the range is FromDistinctValue, while SelectValues
        /// uses FromDistinctValueIndex. Each request type is filled in with its own property names.
        /// </summary>
        public Task DeselectValues(ValueListKey valueListKey, int fromDistinctValue, int toDistinctValueIndex)
        {
            TaskCompletionSource<object> source = new TaskCompletionSource<object>();
                        
            IValueListService_DeselectValuesRequest messageBusRequest = new IValueListService_DeselectValuesRequest() 
            {
                ValueListKey = valueListKey,
                FromDistinctValue = fromDistinctValue,
                ToDistinctValueIndex = toDistinctValueIndex
            };

            messageBusRequest.MessageId = Guid.NewGuid();

            lock (_requests)
            {
                _requests.Add(messageBusRequest.MessageId, source);
            }

            _messageBus.Send(messageBusRequest);

            return source.Task;
        }

        /// <summary>
        /// The answer is not returned through the task, which completes with null. The flag is
        /// reported by the HasDistinctValuesChanged event.
        /// </summary>
        public Task HasDistinctValues(ValueListKey valueListKey)
        {
            TaskCompletionSource<object> source = new TaskCompletionSource<object>();
                        
            IValueListService_HasDistinctValuesRequest messageBusRequest = new IValueListService_HasDistinctValuesRequest() 
            {
                ValueListKey = valueListKey
            };

            messageBusRequest.MessageId = Guid.NewGuid();

            lock (_requests)
            {
                _requests.Add(messageBusRequest.MessageId, source);
            }

            _messageBus.Send(messageBusRequest);

            return source.Task;
        }

        /// <summary>
        /// Mirrors HasDistinctValues for the empty-values flag.
        /// </summary>
        public Task HasEmptyValues(ValueListKey valueListKey)
        {
            TaskCompletionSource<object> source = new TaskCompletionSource<object>();
                        
            IValueListService_HasEmptyValuesRequest messageBusRequest = new IValueListService_HasEmptyValuesRequest() 
            {
                ValueListKey = valueListKey
            };

            messageBusRequest.MessageId = Guid.NewGuid();

            lock (_requests)
            {
                _requests.Add(messageBusRequest.MessageId, source);
            }

            _messageBus.Send(messageBusRequest);

            return source.Task;
        }

        /// <summary>
        /// Completes a pending request as failed, whatever kind of request it was.
        /// </summary>
        private void ResponseErrorMessageHandler(ResponseErrorMessage response)
        {
            // The stored value is used through dynamic, so SetException is resolved at run time
            // against the stored object. Every value added in this class is a
            // TaskCompletionSource<object>.
            dynamic taskCompletion;

            lock (_requests)
            {
                object request;
                // An unknown id, for example one already completed by its response or belonging to
                // no request of this proxy, is ignored.
                if (!_requests.TryGetValue(response.CorrelationId, out request))
                    return;

                taskCompletion = request;
                // Removing inside the lock makes this handler the only one to complete the entry.
                // A later response with the same id finds nothing and returns.
                _requests.Remove(response.CorrelationId);
            }

            // The server's error travels to the awaiting caller as an JalvoNixServerException
            // wrapped in the faulted task.
            JalvoNixServerException serverException = new JalvoNixServerException(response.Error);

            // Called outside the lock because continuations of a TaskCompletionSource can run
            // synchronously on this thread. Holding the lock there could block other handlers.
            taskCompletion.SetException(serverException);
        }

        /// <summary>
        /// All nine response handlers share this shape: look up by CorrelationId, remove, then
        /// complete outside the lock. They differ only in the message type they accept.
        /// </summary>
        private void IValueListService_InitializeResponse_ResponseMessageHandler(IValueListService_InitializeResponse response)
        {
            TaskCompletionSource<object> taskCompletion;

            lock (_requests)
            {
                // This check runs inside the lock with the read-and-remove, which decides which
                // handler owns the entry.
                object request;
                // A missing id means an error or an earlier response has already taken the entry,
                // so this duplicate is dropped.
                if (!_requests.TryGetValue(response.CorrelationId, out request))
                    return;
                _requests.Remove(response.CorrelationId);

                // The cast matches because the request methods only ever add
                // TaskCompletionSource<object> values.
                taskCompletion = (TaskCompletionSource <object>) request;
            }

            // The result is null because Initialize exposes only a plain Task. Any content of the
            // response message is not read here.
            taskCompletion.SetResult(null);
        }

        private void IValueListService_GetValueListItemsCountResponse_ResponseMessageHandler(IValueListService_GetValueListItemsCountResponse response)
        {
            TaskCompletionSource<object> taskCompletion;

            lock (_requests)
            {
                object request;
                if (!_requests.TryGetValue(response.CorrelationId, out request))
                    return;
                // Removal comes before the cast, and both happen inside the lock, so the entry is
                // gone before the task can complete.
                _requests.Remove(response.CorrelationId);

                taskCompletion = (TaskCompletionSource <object>) request;
            }

            // Completing with null ends the caller's await. The count is not taken from this
            // response.
            taskCompletion.SetResult(null);
        }

        private void IValueListService_GetValueListItemsResponse_ResponseMessageHandler(IValueListService_GetValueListItemsResponse response)
        {
            TaskCompletionSource<object> taskCompletion;

            lock (_requests)
            {
                object request;
                if (!_requests.TryGetValue(response.CorrelationId, out request))
                    return;
                _requests.Remove(response.CorrelationId);

                taskCompletion = (TaskCompletionSource <object>) request;
            }

            // The items are not read from this response. Only the pending task is released.
            taskCompletion.SetResult(null);
        }

        private void IValueListService_SortResponse_ResponseMessageHandler(IValueListService_SortResponse response)
        {
            TaskCompletionSource<object> taskCompletion;

            lock (_requests)
            {
                object request;
                if (!_requests.TryGetValue(response.CorrelationId, out request))
                    return;
                _requests.Remove(response.CorrelationId);

                taskCompletion = (TaskCompletionSource <object>) request;
            }

            // Releases the caller awaiting Sort. SortCompleted is raised separately by its own
            // event message.
            taskCompletion.SetResult(null);
        }

        private void IValueListService_ClearSelectionResponse_ResponseMessageHandler(IValueListService_ClearSelectionResponse response)
        {
            TaskCompletionSource<object> taskCompletion;

            lock (_requests)
            {
                object request;
                if (!_requests.TryGetValue(response.CorrelationId, out request))
                    return;
                _requests.Remove(response.CorrelationId);

                taskCompletion = (TaskCompletionSource <object>) request;
            }

            // Releases the caller awaiting ClearSelection. SelectionCleared arrives as a separate
            // event message.
            taskCompletion.SetResult(null);
        }

        private void IValueListService_SelectValuesResponse_ResponseMessageHandler(IValueListService_SelectValuesResponse response)
        {
            TaskCompletionSource<object> taskCompletion;

            lock (_requests)
            {
                object request;
                if (!_requests.TryGetValue(response.CorrelationId, out request))
                    return;
                _requests.Remove(response.CorrelationId);

                taskCompletion = (TaskCompletionSource <object>) request;
            }

            // Completes the SelectValues task. Any selection state change is reported by
            // AttributeSelectionStateChanged.
            taskCompletion.SetResult(null);
        }

        private void IValueListService_DeselectValuesResponse_ResponseMessageHandler(IValueListService_DeselectValuesResponse response)
        {
            TaskCompletionSource<object> taskCompletion;

            lock (_requests)
            {
                object request;
                if (!_requests.TryGetValue(response.CorrelationId, out request))
                    return;
                _requests.Remove(response.CorrelationId);

                taskCompletion = (TaskCompletionSource <object>) request;
            }

            // Completes the DeselectValues task in the same way as SelectValues.
            taskCompletion.SetResult(null);
        }

        private void IValueListService_HasDistinctValuesResponse_ResponseMessageHandler(IValueListService_HasDistinctValuesResponse response)
        {
            TaskCompletionSource<object> taskCompletion;

            lock (_requests)
            {
                object request;
                if (!_requests.TryGetValue(response.CorrelationId, out request))
                    return;
                _requests.Remove(response.CorrelationId);

                taskCompletion = (TaskCompletionSource <object>) request;
            }

            // The flag is not read from this response. The task only signals that the request was
            // answered.
            taskCompletion.SetResult(null);
        }

        private void IValueListService_HasEmptyValuesResponse_ResponseMessageHandler(IValueListService_HasEmptyValuesResponse response)
        {
            TaskCompletionSource<object> taskCompletion;

            lock (_requests)
            {
                object request;
                if (!_requests.TryGetValue(response.CorrelationId, out request))
                    return;
                _requests.Remove(response.CorrelationId);

                taskCompletion = (TaskCompletionSource <object>) request;
            }

            // Last of the response handlers. It completes the HasEmptyValues task with null like
            // the others.
            taskCompletion.SetResult(null);
        }

    }
}
