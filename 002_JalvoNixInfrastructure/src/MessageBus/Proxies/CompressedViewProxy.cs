/*
 * Presents the compressed-view service operations as local Task-returning calls and .NET events,
 * carried over an IMessageBus. Each request method tags its message with a fresh Guid, parks a
 * TaskCompletionSource under that Guid in _requests, and then sends. The matching response handler
 * later finds the entry by CorrelationId, removes it, and completes or faults the task; responses
 * and errors that match no pending entry are dropped. Event messages take a separate path: each
 * handler unpacks the message fields and raises the public event of the same shape. _requests is
 * the only state shared between callers and handlers, so every access to it is made under a lock
 * on the dictionary itself.
 */
#region Generated Code
namespace JalvoNix.Infrastructure.MessageBus.Proxies {
	using System; 
    using System.Collections.Generic;
    using System.Linq.Expressions;
    using System.Threading.Tasks;
	using JalvoNix.Infrastructure.Common;
	using JalvoNix.Infrastructure.DataObjects;
	using JalvoNix.Infrastructure.Services;
	using JalvoNix.Infrastructure.Exceptions;
	using JalvoNix.Infrastructure.MessageBus.Messages;
    using System.ServiceModel;
	
	/// <summary>
	/// Both kinds of bus traffic are wired in the constructor, so an instance receives events and
	/// responses as soon as it exists.
	/// </summary>
	public class CompressedViewProxy : ICompressedViewService {
		
		/// <summary>
		/// Used to send requests and to receive events and responses; the constructor subscribes
		/// through it before any request can be made.
		/// </summary>
		private readonly IMessageBus _messageBus;
		/// <summary>
		/// Maps each outstanding request's MessageId to its TaskCompletionSource&lt;Object&gt;.
		/// Values are typed Object, but every entry added here is that type, and the response
		/// handlers rely on this when they cast. An entry lives from just before Send until the
		/// first response or error carrying its id. With no reply, it stays here and its task stays
		/// pending.
		/// </summary>
		private readonly Dictionary<Guid, Object> _requests = new Dictionary<Guid, Object>();
		
		/// <summary>
		/// messageBus is stored and used at once by the two subscribe calls, so a null bus fails on
		/// the first Subscribe.
		/// </summary>
		public CompressedViewProxy(IMessageBus messageBus) {
			_messageBus = messageBus;
			
			// Subscribing here, rather than lazily, means responses to the first request already
			// have a handler registered when Send is called.
			SubscribeToEventMessages();
			SubscribeToResponseMessages();
		    
		}
		
		/// <summary>
		/// One subscription per event message type; each handler only forwards the payload to the
		/// matching public event.
		/// </summary>
		private void SubscribeToEventMessages() {
			
			_messageBus.Subscribe<ICompressedViewService_MaxSectionCountSetEventMessage>(ICompressedViewService_MaxSectionCountSetEventMessage_EventMessageHandler);
			
			_messageBus.Subscribe<ICompressedViewService_SectionsEventMessage>(ICompressedViewService_SectionsEventMessage_EventMessageHandler);
			
			_messageBus.Subscribe<ICompressedViewService_AnimatedSectionsEventMessage>(ICompressedViewService_AnimatedSectionsEventMessage_EventMessageHandler);
			
			_messageBus.Subscribe<ICompressedViewService_NumericValueFactorsEventMessage>(ICompressedViewService_NumericValueFactorsEventMessage_EventMessageHandler);
			
			_messageBus.Subscribe<ICompressedViewService_SelectionClearedEventMessage>(ICompressedViewService_SelectionClearedEventMessage_EventMessageHandler);
			
			_messageBus.Subscribe<ICompressedViewService_SectionsSelectedEventMessage>(ICompressedViewService_SectionsSelectedEventMessage_EventMessageHandler);
			
			_messageBus.Subscribe<ICompressedViewService_ValueSelectionChangedEventMessage>(ICompressedViewService_ValueSelectionChangedEventMessage_EventMessageHandler);
			
		}
		
		/// <summary>
		/// Six typed responses each complete the task of the request type they answer.
		/// ResponseErrorMessage is shared by all request kinds and faults whichever task its
		/// CorrelationId names.
		/// </summary>
		private void SubscribeToResponseMessages() {        
			
				_messageBus.Subscribe<ICompressedViewService_SetMaxSectionCountResponse>(ICompressedViewService_SetMaxSectionCountResponse_ResponseMessageHandler);
			
				_messageBus.Subscribe<ICompressedViewService_ClearSelectionResponse>(ICompressedViewService_ClearSelectionResponse_ResponseMessageHandler);
			
				_messageBus.Subscribe<ICompressedViewService_SelectSectionResponse>(ICompressedViewService_SelectSectionResponse_ResponseMessageHandler);
			
				_messageBus.Subscribe<ICompressedViewService_SelectSectionsFromAnchorPointResponse>(ICompressedViewService_SelectSectionsFromAnchorPointResponse_ResponseMessageHandler);
			
				_messageBus.Subscribe<ICompressedViewService_DeselectSectionResponse>(ICompressedViewService_DeselectSectionResponse_ResponseMessageHandler);
			
				_messageBus.Subscribe<ICompressedViewService_DeselectSectionsFromAnchorPointResponse>(ICompressedViewService_DeselectSectionsFromAnchorPointResponse_ResponseMessageHandler);
			
				// Because one error type serves every request, its handler cannot cast to a
				// specific response and treats the pending entry dynamically.
				_messageBus.Subscribe<ResponseErrorMessage>(ResponseErrorMessageHandler);
		}
		
		/// <summary>
		/// Every event starts with an empty delegate, so raising it with no subscribers is a no-op
		/// instead of a NullReferenceException; the same holds for the six events below.
		/// </summary>
		public event Action<InfoscapeKey> MaxSectionCountSet = delegate { };
		/// <summary>
		/// Single-value messages expose their payload as Obj, while multi-value messages use
		/// Arg1..ArgN in event parameter order.
		/// </summary>
		private void ICompressedViewService_MaxSectionCountSetEventMessage_EventMessageHandler(ICompressedViewService_MaxSectionCountSetEventMessage eventMessage)
		{
			var arg1 = eventMessage.Obj; 
			MaxSectionCountSet(arg1); 
		}
		
		/// <summary>
		/// Raised with the view key and the combined section collections carried by the message;
		/// subscribers run synchronously on the thread that delivered the message.
		/// </summary>
		public event Action<InfoscapeKey, IEnumerable<CombinedSectionCollectionDto>> Sections = delegate { };
		private void ICompressedViewService_SectionsEventMessage_EventMessageHandler(ICompressedViewService_SectionsEventMessage eventMessage)
		{
			var arg1 = eventMessage.Arg1; 
			var arg2 = eventMessage.Arg2; 
			Sections(arg1, arg2); 
		}
		
		/// <summary>
		/// Same forwarding as Sections, but carrying the animated section collections.
		/// </summary>
		public event Action<InfoscapeKey, IEnumerable<AnimatedSectionCollectionDto>> AnimatedSections = delegate { };
		private void ICompressedViewService_AnimatedSectionsEventMessage_EventMessageHandler(ICompressedViewService_AnimatedSectionsEventMessage eventMessage)
		{
			var arg1 = eventMessage.Arg1; 
			var arg2 = eventMessage.Arg2; 
			AnimatedSections(arg1, arg2); 
		}
		
		/// <summary>
		/// Arg1 to Arg4 map positionally onto the four event parameters, so their order must stay
		/// aligned with the message type for each value to land in the right parameter.
		/// </summary>
		public event Action<InfoscapeKey, AttributeKey, IEnumerable<double>, bool> NumericValueFactors = delegate { };
		private void ICompressedViewService_NumericValueFactorsEventMessage_EventMessageHandler(ICompressedViewService_NumericValueFactorsEventMessage eventMessage)
		{
			var arg1 = eventMessage.Arg1; 
			var arg2 = eventMessage.Arg2; 
			var arg3 = eventMessage.Arg3; 
			var arg4 = eventMessage.Arg4; 
			NumericValueFactors(arg1, arg2, arg3, arg4); 
		}
		
		/// <summary>
		/// Carries only the key whose selection was cleared, read from Obj like MaxSectionCountSet.
		/// </summary>
		public event Action<InfoscapeKey> SelectionCleared = delegate { };
		private void ICompressedViewService_SelectionClearedEventMessage_EventMessageHandler(ICompressedViewService_SelectionClearedEventMessage eventMessage)
		{
			var arg1 = eventMessage.Obj; 
			SelectionCleared(arg1); 
		}
		
		/// <summary>
		/// Forwards the selected section indices as an IEnumerable&lt;int&gt; without enumerating
		/// it here.
		/// </summary>
		public event Action<InfoscapeKey, AttributeKey, IEnumerable<int>, bool> SectionsSelected = delegate { };
		private void ICompressedViewService_SectionsSelectedEventMessage_EventMessageHandler(ICompressedViewService_SectionsSelectedEventMessage eventMessage)
		{
			var arg1 = eventMessage.Arg1; 
			var arg2 = eventMessage.Arg2; 
			var arg3 = eventMessage.Arg3; 
			var arg4 = eventMessage.Arg4; 
			SectionsSelected(arg1, arg2, arg3, arg4); 
		}
		
		/// <summary>
		/// Three fields, forwarded in the order Arg1, Arg2, Arg3.
		/// </summary>
		public event Action<InfoscapeKey, AttributeKey, bool> ValueSelectionChanged = delegate { };
		private void ICompressedViewService_ValueSelectionChangedEventMessage_EventMessageHandler(ICompressedViewService_ValueSelectionChangedEventMessage eventMessage)
		{
			var arg1 = eventMessage.Arg1; 
			var arg2 = eventMessage.Arg2; 
			var arg3 = eventMessage.Arg3; 
			ValueSelectionChanged(arg1, arg2, arg3); 
		}
		
		/// <summary>
		/// Returns a Task that completes with no value when the matching response arrives, or
		/// faults with JalvoNixServerException when a ResponseErrorMessage with the same id
		/// arrives. The five methods below follow the same steps.
		/// </summary>
		public Task SetMaxSectionCount (InfoscapeKey infoscapeKey, Int32 maxSectionCount)
		{
			// Object serves as the result type only so that all pending entries share one type;
			// the result is always set to null.
			var taskCompletionSource = new TaskCompletionSource<Object>();                       
            var request = new ICompressedViewService_SetMaxSectionCountRequest() {InfoscapeKey = infoscapeKey, MaxSectionCount = maxSectionCount}; 
            // The id is set before the entry is stored because it is both the dictionary key and
            // the CorrelationId the response must carry back.
            request.MessageId = Guid.NewGuid();                                                         
            // Registration happens before Send. If the reply arrived first, the handler would find
            // no entry and drop the reply, and the task would never complete.
            lock (_requests) {                                                                           
                _requests.Add(request.MessageId, taskCompletionSource);                                     
            }                                                                                              
            // If Send throws, the exception reaches the caller directly, and the entry just added
            // remains in _requests.
            _messageBus.Send(request);                                                                         
            // The task is handed back without waiting; completion happens later on whichever
            // thread runs the response handler.
            return taskCompletionSource.Task;
		}
		
		/// <summary>
		/// Same request/response pairing as SetMaxSectionCount, with only the key in the request.
		/// </summary>
		public Task ClearSelection (InfoscapeKey infoscapeKey)
		{
			var taskCompletionSource = new TaskCompletionSource<Object>();                       
            var request = new ICompressedViewService_ClearSelectionRequest() {InfoscapeKey = infoscapeKey}; 
            request.MessageId = Guid.NewGuid();                                                         
            lock (_requests) {                                                                           
                _requests.Add(request.MessageId, taskCompletionSource);                                     
            }                                                                                              
            _messageBus.Send(request);                                                                         
            return taskCompletionSource.Task;
		}
		
		/// <summary>
		/// sectionIndex is passed through as given, with no range check in this method; a
		/// ResponseErrorMessage sent back for it faults the returned task.
		/// </summary>
		public Task SelectSection (InfoscapeKey infoscapeKey, AttributeKey attributeKey, Int32 sectionIndex)
		{
			var taskCompletionSource = new TaskCompletionSource<Object>();                       
            var request = new ICompressedViewService_SelectSectionRequest() {InfoscapeKey = infoscapeKey, AttributeKey = attributeKey, SectionIndex = sectionIndex}; 
            request.MessageId = Guid.NewGuid();                                                         
            lock (_requests) {                                                                           
                _requests.Add(request.MessageId, taskCompletionSource);                                     
            }                                                                                              
            _messageBus.Send(request);                                                                         
            return taskCompletionSource.Task;
		}
		
		/// <summary>
		/// Carries only the end index toSectionIndex; no start index is part of this request.
		/// </summary>
		public Task SelectSectionsFromAnchorPoint (InfoscapeKey infoscapeKey, AttributeKey attributeKey, Int32 toSectionIndex)
		{
			var taskCompletionSource = new TaskCompletionSource<Object>();                       
            var request = new ICompressedViewService_SelectSectionsFromAnchorPointRequest() {InfoscapeKey = infoscapeKey, AttributeKey = attributeKey, ToSectionIndex = toSectionIndex}; 
            request.MessageId = Guid.NewGuid();                                                         
            lock (_requests) {                                                                           
                _requests.Add(request.MessageId, taskCompletionSource);                                     
            }                                                                                              
            _messageBus.Send(request);                                                                         
            return taskCompletionSource.Task;
		}
		
		/// <summary>
		/// Mirror of SelectSection, with its own request and response types.
		/// </summary>
		public Task DeselectSection (InfoscapeKey infoscapeKey, AttributeKey attributeKey, Int32 sectionIndex)
		{
			var taskCompletionSource = new TaskCompletionSource<Object>();                       
            var request = new ICompressedViewService_DeselectSectionRequest() {InfoscapeKey = infoscapeKey, AttributeKey = attributeKey, SectionIndex = sectionIndex}; 
            request.MessageId = Guid.NewGuid();                                                         
            lock (_requests) {                                                                           
                _requests.Add(request.MessageId, taskCompletionSource);                                     
            }                                                                                              
            _messageBus.Send(request);                                                                         
            return taskCompletionSource.Task;
		}
		
		/// <summary>
		/// Mirror of SelectSectionsFromAnchorPoint, with its own request and response types.
		/// </summary>
		public Task DeselectSectionsFromAnchorPoint (InfoscapeKey infoscapeKey, AttributeKey attributeKey, Int32 toSectionIndex)
		{
			var taskCompletionSource = new TaskCompletionSource<Object>();                       
            var request = new ICompressedViewService_DeselectSectionsFromAnchorPointRequest() {InfoscapeKey = infoscapeKey, AttributeKey = attributeKey, ToSectionIndex = toSectionIndex}; 
            request.MessageId = Guid.NewGuid();                                                         
            lock (_requests) {                                                                           
                _requests.Add(request.MessageId, taskCompletionSource);                                     
            }                                                                                              
            _messageBus.Send(request);                                                                         
            return taskCompletionSource.Task;
		}
		
		/// <summary>
		/// Handles errors for all six request kinds, since one message type covers them all.
		/// </summary>
		private void ResponseErrorMessageHandler(ResponseErrorMessage response) {
            // dynamic lets TryGetValue's out parameter take the Object value and later call
            // SetException on it without naming the TaskCompletionSource type. The call is bound
            // at runtime.
            dynamic taskCompletionSource;                                                                        
            lock (_requests) {                                                                                   
                // An unknown CorrelationId is ignored, including a repeat of an id already
                // completed.
                if (!_requests.TryGetValue(response.CorrelationId, out taskCompletionSource)) {
                    return;
                }
                // Removing under the lock means a later success or error with the same id finds
                // nothing. The task is therefore completed only once, and neither SetResult nor
                // SetException is called twice on it.
                _requests.Remove(response.CorrelationId);                                                        
            }                                                                                             
            
            // The server's error is wrapped so the caller sees an JalvoNixServerException when
            // awaiting or reading Task.Exception.
            JalvoNixServerException error = new JalvoNixServerException(response.Error);                                                                    
            // Called after the lock is released, so any continuations that run synchronously here
            // do not run while _requests is locked.
            taskCompletionSource.SetException(error);
            
		}
		
		/// <summary>
		/// Completes the task from SetMaxSectionCount; nothing in the response is read beyond
		/// CorrelationId.
		/// </summary>
		private void ICompressedViewService_SetMaxSectionCountResponse_ResponseMessageHandler(ICompressedViewService_SetMaxSectionCountResponse response)
		{
            TaskCompletionSource<Object> taskCompletionSource;                                                   
            lock (_requests) {                                                                                   
                object request;
                // TryGetValue plus Remove inside one lock makes lookup and removal atomic with
                // respect to the request methods and the other handlers.
                if (!_requests.TryGetValue(response.CorrelationId, out request)) {
                    return;
                }
                _requests.Remove(response.CorrelationId);                                                        
                // The cast holds because the request methods store only
                // TaskCompletionSource<Object>; a value of another type would throw
                // InvalidCastException here.
                taskCompletionSource = (TaskCompletionSource<Object>)request;                                     
            }                                                                                                    
				
			
			// The result is null because the public methods return plain Task. Continuations of
			// the caller's await may run on this thread, after the lock is released.
			taskCompletionSource.SetResult(null);
		}
		
		/// <summary>
		/// Same lookup, removal and completion as the SetMaxSectionCount handler, for
		/// ClearSelection.
		/// </summary>
		private void ICompressedViewService_ClearSelectionResponse_ResponseMessageHandler(ICompressedViewService_ClearSelectionResponse response)
		{
                                                                                                                  
            TaskCompletionSource<Object> taskCompletionSource;                                                   
            lock (_requests) {                                                                                   
                object request;
                if (!_requests.TryGetValue(response.CorrelationId, out request)) {
                    return;
                }
                _requests.Remove(response.CorrelationId);                                                        
                taskCompletionSource = (TaskCompletionSource<Object>)request;                                     
            }                                                                                                    
				
			
			taskCompletionSource.SetResult(null);
		}
		
		/// <summary>
		/// Completes a SelectSection task; the remaining handlers differ only in the response type
		/// they accept.
		/// </summary>
		private void ICompressedViewService_SelectSectionResponse_ResponseMessageHandler(ICompressedViewService_SelectSectionResponse response)
		{
            TaskCompletionSource<Object> taskCompletionSource;                                                   
            lock (_requests) {                                                                                   
                object request;
                if (!_requests.TryGetValue(response.CorrelationId, out request)) {
                    return;
                }
                _requests.Remove(response.CorrelationId);                                                        
                taskCompletionSource = (TaskCompletionSource<Object>)request;                                     
            }                                                                                                    
				
			
			taskCompletionSource.SetResult(null);
		}
		
		/// <summary>
		/// Completes a SelectSectionsFromAnchorPoint task.
		/// </summary>
		private void ICompressedViewService_SelectSectionsFromAnchorPointResponse_ResponseMessageHandler(ICompressedViewService_SelectSectionsFromAnchorPointResponse response)
		{
            TaskCompletionSource<Object> taskCompletionSource;                                                   
            lock (_requests) {                                                                                   
                object request;
                if (!_requests.TryGetValue(response.CorrelationId, out request)) {
                    return;
                }
                _requests.Remove(response.CorrelationId);                                                        
                taskCompletionSource = (TaskCompletionSource<Object>)request;                                     
            }                                                                                                    
				
			
			taskCompletionSource.SetResult(null);
		}
		
		/// <summary>
		/// Completes a DeselectSection task.
		/// </summary>
		private void ICompressedViewService_DeselectSectionResponse_ResponseMessageHandler(ICompressedViewService_DeselectSectionResponse response)
		{
            TaskCompletionSource<Object> taskCompletionSource;                                                   
            lock (_requests) {                                                                                   
                object request;
                if (!_requests.TryGetValue(response.CorrelationId, out request)) {
                    return;
                }
                _requests.Remove(response.CorrelationId);                                                        
                taskCompletionSource = (TaskCompletionSource<Object>)request;                                     
            }                                                                                                    
				
			
			taskCompletionSource.SetResult(null);
		}
		
		/// <summary>
		/// Completes a DeselectSectionsFromAnchorPoint task.
		/// </summary>
		private void ICompressedViewService_DeselectSectionsFromAnchorPointResponse_ResponseMessageHandler(ICompressedViewService_DeselectSectionsFromAnchorPointResponse response)
		{
            TaskCompletionSource<Object> taskCompletionSource;                                                   
            lock (_requests) {                                                                                   
                object request;
                if (!_requests.TryGetValue(response.CorrelationId, out request)) {
                    return;
                }
                _requests.Remove(response.CorrelationId);                                                        
                taskCompletionSource = (TaskCompletionSource<Object>)request;                                     
            }                                                                                                    
				
			
			// If an error for the same id arrived first, the entry is already gone and this line
			// is not reached.
			taskCompletionSource.SetResult(null);
		}
		
	}
}
#endregion
