/*
 * Exposes the wide-view service to callers by turning each call into a request sent on a message
 * bus, and bus messages back into .NET events and task results. The constructor subscribes the
 * event and response handlers at once. Each event handler unpacks the message payload and raises
 * the matching event. Each service method registers a TaskCompletionSource in _requests under a
 * new MessageId, sends the request and returns the task. Response handlers find that entry by
 * CorrelationId, remove it and complete the task. An error reply faults it instead. All access to
 * _requests goes through a lock on the dictionary itself.
 */
using System;
using System.Collections.Generic;
using JalvoNix.Infrastructure.DataObjects;
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.MessageBus;
using JalvoNix.Infrastructure.MessageBus.Messages;
using JalvoNix.Infrastructure.Exceptions;
using JalvoNix.Infrastructure.Services;
using System.Threading.Tasks;

namespace JalvoNix.Infrastructure.MessageBus.Proxies
{
    /// <summary>
    /// Implements IWideViewService with no local logic: every method only forwards a request, and
    /// every event only relays a bus message.
    /// </summary>
    public class WideViewProxy : IWideViewService
    {
		/// <summary>
		/// One bus serves both directions: the constructor subscribes handlers on it, and every
		/// service method sends its request through it.
		/// </summary>
		private readonly IMessageBus _messageBus;

        /// <summary>
        /// _messageBus is assigned before the two subscribe calls because both use it. The
        /// _requests field initializer runs before this body, so the dictionary already exists if a
        /// response handler fires during subscription.
        /// </summary>
        public WideViewProxy(IMessageBus messageBus)
        {
            _messageBus = messageBus;
            // Events
            SubscribeToEventMessages();
            // Responses
            SubscribeToResponseMessages();
        }

        /// <summary>
        /// Maps each event message type to one private handler. An event message type with no
        /// subscription here never reaches this proxy's events.
        /// </summary>
        private void SubscribeToEventMessages()
        {
            _messageBus.Subscribe<IWideViewService_ShownRecordCountSetEventMessage>(IWideViewService_ShownRecordCountSetEventMessage_EventMessageHandler);
            _messageBus.Subscribe<IWideViewService_ScrollingFinishedEventMessage>(IWideViewService_ScrollingFinishedEventMessage_EventMessageHandler);
            _messageBus.Subscribe<IWideViewService_ValueCountEventMessage>(IWideViewService_ValueCountEventMessage_EventMessageHandler);
            _messageBus.Subscribe<IWideViewService_SectionsEventMessage>(IWideViewService_SectionsEventMessage_EventMessageHandler);
            _messageBus.Subscribe<IWideViewService_AnimatedSectionsEventMessage>(IWideViewService_AnimatedSectionsEventMessage_EventMessageHandler);
            _messageBus.Subscribe<IWideViewService_SelectionClearedEventMessage>(IWideViewService_SelectionClearedEventMessage_EventMessageHandler);
            _messageBus.Subscribe<IWideViewService_SectionsSelectedEventMessage>(IWideViewService_SectionsSelectedEventMessage_EventMessageHandler);
            _messageBus.Subscribe<IWideViewService_ValueSelectionChangedEventMessage>(IWideViewService_ValueSelectionChangedEventMessage_EventMessageHandler);
            _messageBus.Subscribe<IWideViewService_ScrollValueChangedEventMessage>(IWideViewService_ScrollValueChangedEventMessage_EventMessageHandler);
        }

        /// <summary>
        /// Each request kind has its own response subscription. ResponseErrorMessage is a single
        /// subscription shared by all of them.
        /// </summary>
        private void SubscribeToResponseMessages()
        {
            _messageBus.Subscribe<IWideViewService_SetShownRecordCountResponse>(IWideViewService_SetShownRecordCountResponse_ResponseMessageHandler);
            _messageBus.Subscribe<IWideViewService_ScrollResponse>(IWideViewService_ScrollResponse_ResponseMessageHandler);
            _messageBus.Subscribe<IWideViewService_ClearSelectionResponse>(IWideViewService_ClearSelectionResponse_ResponseMessageHandler);
            _messageBus.Subscribe<IWideViewService_SelectSectionResponse>(IWideViewService_SelectSectionResponse_ResponseMessageHandler);
            _messageBus.Subscribe<IWideViewService_SelectSectionsFromAnchorPointResponse>(IWideViewService_SelectSectionsFromAnchorPointResponse_ResponseMessageHandler);
            _messageBus.Subscribe<IWideViewService_DeselectSectionResponse>(IWideViewService_DeselectSectionResponse_ResponseMessageHandler);
            _messageBus.Subscribe<IWideViewService_DeselectSectionsFromAnchorPointResponse>(IWideViewService_DeselectSectionsFromAnchorPointResponse_ResponseMessageHandler);
            // The error handler matches only on CorrelationId, so it can fault the pending task of
            // any request kind.
            _messageBus.Subscribe<ResponseErrorMessage>(ResponseErrorMessageHandler);
        }

		#region IWideViewService EventHandling
		/// <summary>
		/// Every event starts with an empty lambda. Raising it directly in the handlers therefore
		/// never hits a null delegate, even when no caller has subscribed.
		/// </summary>
		public event Action<InfoscapeKey> ShownRecordCountSet = key => { }; 

        private void IWideViewService_ShownRecordCountSetEventMessage_EventMessageHandler(IWideViewService_ShownRecordCountSetEventMessage eventMessage)
        {
            // Single-value messages carry their payload in Obj; multi-value messages use Arg1,
            // Arg2 and so on, as the handlers below show.
            var key = eventMessage.Obj;
            ShownRecordCountSet(key);
        }

		public event Action<InfoscapeKey> ScrollingFinished = key => { }; 

        private void IWideViewService_ScrollingFinishedEventMessage_EventMessageHandler(IWideViewService_ScrollingFinishedEventMessage eventMessage)
        {
            var key = eventMessage.Obj;
            ScrollingFinished(key);
        }

		public event Action<InfoscapeKey, int> ValueCount = (key, count) => { }; 

        private void IWideViewService_ValueCountEventMessage_EventMessageHandler(IWideViewService_ValueCountEventMessage eventMessage)
        {
			// Arg1 is the key and Arg2 the count, passed in that order to the event.
			var key = eventMessage.Arg1;
			var count = eventMessage.Arg2;
            ValueCount(key, count);
        }

		public event Action<InfoscapeKey, IEnumerable<SectionCollectionDto>> Sections = (key, data) => { }; 

        private void IWideViewService_SectionsEventMessage_EventMessageHandler(IWideViewService_SectionsEventMessage eventMessage)
        {
            // The data sequence is passed on as received, without being copied or enumerated here.
            var key = eventMessage.Arg1;
            var data = eventMessage.Arg2;
            Sections(key, data);
        }

        public event Action<InfoscapeKey, IEnumerable<AnimatedSectionCollectionDto>> AnimatedSections = (key, data) => { }; 

        private void IWideViewService_AnimatedSectionsEventMessage_EventMessageHandler(IWideViewService_AnimatedSectionsEventMessage eventMessage)
        {
            // Same unpacking as Sections, but typed for animated section collections.
            var key = eventMessage.Arg1;
            var data = eventMessage.Arg2;
            AnimatedSections(key, data);
        }

        public event Action<InfoscapeKey> SelectionCleared = key => { }; 

        private void IWideViewService_SelectionClearedEventMessage_EventMessageHandler(IWideViewService_SelectionClearedEventMessage eventMessage)
        {
            // Raised with only the key; the message carries no other payload.
            var key = eventMessage.Obj;
            SelectionCleared(key);
        }

		public event Action<InfoscapeKey, AttributeKey, IEnumerable<int>, bool> SectionsSelected = (key, attributeKey, data, resetSelection) => { }; 

        private void IWideViewService_SectionsSelectedEventMessage_EventMessageHandler(IWideViewService_SectionsSelectedEventMessage eventMessage)
        {
			// Arg1 to Arg4 map in order to the event's four parameters; the final bool is exposed
			// as resetSelection.
			var infoscapeKey = eventMessage.Arg1;
			var attributeKey = eventMessage.Arg2;
			var sectionsIndices = eventMessage.Arg3;
			var resetSelection = eventMessage.Arg4;
            SectionsSelected(infoscapeKey, attributeKey, sectionsIndices, resetSelection);
        }

		public event Action<InfoscapeKey, AttributeKey, bool> ValueSelectionChanged = (key, attributeKey, data) => { }; 

        private void IWideViewService_ValueSelectionChangedEventMessage_EventMessageHandler(IWideViewService_ValueSelectionChangedEventMessage eventMessage)
        {
            var infoscapeKey = eventMessage.Arg1;
			var attributeKey = eventMessage.Arg2;
			// Arg3 is passed unchanged as the event's bool parameter.
			var arg3 = eventMessage.Arg3;
            ValueSelectionChanged(infoscapeKey, attributeKey, arg3);
        }

		public event Action<InfoscapeKey, int> ScrollValueChanged = (key, value) => { }; 

        private void IWideViewService_ScrollValueChangedEventMessage_EventMessageHandler(IWideViewService_ScrollValueChangedEventMessage eventMessage)
        {
			// Arg2 is the scroll value as an int, forwarded with its key.
			var infoscapeKey = eventMessage.Arg1;
			var scrollValue = eventMessage.Arg2;
			ScrollValueChanged(infoscapeKey, scrollValue);
        }
		#endregion

		#region IWideViewService service methods
 
        /// <summary>
        /// Returns a task that completes when the server confirms, or faults with
        /// JalvoNixServerException if the server reports an error.
        /// </summary>
        public Task SetShownRecordCount(
			InfoscapeKey infoscapeKey, int shownRecordCount
        ) 
        { 
		
			// The server sends no result value, so the completion source is typed object and is
			// completed with null on success.
			var taskResponseCompletionSource = new TaskCompletionSource<object>();
			
			var request = new IWideViewService_SetShownRecordCountRequest { 
					
					InfoscapeKey = infoscapeKey, ShownRecordCount = shownRecordCount };
			// A fresh Guid per call keeps keys in _requests unique, since Dictionary.Add throws on
			// a duplicate key. The response carries this value back as CorrelationId.
			request.MessageId = Guid.NewGuid();

            // The entry is registered before Send. If the reply arrived before registration, the
            // response handler would find no entry and return, and this task would never complete.
            lock (_requests)
            {				
                _requests.Add(request.MessageId, taskResponseCompletionSource);
            }

            _messageBus.Send(request);
			
			// The returned task stays pending until a matching response or error message arrives
			// on the bus.
			return taskResponseCompletionSource.Task;
        }
		
        /// <summary>
        /// Follows the same register-then-send pattern as SetShownRecordCount, carrying
        /// scrollOffset as ScrollOffset.
        /// </summary>
        public Task Scroll(
			InfoscapeKey infoscapeKey, int scrollOffset
        ) 
        { 
		
			var taskResponseCompletionSource = new TaskCompletionSource<object>();
			
			var request = new IWideViewService_ScrollRequest { 
					
					InfoscapeKey = infoscapeKey, ScrollOffset = scrollOffset };
			request.MessageId = Guid.NewGuid();

            lock (_requests)
            {				
                _requests.Add(request.MessageId, taskResponseCompletionSource);
            }

            _messageBus.Send(request);
			
			return taskResponseCompletionSource.Task;
        }
		
        /// <summary>
        /// Its request carries only the key; no attribute or section index is sent.
        /// </summary>
        public Task ClearSelection(
			InfoscapeKey infoscapeKey
        ) 
        { 
		
			var taskResponseCompletionSource = new TaskCompletionSource<object>();
			
			var request = new IWideViewService_ClearSelectionRequest { 
					
					InfoscapeKey = infoscapeKey};
			request.MessageId = Guid.NewGuid();

            lock (_requests)
            {				
                _requests.Add(request.MessageId, taskResponseCompletionSource);
            }

            _messageBus.Send(request);
			
			return taskResponseCompletionSource.Task;
        }
		
        /// <summary>
        /// Sends one section index under the given attribute. Completion comes from
        /// IWideViewService_SelectSectionResponse or an error reply.
        /// </summary>
        public Task SelectSection(
			InfoscapeKey infoscapeKey, AttributeKey attributeKey, int sectionIndex
        ) 
        { 
		
			var taskResponseCompletionSource = new TaskCompletionSource<object>();
			
			var request = new IWideViewService_SelectSectionRequest { 
					
					InfoscapeKey = infoscapeKey, AttributeKey = attributeKey, SectionIndex = sectionIndex };
			request.MessageId = Guid.NewGuid();

            lock (_requests)
            {				
                _requests.Add(request.MessageId, taskResponseCompletionSource);
            }

            _messageBus.Send(request);
			
			return taskResponseCompletionSource.Task;
        }
		
        /// <summary>
        /// The request carries only the end index, ToSectionIndex. The anchor it extends from is
        /// not passed in this call.
        /// </summary>
        public Task SelectSectionsFromAnchorPoint(
			InfoscapeKey infoscapeKey, AttributeKey attributeKey, int toSectionIndex
        ) 
        { 
		
			var taskResponseCompletionSource = new TaskCompletionSource<object>();
			
			var request = new IWideViewService_SelectSectionsFromAnchorPointRequest { 
					
					InfoscapeKey = infoscapeKey, AttributeKey = attributeKey, ToSectionIndex = toSectionIndex };
			request.MessageId = Guid.NewGuid();

            lock (_requests)
            {				
                _requests.Add(request.MessageId, taskResponseCompletionSource);
            }

            _messageBus.Send(request);
			
			return taskResponseCompletionSource.Task;
        }
		
        /// <summary>
        /// Mirrors SelectSection with a deselect request; the same three fields are sent.
        /// </summary>
        public Task DeselectSection(
			InfoscapeKey infoscapeKey, AttributeKey attributeKey, int sectionIndex
        ) 
        { 
		
			var taskResponseCompletionSource = new TaskCompletionSource<object>();
			
			var request = new IWideViewService_DeselectSectionRequest { 
					
					InfoscapeKey = infoscapeKey, AttributeKey = attributeKey, SectionIndex = sectionIndex };
			request.MessageId = Guid.NewGuid();

            lock (_requests)
            {				
                _requests.Add(request.MessageId, taskResponseCompletionSource);
            }

            _messageBus.Send(request);
			
			return taskResponseCompletionSource.Task;
        }
		
        /// <summary>
        /// Mirrors SelectSectionsFromAnchorPoint; again only the end index is sent.
        /// </summary>
        public Task DeselectSectionsFromAnchorPoint(
			InfoscapeKey infoscapeKey, AttributeKey attributeKey, int toSectionIndex
        ) 
        { 
		
			var taskResponseCompletionSource = new TaskCompletionSource<object>();
			
			var request = new IWideViewService_DeselectSectionsFromAnchorPointRequest { 
					
					InfoscapeKey = infoscapeKey, AttributeKey = attributeKey, ToSectionIndex = toSectionIndex };
			request.MessageId = Guid.NewGuid();

            lock (_requests)
            {				
                _requests.Add(request.MessageId, taskResponseCompletionSource);
            }

            _messageBus.Send(request);
			
			return taskResponseCompletionSource.Task;
        }

        #endregion

        #region IWideViewService ResponseHandling
		/// <summary>
		/// Faults the pending task instead of completing it. Awaiting callers receive the
		/// JalvoNixServerException built from response.Error.
		/// </summary>
		private void ResponseErrorMessageHandler(ResponseErrorMessage response)
        {
            // Entries are stored as object, so dynamic resolves SetException at run time on the
            // stored TaskCompletionSource<object>.
            dynamic request;
            lock (_requests)
            {
                object req;
                // An unknown or already answered CorrelationId leaves no entry, and the error is
                // dropped without effect.
                if (!_requests.TryGetValue(response.CorrelationId, out req))
                    return;
				// Removing the entry under the lock means a later success response with the same
				// id finds nothing and cannot complete the task a second time.
				_requests.Remove(response.CorrelationId);
                request = req;
            }
            var ex = new JalvoNixServerException(response.Error);
            // Called after the lock is released, so any continuation of the faulted task does not
            // run while the lock is held.
            request.SetException(ex);
        }

        private void IWideViewService_SetShownRecordCountResponse_ResponseMessageHandler(IWideViewService_SetShownRecordCountResponse response)
        {
            TaskCompletionSource<object> request;
            lock (_requests)
            {
                // The entry is taken and removed in one locked step. Each response therefore
                // completes at most one task, and only once.
                // Replies to requests this proxy did not send, or already answered, are skipped here.
                object req;
                if (!_requests.TryGetValue(response.CorrelationId, out req))
                    return;
				_requests.Remove(response.CorrelationId);	
                // The cast holds because every service method adds only
                // TaskCompletionSource<object> entries.
                request = (TaskCompletionSource<object>) req;				
            }
            
			// Runs outside the lock, because TaskCompletionSource continuations may run
			// synchronously on this thread.
			request.SetResult(null);
        }

        /// <summary>
        /// Same lookup, remove and complete sequence as the handler above. Matching is by
        /// CorrelationId alone, so the response type does not have to match the request kind.
        /// </summary>
        private void IWideViewService_ScrollResponse_ResponseMessageHandler(IWideViewService_ScrollResponse response)
        {
            TaskCompletionSource<object> request;
            lock (_requests)
            {
                object req;
                if (!_requests.TryGetValue(response.CorrelationId, out req))
                    return;
				_requests.Remove(response.CorrelationId);	
                request = (TaskCompletionSource<object>) req;				
            }
            
			request.SetResult(null);
        }

        /// <summary>
        /// Completes the ClearSelection task with null once its CorrelationId is found.
        /// </summary>
        private void IWideViewService_ClearSelectionResponse_ResponseMessageHandler(IWideViewService_ClearSelectionResponse response)
        {
            TaskCompletionSource<object> request;
            lock (_requests)
            {
                object req;
                if (!_requests.TryGetValue(response.CorrelationId, out req))
                    return;
				_requests.Remove(response.CorrelationId);	
                request = (TaskCompletionSource<object>) req;				
            }
            
			request.SetResult(null);
        }

        /// <summary>
        /// Same pattern, for a SelectSection reply.
        /// </summary>
        private void IWideViewService_SelectSectionResponse_ResponseMessageHandler(IWideViewService_SelectSectionResponse response)
        {
            TaskCompletionSource<object> request;
            lock (_requests)
            {
                object req;
                if (!_requests.TryGetValue(response.CorrelationId, out req))
                    return;
				_requests.Remove(response.CorrelationId);	
                request = (TaskCompletionSource<object>) req;				
            }
            
			request.SetResult(null);
        }

        /// <summary>
        /// Same pattern, for a SelectSectionsFromAnchorPoint reply.
        /// </summary>
        private void IWideViewService_SelectSectionsFromAnchorPointResponse_ResponseMessageHandler(IWideViewService_SelectSectionsFromAnchorPointResponse response)
        {
            TaskCompletionSource<object> request;
            lock (_requests)
            {
                object req;
                if (!_requests.TryGetValue(response.CorrelationId, out req))
                    return;
				_requests.Remove(response.CorrelationId);	
                request = (TaskCompletionSource<object>) req;				
            }
            
			request.SetResult(null);
        }

        /// <summary>
        /// Same pattern, for a DeselectSection reply.
        /// </summary>
        private void IWideViewService_DeselectSectionResponse_ResponseMessageHandler(IWideViewService_DeselectSectionResponse response)
        {
            TaskCompletionSource<object> request;
            lock (_requests)
            {
                object req;
                if (!_requests.TryGetValue(response.CorrelationId, out req))
                    return;
				_requests.Remove(response.CorrelationId);	
                request = (TaskCompletionSource<object>) req;				
            }
            
			request.SetResult(null);
        }

        /// <summary>
        /// Same pattern, for the DeselectSectionsFromAnchorPoint reply. An entry is removed either
        /// here or by the error handler, whichever finds it first.
        /// </summary>
        private void IWideViewService_DeselectSectionsFromAnchorPointResponse_ResponseMessageHandler(IWideViewService_DeselectSectionsFromAnchorPointResponse response)
        {
            TaskCompletionSource<object> request;
            lock (_requests)
            {
                object req;
                if (!_requests.TryGetValue(response.CorrelationId, out req))
                    return;
				_requests.Remove(response.CorrelationId);	
                request = (TaskCompletionSource<object>) req;				
            }
            
			request.SetResult(null);
        }
		#endregion
		
		#region members
		/// <summary>
		/// Holds pending calls, keyed by request MessageId, with the completion source as the
		/// value. Service methods add entries; response and error handlers remove them. Every read
		/// and write locks this same instance.
		/// </summary>
		private Dictionary<Guid, object> _requests = new Dictionary<Guid, object>();
		#endregion
    }
}
