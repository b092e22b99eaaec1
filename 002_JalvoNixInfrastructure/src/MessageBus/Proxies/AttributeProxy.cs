/*
 * Implements IAttributeService over a message bus: each call becomes a request message, and
 * incoming bus messages become task results or .NET events. The constructor subscribes handlers
 * for six event-message types, seven response types and ResponseErrorMessage. Each request method
 * registers a TaskCompletionSource in _requests under a new Guid MessageId and then sends the
 * request. The matching response or error handler finds that entry by CorrelationId, removes it
 * and completes the task. Event messages are unpacked from their Arg1..Arg3 properties and passed
 * to delegate fields, which back the public events through lock-free add/remove loops; _requests
 * is only touched inside lock blocks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.DataObjects;
using JalvoNix.Infrastructure.Exceptions;
using JalvoNix.Infrastructure.MessageBus.Messages;
using JalvoNix.Infrastructure.Services;

namespace JalvoNix.Infrastructure.MessageBus.Proxies
{
    /// <summary>
    /// Callers use this like a local attribute service, and every method returns a Task that
    /// finishes only when the bus delivers a reply whose CorrelationId equals the request's
    /// MessageId.
    /// </summary>
    public class AttributeProxy : IAttributeService
    {
        /// <summary>
        /// Assigned once in the constructor and used both to subscribe handlers and to send
        /// requests.
        /// </summary>
        private readonly IMessageBus _messageBus;
        /// <summary>
        /// Each backing delegate starts as an empty lambda, so invoking it with no subscribers
        /// never needs a null check. Remove cannot take the lambda out, because no caller holds a
        /// reference to it, so the field stays non-null.
        /// </summary>
        private Action<InfoscapeKey, IList<AttributeRestrictionStateDto>> _restrictionStatesChanged = (param0, param1) => {};
        private Action<InfoscapeKey, IList<AttributeIsOutdatedStateDto>> _isOutdatedChanged = (param0, param1) => {};
        private Action<InfoscapeKey, IList<AttributeKey>> _attributeSelectionChanged = (param0, param1) => {};
        private Action<InfoscapeKey, IList<AttributeKey>> _visibleAttributesChanged = (param0, param1) => {};
        private Action<InfoscapeKey, AttributeKey,  bool> _temporarilyHiddenChanged = (param0, param1, param2) => {};
        private Action<InfoscapeKey, AttributeKey,  bool> _expandedChanged = (param0, param1, param2) => {};

        /// <summary>
        /// Maps a request's MessageId to its pending TaskCompletionSource. The value type is object
        /// because most entries are TaskCompletionSource&lt;object&gt; and IsAttributeGroupExpanded
        /// stores TaskCompletionSource&lt;bool&gt;. An entry stays until a response or
        /// ResponseErrorMessage with that id is handled.
        /// </summary>
        private Dictionary<Guid, object> _requests = new Dictionary<Guid, object>();

        public AttributeProxy(IMessageBus messageBus)
        {
            _messageBus = messageBus;

            // Subscribing in the constructor means every handler is in place before any method can
            // send a request, so no reply can arrive unhandled.
            SubscribeToEventMessages();
            SubscribeToResponseMessages();
        }

        private void SubscribeToEventMessages()
        {
            // Each event-message subscription pairs with a handler below that unpacks the message
            // and raises the matching event on this proxy.
            _messageBus.Subscribe<IAttributeService_RestrictionStatesChangedEventMessage>(IAttributeService_RestrictionStatesChangedEventMessage_EventMessageHandler);
            _messageBus.Subscribe<IAttributeService_IsOutdatedChangedEventMessage>(IAttributeService_IsOutdatedChangedEventMessage_EventMessageHandler);
            _messageBus.Subscribe<IAttributeService_AttributeSelectionChangedEventMessage>(IAttributeService_AttributeSelectionChangedEventMessage_EventMessageHandler);
            _messageBus.Subscribe<IAttributeService_VisibleAttributesChangedEventMessage>(IAttributeService_VisibleAttributesChangedEventMessage_EventMessageHandler);
            _messageBus.Subscribe<IAttributeService_TemporarilyHiddenChangedEventMessage>(IAttributeService_TemporarilyHiddenChangedEventMessage_EventMessageHandler);
            _messageBus.Subscribe<IAttributeService_ExpandedChangedEventMessage>(IAttributeService_ExpandedChangedEventMessage_EventMessageHandler);
        }
    
        private void SubscribeToResponseMessages()
        {
            // Each response type has its own handler. Each handler casts the stored entry back to
            // the TaskCompletionSource type that the matching request method created, so those two
            // must stay in step.
            _messageBus.Subscribe<IAttributeService_SetViewportResponse>(IAttributeService_SetViewportResponse_ResponseMessageHandler);
            _messageBus.Subscribe<IAttributeService_SetAttributesTemporarilyHiddenResponse>(IAttributeService_SetAttributesTemporarilyHiddenResponse_ResponseMessageHandler);
            _messageBus.Subscribe<IAttributeService_SetAttributeGroupsExpandedResponse>(IAttributeService_SetAttributeGroupsExpandedResponse_ResponseMessageHandler);
            _messageBus.Subscribe<IAttributeService_StartSelectionResponse>(IAttributeService_StartSelectionResponse_ResponseMessageHandler);
            _messageBus.Subscribe<IAttributeService_AddToSelectionResponse>(IAttributeService_AddToSelectionResponse_ResponseMessageHandler);
            _messageBus.Subscribe<IAttributeService_ExtendSelectionFromAnchorResponse>(IAttributeService_ExtendSelectionFromAnchorResponse_ResponseMessageHandler);
            _messageBus.Subscribe<IAttributeService_IsAttributeGroupExpandedResponse>(IAttributeService_IsAttributeGroupExpandedResponse_ResponseMessageHandler);
            // ResponseErrorMessage serves every request kind. Its handler acts only on ids present
            // in _requests and ignores all others.
            _messageBus.Subscribe<ResponseErrorMessage>(ResponseErrorMessageHandler);
        }
            
        public event Action<InfoscapeKey, IList<AttributeRestrictionStateDto>> RestrictionStatesChanged
        {
            // A custom add accessor replaces the compiler-generated one but keeps the same
            // lock-free update pattern.
            add
            {
                Action<InfoscapeKey, IList<AttributeRestrictionStateDto>> current = _restrictionStatesChanged;
                Action<InfoscapeKey, IList<AttributeRestrictionStateDto>> change;
                // Optimistic loop: combine the snapshot with the new handler, then store it only
                // if the field still holds the snapshot. If another thread changed the field
                // first, CompareExchange returns that newer value and the loop retries from it, so
                // neither update is lost.
                do
                {
                    change = current;
                    // Delegates are immutable, so Combine builds a new multicast delegate and
                    // leaves the snapshot untouched for the comparison.
                    Action<InfoscapeKey, IList<AttributeRestrictionStateDto>> value2 = (Action<InfoscapeKey, IList<AttributeRestrictionStateDto>>)Delegate.Combine(change, value);
                    current = System.Threading.Interlocked.CompareExchange(ref _restrictionStatesChanged, value2, change);
                }
                while (current != change);
            }
            remove
            {
                Action<InfoscapeKey, IList<AttributeRestrictionStateDto>> current = _restrictionStatesChanged;
                Action<InfoscapeKey, IList<AttributeRestrictionStateDto>> change;
                do
                {
                    change = current;
                    // Remove drops the last occurrence of the handler's invocation list. If the
                    // handler was never added, it returns the same delegate and the exchange
                    // succeeds with no change.
                    Action<InfoscapeKey, IList<AttributeRestrictionStateDto>> value2 = (Action<InfoscapeKey, IList<AttributeRestrictionStateDto>>)Delegate.Remove(change, value);
                    current = System.Threading.Interlocked.CompareExchange(ref _restrictionStatesChanged, value2, change);
                }
                while (current != change);
            }
        }
        /// <summary>
        /// Runs on whatever thread the bus uses to deliver the message. Subscribers therefore run
        /// synchronously there, and an exception from one of them stops the remaining handlers and
        /// propagates back into the bus.
        /// </summary>
        private void IAttributeService_RestrictionStatesChangedEventMessage_EventMessageHandler(IAttributeService_RestrictionStatesChangedEventMessage eventMessage)
        {
            InfoscapeKey infoscapeKey = eventMessage.Arg1;
            IList<AttributeRestrictionStateDto> attributeRestrictionStates = eventMessage.Arg2;
            // The field is read once for the call, so an add or remove that races with this
            // message affects only later messages.
            _restrictionStatesChanged(infoscapeKey, attributeRestrictionStates);
        }
        
        public event Action<InfoscapeKey, IList<AttributeIsOutdatedStateDto>> IsOutdatedChanged
        {
            // Same compare-and-swap pattern as RestrictionStatesChanged, applied to
            // _isOutdatedChanged.
            add
            {
                Action<InfoscapeKey, IList<AttributeIsOutdatedStateDto>> current = _isOutdatedChanged;
                Action<InfoscapeKey, IList<AttributeIsOutdatedStateDto>> change;
                do
                {
                    change = current;
                    Action<InfoscapeKey, IList<AttributeIsOutdatedStateDto>> value2 = (Action<InfoscapeKey, IList<AttributeIsOutdatedStateDto>>)Delegate.Combine(change, value);
                    current = System.Threading.Interlocked.CompareExchange(ref _isOutdatedChanged, value2, change);
                }
                while (current != change);
            }
            remove
            {
                Action<InfoscapeKey, IList<AttributeIsOutdatedStateDto>> current = _isOutdatedChanged;
                Action<InfoscapeKey, IList<AttributeIsOutdatedStateDto>> change;
                do
                {
                    change = current;
                    Action<InfoscapeKey, IList<AttributeIsOutdatedStateDto>> value2 = (Action<InfoscapeKey, IList<AttributeIsOutdatedStateDto>>)Delegate.Remove(change, value);
                    current = System.Threading.Interlocked.CompareExchange(ref _isOutdatedChanged, value2, change);
                }
                while (current != change);
            }
        }
        /// <summary>
        /// Forwards the infoscape key and the list of outdated states unchanged to subscribers.
        /// </summary>
        private void IAttributeService_IsOutdatedChangedEventMessage_EventMessageHandler(IAttributeService_IsOutdatedChangedEventMessage eventMessage)
        {
            InfoscapeKey infoscapeKey = eventMessage.Arg1;
            IList<AttributeIsOutdatedStateDto> attributeIsOutdatedStates = eventMessage.Arg2;
            _isOutdatedChanged(infoscapeKey, attributeIsOutdatedStates);
        }
        
        public event Action<InfoscapeKey, IList<AttributeKey>> AttributeSelectionChanged
        {
            // Same lock-free add/remove pattern, applied to _attributeSelectionChanged.
            add
            {
                Action<InfoscapeKey, IList<AttributeKey>> current = _attributeSelectionChanged;
                Action<InfoscapeKey, IList<AttributeKey>> change;
                do
                {
                    change = current;
                    Action<InfoscapeKey, IList<AttributeKey>> value2 = (Action<InfoscapeKey, IList<AttributeKey>>)Delegate.Combine(change, value);
                    current = System.Threading.Interlocked.CompareExchange(ref _attributeSelectionChanged, value2, change);
                }
                while (current != change);
            }
            remove
            {
                Action<InfoscapeKey, IList<AttributeKey>> current = _attributeSelectionChanged;
                Action<InfoscapeKey, IList<AttributeKey>> change;
                do
                {
                    change = current;
                    Action<InfoscapeKey, IList<AttributeKey>> value2 = (Action<InfoscapeKey, IList<AttributeKey>>)Delegate.Remove(change, value);
                    current = System.Threading.Interlocked.CompareExchange(ref _attributeSelectionChanged, value2, change);
                }
                while (current != change);
            }
        }
        private void IAttributeService_AttributeSelectionChangedEventMessage_EventMessageHandler(IAttributeService_AttributeSelectionChangedEventMessage eventMessage)
        {
            InfoscapeKey infoscapeKey = eventMessage.Arg1;
            IList<AttributeKey> attributes = eventMessage.Arg2;
            // Subscribers receive the list instance that came with the message.
            _attributeSelectionChanged(infoscapeKey, attributes);
        }
        
        public event Action<InfoscapeKey, IList<AttributeKey>> VisibleAttributesChanged
        {
            // Same lock-free add/remove pattern, applied to _visibleAttributesChanged.
            add
            {
                Action<InfoscapeKey, IList<AttributeKey>> current = _visibleAttributesChanged;
                Action<InfoscapeKey, IList<AttributeKey>> change;
                do
                {
                    change = current;
                    Action<InfoscapeKey, IList<AttributeKey>> value2 = (Action<InfoscapeKey, IList<AttributeKey>>)Delegate.Combine(change, value);
                    current = System.Threading.Interlocked.CompareExchange(ref _visibleAttributesChanged, value2, change);
                }
                while (current != change);
            }
            remove
            {
                Action<InfoscapeKey, IList<AttributeKey>> current = _visibleAttributesChanged;
                Action<InfoscapeKey, IList<AttributeKey>> change;
                do
                {
                    change = current;
                    Action<InfoscapeKey, IList<AttributeKey>> value2 = (Action<InfoscapeKey, IList<AttributeKey>>)Delegate.Remove(change, value);
                    current = System.Threading.Interlocked.CompareExchange(ref _visibleAttributesChanged, value2, change);
                }
                while (current != change);
            }
        }
        /// <summary>
        /// Forwards the key and the attribute list from the message to VisibleAttributesChanged
        /// subscribers.
        /// </summary>
        private void IAttributeService_VisibleAttributesChangedEventMessage_EventMessageHandler(IAttributeService_VisibleAttributesChangedEventMessage eventMessage)
        {
            InfoscapeKey infoscapeKey = eventMessage.Arg1;
            IList<AttributeKey> attributes = eventMessage.Arg2;
            _visibleAttributesChanged(infoscapeKey, attributes);
        }
        
        public event Action<InfoscapeKey, AttributeKey,  bool> TemporarilyHiddenChanged
        {
            // Same lock-free add/remove pattern, applied to _temporarilyHiddenChanged.
            add
            {
                Action<InfoscapeKey, AttributeKey,  bool> current = _temporarilyHiddenChanged;
                Action<InfoscapeKey, AttributeKey,  bool> change;
                do
                {
                    change = current;
                    Action<InfoscapeKey, AttributeKey,  bool> value2 = (Action<InfoscapeKey, AttributeKey,  bool>)Delegate.Combine(change, value);
                    current = System.Threading.Interlocked.CompareExchange(ref _temporarilyHiddenChanged, value2, change);
                }
                while (current != change);
            }
            remove
            {
                Action<InfoscapeKey, AttributeKey,  bool> current = _temporarilyHiddenChanged;
                Action<InfoscapeKey, AttributeKey,  bool> change;
                do
                {
                    change = current;
                    Action<InfoscapeKey, AttributeKey,  bool> value2 = (Action<InfoscapeKey, AttributeKey,  bool>)Delegate.Remove(change, value);
                    current = System.Threading.Interlocked.CompareExchange(ref _temporarilyHiddenChanged, value2, change);
                }
                while (current != change);
            }
        }
        private void IAttributeService_TemporarilyHiddenChangedEventMessage_EventMessageHandler(IAttributeService_TemporarilyHiddenChangedEventMessage eventMessage)
        {
            InfoscapeKey infoscapeKey = eventMessage.Arg1;
            AttributeKey attribute = eventMessage.Arg2;
            // Arg3 carries the new hidden flag for the single attribute in Arg2.
            bool hideTemporarily = eventMessage.Arg3;
            _temporarilyHiddenChanged(infoscapeKey, attribute, hideTemporarily);
        }
        
        public event Action<InfoscapeKey, AttributeKey,  bool> ExpandedChanged
        {
            // Same lock-free add/remove pattern, applied to _expandedChanged.
            add
            {
                Action<InfoscapeKey, AttributeKey,  bool> current = _expandedChanged;
                Action<InfoscapeKey, AttributeKey,  bool> change;
                do
                {
                    change = current;
                    Action<InfoscapeKey, AttributeKey,  bool> value2 = (Action<InfoscapeKey, AttributeKey,  bool>)Delegate.Combine(change, value);
                    current = System.Threading.Interlocked.CompareExchange(ref _expandedChanged, value2, change);
                }
                while (current != change);
            }
            remove
            {
                Action<InfoscapeKey, AttributeKey,  bool> current = _expandedChanged;
                Action<InfoscapeKey, AttributeKey,  bool> change;
                do
                {
                    change = current;
                    Action<InfoscapeKey, AttributeKey,  bool> value2 = (Action<InfoscapeKey, AttributeKey,  bool>)Delegate.Remove(change, value);
                    current = System.Threading.Interlocked.CompareExchange(ref _expandedChanged, value2, change);
                }
                while (current != change);
            }
        }
        private void IAttributeService_ExpandedChangedEventMessage_EventMessageHandler(IAttributeService_ExpandedChangedEventMessage eventMessage)
        {
            InfoscapeKey infoscapeKey = eventMessage.Arg1;
            AttributeKey attribute = eventMessage.Arg2;
            // Arg3 is the new expanded flag for the attribute group named in Arg2.
            bool expanded = eventMessage.Arg3;
            _expandedChanged(infoscapeKey, attribute, expanded);
        }

        /// <summary>
        /// Returns a Task that completes when the SetViewport response arrives and faults when a
        /// ResponseErrorMessage with the same id arrives.
        /// </summary>
        public Task SetViewport(InfoscapeKey infoscapeKey, AttributeKey firstAttribute, int attributesCount)
        {
            // The operation returns no value, so the source is typed object and later completed
            // with null.
            var tcs = new TaskCompletionSource<object>();
            IAttributeService_SetViewportRequest request = new IAttributeService_SetViewportRequest{
                InfoscapeKey =  infoscapeKey, 
                FirstAttribute =  firstAttribute, 
                AttributesCount =  attributesCount };
            
            // A new Guid per request keeps _requests keys distinct. Dictionary.Add would throw on
            // a repeated key rather than overwrite a pending entry.
            request.MessageId = Guid.NewGuid();
            
            // Registration must happen before Send. A reply handled on another thread before the
            // entry existed would miss it in TryGetValue, and the returned task would never
            // complete.
            lock (_requests)
            {
                _requests.Add(request.MessageId, tcs);
            }

            // If Send throws, the exception reaches the caller directly rather than through the
            // task, and the entry just added stays in _requests.
            _messageBus.Send(request);
            
    // With default TaskCompletionSource options, continuations awaiting this task may run
    // synchronously on the bus thread that calls SetResult.
    return tcs.Task;
        }

        public Task SetAttributesTemporarilyHidden(InfoscapeKey infoscapeKey, IEnumerable<AttributeKey> attributes, bool hideTemporarily)
        {
            // Materializes any sequence that is not an IList, so the request carries a concrete
            // list and a lazy query is evaluated once, here on the caller's thread. An array or
            // List<AttributeKey> passes through unchanged, while a LINQ Where query becomes a
            // List. A null argument fails the is-check and makes ToList throw
            // ArgumentNullException before anything is registered.
            if (!(attributes is System.Collections.IList))
            {
                attributes = attributes.ToList();
            }
            
            // From here the flow matches SetViewport: build the request, stamp an id, register,
            // send.
            var tcs = new TaskCompletionSource<object>();
            IAttributeService_SetAttributesTemporarilyHiddenRequest request = new IAttributeService_SetAttributesTemporarilyHiddenRequest{
                InfoscapeKey =  infoscapeKey, 
                Attributes =  attributes, 
                HideTemporarily =  hideTemporarily };
            
            request.MessageId = Guid.NewGuid();
            
            lock (_requests)
            {
                _requests.Add(request.MessageId, tcs);
            }

            _messageBus.Send(request);
            
    return tcs.Task;
        }

        public Task SetAttributeGroupsExpanded(InfoscapeKey infoscapeKey, IEnumerable<AttributeKey> attributeGroups, bool expand)
        {
            // Same materialization as SetAttributesTemporarilyHidden, so attributeGroups reaches
            // the request as a list.
            if (!(attributeGroups is System.Collections.IList))
            {
                attributeGroups = attributeGroups.ToList();
            }
            
            // The completion source is typed object to match the cast in the
            // SetAttributeGroupsExpanded response handler.
            var tcs = new TaskCompletionSource<object>();
            IAttributeService_SetAttributeGroupsExpandedRequest request = new IAttributeService_SetAttributeGroupsExpandedRequest{
                InfoscapeKey =  infoscapeKey, 
                AttributeGroups =  attributeGroups, 
                Expand =  expand };
            
            request.MessageId = Guid.NewGuid();
            
            lock (_requests)
            {
                _requests.Add(request.MessageId, tcs);
            }

            _messageBus.Send(request);
            
    return tcs.Task;
        }

        /// <summary>
        /// Same request pattern with a single attribute key. The returned task carries no value.
        /// </summary>
        public Task StartSelection(InfoscapeKey infoscapeKey, AttributeKey attributeKey)
        {
            var tcs = new TaskCompletionSource<object>();
            IAttributeService_StartSelectionRequest request = new IAttributeService_StartSelectionRequest{
                InfoscapeKey =  infoscapeKey, 
                AttributeKey =  attributeKey };
            
            request.MessageId = Guid.NewGuid();
            
            lock (_requests)
            {
                _requests.Add(request.MessageId, tcs);
            }

            _messageBus.Send(request);
            
    return tcs.Task;
        }

        /// <summary>
        /// Same request pattern as StartSelection, using the AddToSelection message types.
        /// </summary>
        public Task AddToSelection(InfoscapeKey infoscapeKey, AttributeKey attributeKey)
        {
            var tcs = new TaskCompletionSource<object>();
            IAttributeService_AddToSelectionRequest request = new IAttributeService_AddToSelectionRequest{
                InfoscapeKey =  infoscapeKey, 
                AttributeKey =  attributeKey };
            
            request.MessageId = Guid.NewGuid();
            
            lock (_requests)
            {
                _requests.Add(request.MessageId, tcs);
            }

            _messageBus.Send(request);
            
    return tcs.Task;
        }

        /// <summary>
        /// Same request pattern, using the ExtendSelectionFromAnchor message types.
        /// </summary>
        public Task ExtendSelectionFromAnchor(InfoscapeKey infoscapeKey, AttributeKey attributeKey)
        {
            var tcs = new TaskCompletionSource<object>();
            IAttributeService_ExtendSelectionFromAnchorRequest request = new IAttributeService_ExtendSelectionFromAnchorRequest{
                InfoscapeKey =  infoscapeKey, 
                AttributeKey =  attributeKey };
            
            request.MessageId = Guid.NewGuid();
            
            lock (_requests)
            {
                _requests.Add(request.MessageId, tcs);
            }

            _messageBus.Send(request);
            
    return tcs.Task;
        }

        /// <summary>
        /// The only method in the class whose task carries a value. The boolean comes from the
        /// response's Result property.
        /// </summary>
        public Task<bool> IsAttributeGroupExpanded(InfoscapeKey infoscapeKey, AttributeKey attributeKey)
        {
            // Typed bool because the IsAttributeGroupExpanded response handler casts the stored
            // entry to TaskCompletionSource<bool>.
            var tcs = new TaskCompletionSource<bool>();
            IAttributeService_IsAttributeGroupExpandedRequest request = new IAttributeService_IsAttributeGroupExpandedRequest{
                InfoscapeKey =  infoscapeKey, 
                AttributeKey =  attributeKey };
            
            request.MessageId = Guid.NewGuid();
            
            lock (_requests)
            {
                _requests.Add(request.MessageId, tcs);
            }

            _messageBus.Send(request);
            
    return tcs.Task;
        }

        /// <summary>
        /// Faults whichever pending task matches the error's CorrelationId, whatever request kind
        /// created it.
        /// </summary>
        private void ResponseErrorMessageHandler(ResponseErrorMessage response)
        {
            object taskObject;
            // Lookup and removal happen under one lock, so when an error and a normal response
            // share an id, only the first handler to arrive completes the task. The later one
            // finds no entry and returns.
            lock (_requests)
            {
                // Unknown ids are ignored, as are ids that were already completed, for example a
                // late duplicate reply.
                if (!_requests.TryGetValue(response.CorrelationId, out taskObject))
                    return;
                _requests.Remove(response.CorrelationId);
            }
           
            ((dynamic)taskObject).SetException(new JalvoNixServerException(response.Error));
        }
        
        /// <summary>
        /// All response handlers follow this pattern: take the entry out under the lock, then
        /// complete the task outside it.
        /// </summary>
        private void IAttributeService_SetViewportResponse_ResponseMessageHandler(IAttributeService_SetViewportResponse response)
        {
            TaskCompletionSource<object> tcs;
            lock (_requests)
            {
                object taskObject;
                if (!_requests.TryGetValue(response.CorrelationId, out taskObject))
                    return;
                _requests.Remove(response.CorrelationId);
                // The cast relies on SetViewport having stored a TaskCompletionSource<object>.
                tcs = (TaskCompletionSource<object>)taskObject;
            }

            // Completion happens after the lock is released, so continuations that run
            // synchronously cannot call back into this proxy while _requests is locked.
            tcs.SetResult(null);
        }
        
        /// <summary>
        /// Same take-then-complete pattern for the SetAttributesTemporarilyHidden reply.
        /// </summary>
        private void IAttributeService_SetAttributesTemporarilyHiddenResponse_ResponseMessageHandler(IAttributeService_SetAttributesTemporarilyHiddenResponse response)
        {
            TaskCompletionSource<object> tcs;
            lock (_requests)
            {
                object taskObject;
                if (!_requests.TryGetValue(response.CorrelationId, out taskObject))
                    return;
                _requests.Remove(response.CorrelationId);
                tcs = (TaskCompletionSource<object>)taskObject;
            }

            tcs.SetResult(null);
        }
        
        /// <summary>
        /// Same take-then-complete pattern for the SetAttributeGroupsExpanded reply.
        /// </summary>
        private void IAttributeService_SetAttributeGroupsExpandedResponse_ResponseMessageHandler(IAttributeService_SetAttributeGroupsExpandedResponse response)
        {
            TaskCompletionSource<object> tcs;
            lock (_requests)
            {
                object taskObject;
                if (!_requests.TryGetValue(response.CorrelationId, out taskObject))
                    return;
                _requests.Remove(response.CorrelationId);
                tcs = (TaskCompletionSource<object>)taskObject;
            }

            tcs.SetResult(null);
        }
        
        /// <summary>
        /// Same take-then-complete pattern for the StartSelection reply.
        /// </summary>
        private void IAttributeService_StartSelectionResponse_ResponseMessageHandler(IAttributeService_StartSelectionResponse response)
        {
            TaskCompletionSource<object> tcs;
            lock (_requests)
            {
                object taskObject;
                if (!_requests.TryGetValue(response.CorrelationId, out taskObject))
                    return;
                _requests.Remove(response.CorrelationId);
                tcs = (TaskCompletionSource<object>)taskObject;
            }

            tcs.SetResult(null);
        }
        
        /// <summary>
        /// Same take-then-complete pattern for the AddToSelection reply.
        /// </summary>
        private void IAttributeService_AddToSelectionResponse_ResponseMessageHandler(IAttributeService_AddToSelectionResponse response)
        {
            TaskCompletionSource<object> tcs;
            lock (_requests)
            {
                object taskObject;
                if (!_requests.TryGetValue(response.CorrelationId, out taskObject))
                    return;
                _requests.Remove(response.CorrelationId);
                tcs = (TaskCompletionSource<object>)taskObject;
            }

            tcs.SetResult(null);
        }
        
        /// <summary>
        /// Same take-then-complete pattern for the ExtendSelectionFromAnchor reply.
        /// </summary>
        private void IAttributeService_ExtendSelectionFromAnchorResponse_ResponseMessageHandler(IAttributeService_ExtendSelectionFromAnchorResponse response)
        {
            TaskCompletionSource<object> tcs;
            lock (_requests)
            {
                object taskObject;
                if (!_requests.TryGetValue(response.CorrelationId, out taskObject))
                    return;
                _requests.Remove(response.CorrelationId);
                tcs = (TaskCompletionSource<object>)taskObject;
            }

            tcs.SetResult(null);
        }
        
        /// <summary>
        /// Differs from the other response handlers only in the bool-typed source and in passing
        /// the reply's value through.
        /// </summary>
        private void IAttributeService_IsAttributeGroupExpandedResponse_ResponseMessageHandler(IAttributeService_IsAttributeGroupExpandedResponse response)
        {
            TaskCompletionSource<bool> tcs;
            lock (_requests)
            {
                object taskObject;
                if (!_requests.TryGetValue(response.CorrelationId, out taskObject))
                    return;
                _requests.Remove(response.CorrelationId);
                tcs = (TaskCompletionSource<bool>)taskObject;
            }

            // Passes response.Result to the awaiting caller. A reply with Result true completes
            // IsAttributeGroupExpanded's task with true.
            tcs.SetResult(response.Result);
        }
    }
}
