/*
 * Turns calls on the overview service interface into request messages on a message bus, and turns
 * incoming bus messages back into completed tasks and raised events. Each request method registers
 * a TaskCompletionSource under a fresh Guid in the shared _requests table, then sends the message.
 * The matching response handler, or the shared error handler, finds that entry by the response's
 * CorrelationId, removes it and completes or faults the task. Event messages skip the table and
 * are unpacked straight into the public .NET events. All access to _requests goes through a lock
 * on the dictionary itself.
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
	public class OverviewProxy : IOverviewService
	{
		/// <summary>
		/// Used both to subscribe to incoming messages and to send outgoing requests.
		/// </summary>
		private readonly IMessageBus _messageBus;
		
		
		/// <summary>
		/// Subscribing here, before any method can be called, means a response can never arrive
		/// before its handler is registered.
		/// </summary>
		public OverviewProxy(IMessageBus messageBus)
		{
			_messageBus = messageBus;
			SubscribeToEventMessages();
			SubscribeToResponseMessages();
		}
		
		#region EventMessages
		
		/// <summary>
		/// Hooks one handler per service event; each handler copies the message's fields into the
		/// arguments of the matching public event.
		/// </summary>
		private void SubscribeToEventMessages()
		{
			_messageBus.Subscribe<IOverviewService_MaxSectionCountSetEventMessage>(IOverviewService_MaxSectionCountSetEventMessage_EventMessageHandler);
			_messageBus.Subscribe<IOverviewService_SectionsEventMessage>(IOverviewService_SectionsEventMessage_EventMessageHandler);
			_messageBus.Subscribe<IOverviewService_AnimatedSectionsEventMessage>(IOverviewService_AnimatedSectionsEventMessage_EventMessageHandler);
			_messageBus.Subscribe<IOverviewService_NumericValueFactorsEventMessage>(IOverviewService_NumericValueFactorsEventMessage_EventMessageHandler);
			_messageBus.Subscribe<IOverviewService_SelectionClearedEventMessage>(IOverviewService_SelectionClearedEventMessage_EventMessageHandler);
			_messageBus.Subscribe<IOverviewService_SectionsSelectedEventMessage>(IOverviewService_SectionsSelectedEventMessage_EventMessageHandler);
			_messageBus.Subscribe<IOverviewService_ValueSelectionChangedEventMessage>(IOverviewService_ValueSelectionChangedEventMessage_EventMessageHandler);
		}
		#endregion
		
		#region ResponseMessages
		
		/// <summary>
		/// Hooks one handler per request type plus a shared error handler. Replies are told apart
		/// by message type and then by CorrelationId, so this proxy ignores replies whose id it
		/// never issued.
		/// </summary>
		private void SubscribeToResponseMessages()
		{
			_messageBus.Subscribe<IOverviewService_SetMaxSectionCountResponse>(IOverviewService_SetMaxSectionCountResponse_ResponseMessageHandler);
			_messageBus.Subscribe<IOverviewService_ClearSelectionResponse>(IOverviewService_ClearSelectionResponse_ResponseMessageHandler);
			_messageBus.Subscribe<IOverviewService_SelectSectionResponse>(IOverviewService_SelectSectionResponse_ResponseMessageHandler);
			_messageBus.Subscribe<IOverviewService_SelectSectionsFromAnchorPointResponse>(IOverviewService_SelectSectionsFromAnchorPointResponse_ResponseMessageHandler);
			_messageBus.Subscribe<IOverviewService_DeselectSectionResponse>(IOverviewService_DeselectSectionResponse_ResponseMessageHandler);
			_messageBus.Subscribe<IOverviewService_DeselectSectionsFromAnchorPointResponse>(IOverviewService_DeselectSectionsFromAnchorPointResponse_ResponseMessageHandler);
			// A single error handler serves all six request kinds; it looks only at CorrelationId
			// and faults whichever pending task carries that id.
			_messageBus.Subscribe<ResponseErrorMessage>(ResponseErrorMessageHandler);
		}
		#endregion
		#region ProcedureMethods

		#region Synchronous
		#endregion
		#region Asynchronous
		/// <summary>
		/// Returns a task that finishes when the reply arrives, not when the message is sent. It
		/// stays pending until a response or error message with this MessageId comes back, and it
		/// carries no result value.
		/// </summary>
		public Task SetMaxSectionCount(InfoscapeKey infoscapeKey, int maxSectionCount)
		{
			var tcs = new TaskCompletionSource<object>();
			
			var message = new IOverviewService_SetMaxSectionCountRequest {
				InfoscapeKey = infoscapeKey,
				MaxSectionCount = maxSectionCount
			};
			//-> Request to Response Task work
			message.MessageId = Guid.NewGuid();
		  	// The entry is stored before Send, so a reply that comes back at once still finds its
		  	// task. Dictionary.Add throws on a duplicate key, which a fresh Guid makes very
		  	// unlikely.
		  	lock(_requests)
		  	{
		  		_requests.Add(message.MessageId, tcs);
		  	}
		  	// If Send throws, the entry added above stays in _requests and the returned task is
		  	// never completed.
		  	_messageBus.Send(message);
			
			return tcs.Task;
		}
		/// <summary>
		/// Follows the same register-then-send pattern as SetMaxSectionCount, with only the
		/// infoscape key in the request.
		/// </summary>
		public Task ClearSelection(InfoscapeKey infoscapeKey)
		{
			var tcs = new TaskCompletionSource<object>();
			
			var message = new IOverviewService_ClearSelectionRequest {
				InfoscapeKey = infoscapeKey
			};
			//-> Request to Response Task work
			message.MessageId = Guid.NewGuid();
		  	lock(_requests)
		  	{
		  		_requests.Add(message.MessageId, tcs);
		  	}
		  	_messageBus.Send(message);
			
			return tcs.Task;
		}
		/// <summary>
		/// Same register-then-send pattern. The section is picked by attribute key and index, and
		/// the index goes through unchecked.
		/// </summary>
		public Task SelectSection(InfoscapeKey infoscapeKey, AttributeKey attributeKey, int sectionIndex)
		{
			var tcs = new TaskCompletionSource<object>();
			
			var message = new IOverviewService_SelectSectionRequest {
				InfoscapeKey = infoscapeKey,
				AttributeKey = attributeKey,
				SectionIndex = sectionIndex
			};
			//-> Request to Response Task work
			message.MessageId = Guid.NewGuid();
		  	lock(_requests)
		  	{
		  		_requests.Add(message.MessageId, tcs);
		  	}
		  	_messageBus.Send(message);
			
			return tcs.Task;
		}
		/// <summary>
		/// Same register-then-send pattern. Only the end index of the range is sent, so the start
		/// comes from whatever anchor point the service holds.
		/// </summary>
		public Task SelectSectionsFromAnchorPoint(InfoscapeKey infoscapeKey, AttributeKey attributeKey, int toSectionIndex)
		{
			var tcs = new TaskCompletionSource<object>();
			
			var message = new IOverviewService_SelectSectionsFromAnchorPointRequest {
				InfoscapeKey = infoscapeKey,
				AttributeKey = attributeKey,
				ToSectionIndex = toSectionIndex
			};
			//-> Request to Response Task work
			message.MessageId = Guid.NewGuid();
		  	lock(_requests)
		  	{
		  		_requests.Add(message.MessageId, tcs);
		  	}
		  	_messageBus.Send(message);
			
			return tcs.Task;
		}
		/// <summary>
		/// Mirrors SelectSection, with a deselect request.
		/// </summary>
		public Task DeselectSection(InfoscapeKey infoscapeKey, AttributeKey attributeKey, int sectionIndex)
		{
			var tcs = new TaskCompletionSource<object>();
			
			var message = new IOverviewService_DeselectSectionRequest {
				InfoscapeKey = infoscapeKey,
				AttributeKey = attributeKey,
				SectionIndex = sectionIndex
			};
			//-> Request to Response Task work
			message.MessageId = Guid.NewGuid();
		  	lock(_requests)
		  	{
		  		_requests.Add(message.MessageId, tcs);
		  	}
		  	_messageBus.Send(message);
			
			return tcs.Task;
		}
		/// <summary>
		/// Mirrors SelectSectionsFromAnchorPoint, with a deselect request.
		/// </summary>
		public Task DeselectSectionsFromAnchorPoint(InfoscapeKey infoscapeKey, AttributeKey attributeKey, int toSectionIndex)
		{
			var tcs = new TaskCompletionSource<object>();
			
			var message = new IOverviewService_DeselectSectionsFromAnchorPointRequest {
				InfoscapeKey = infoscapeKey,
				AttributeKey = attributeKey,
				ToSectionIndex = toSectionIndex
			};
			//-> Request to Response Task work
			message.MessageId = Guid.NewGuid();
		  	lock(_requests)
		  	{
		  		_requests.Add(message.MessageId, tcs);
		  	}
		  	_messageBus.Send(message);
			
			return tcs.Task;
		}
		#endregion
		#endregion
		
		#region Events
		/// <summary>
		/// Each event starts with an empty lambda, so the handlers can invoke it directly without a
		/// null check, even when no one has subscribed.
		/// </summary>
		public event Action<InfoscapeKey> MaxSectionCountSet = (param0) => {};
		private void IOverviewService_MaxSectionCountSetEventMessage_EventMessageHandler(IOverviewService_MaxSectionCountSetEventMessage eventMessage)
		{
			var arg1 = eventMessage.Obj;
			// Single-argument event messages carry their payload in Obj; multi-argument ones use
			// Arg1, Arg2 and so on, in event parameter order.
			MaxSectionCountSet(arg1);	
		}
		/// <summary>
		/// The collection is passed on as the message holds it, without being copied or checked.
		/// </summary>
		public event Action<InfoscapeKey, IEnumerable<CombinedSectionCollectionDto>> Sections = (param0, param1) => {};
		private void IOverviewService_SectionsEventMessage_EventMessageHandler(IOverviewService_SectionsEventMessage eventMessage)
		{
			var arg1 = eventMessage.Arg1;
			var arg2 = eventMessage.Arg2;
			Sections(arg1, arg2);	
		}
		public event Action<InfoscapeKey, IEnumerable<AnimatedSectionCollectionDto>> AnimatedSections = (param0, param1) => {};
		private void IOverviewService_AnimatedSectionsEventMessage_EventMessageHandler(IOverviewService_AnimatedSectionsEventMessage eventMessage)
		{
			var arg1 = eventMessage.Arg1;
			var arg2 = eventMessage.Arg2;
			AnimatedSections(arg1, arg2);	
		}
		/// <summary>
		/// The four message fields map in order onto the event's infoscape key, attribute key,
		/// value list and flag.
		/// </summary>
		public event Action<InfoscapeKey, AttributeKey, IEnumerable<double>, bool> NumericValueFactors = (param0, param1, param2, param3) => {};
		private void IOverviewService_NumericValueFactorsEventMessage_EventMessageHandler(IOverviewService_NumericValueFactorsEventMessage eventMessage)
		{
			var arg1 = eventMessage.Arg1;
			var arg2 = eventMessage.Arg2;
			var arg3 = eventMessage.Arg3;
			var arg4 = eventMessage.Arg4;
			NumericValueFactors(arg1, arg2, arg3, arg4);	
		}
		public event Action<InfoscapeKey> SelectionCleared = (param0) => {};
		private void IOverviewService_SelectionClearedEventMessage_EventMessageHandler(IOverviewService_SelectionClearedEventMessage eventMessage)
		{
			var arg1 = eventMessage.Obj;
			SelectionCleared(arg1);	
		}
		/// <summary>
		/// Arguments are forwarded in order: infoscape key, attribute key, the selected section
		/// indices and the flag.
		/// </summary>
		public event Action<InfoscapeKey, AttributeKey, IEnumerable<int>, bool> SectionsSelected = (param0, param1, param2, param3) => {};
		private void IOverviewService_SectionsSelectedEventMessage_EventMessageHandler(IOverviewService_SectionsSelectedEventMessage eventMessage)
		{
			var arg1 = eventMessage.Arg1;
			var arg2 = eventMessage.Arg2;
			var arg3 = eventMessage.Arg3;
			var arg4 = eventMessage.Arg4;
			SectionsSelected(arg1, arg2, arg3, arg4);	
		}
		public event Action<InfoscapeKey, AttributeKey, bool> ValueSelectionChanged = (param0, param1, param2) => {};
		private void IOverviewService_ValueSelectionChangedEventMessage_EventMessageHandler(IOverviewService_ValueSelectionChangedEventMessage eventMessage)
		{
			var arg1 = eventMessage.Arg1;
			var arg2 = eventMessage.Arg2;
			var arg3 = eventMessage.Arg3;
			ValueSelectionChanged(arg1, arg2, arg3);	
		}
		#endregion
		
		#region fields and methods for communication
		
		/// <summary>
		/// Maps each outstanding request's MessageId to its TaskCompletionSource. Entries are added
		/// by the request methods and removed by exactly one response or error handler, so each
		/// task is completed at most once.
		/// </summary>
		private Dictionary<Guid, Object> _requests = new Dictionary<Guid, Object>();
		
		/// <summary>
		/// Works through dynamic, so it can fault any stored completion source without casting to
		/// its exact generic type.
		/// </summary>
		private void ResponseErrorMessageHandler(ResponseErrorMessage response)
		{
			dynamic request = null;
			lock(_requests)
			{
				// The key check runs inside the lock, so it filters out answers meant for other
				// proxies; the entry is read and removed in the same step before the task is failed.
				dynamic element;
				if (!_requests.TryGetValue(response.CorrelationId, out element)) return;
				_requests.Remove(response.CorrelationId);
				request = element;
			}
			
			// The error is turned into an JalvoNixServerException so the caller sees the server's
			// failure on the returned task instead of on the bus thread.
			var Exception = new JalvoNixServerException(response.Error);
			// Faulting happens after the lock is released, so any continuation that runs inline on
			// the awaiting caller cannot run while _requests is locked.
			request.SetException(Exception);
		}
		
		#region Response Handler methods
		
		/// <summary>
		/// Every response handler has the same shape: look up and remove under the lock, then
		/// complete outside it. The response carries no data, so the task simply gets a null
		/// result.
		/// </summary>
		private void IOverviewService_SetMaxSectionCountResponse_ResponseMessageHandler(IOverviewService_SetMaxSectionCountResponse response)
		{
			TaskCompletionSource<object> request = null;
			lock(_requests)
			{
				object element;
				// A missing id means the reply belongs to another proxy on the same bus, or the
				// entry was already taken by an error message; either way it is dropped.
				if (!_requests.TryGetValue(response.CorrelationId, out element)) return;
				_requests.Remove(response.CorrelationId);
				request = (TaskCompletionSource<object>)element;
			}
			// SetResult would throw if the task were already completed, but removing the entry
			// under the lock means no other handler can reach it again.
			request.SetResult(null);
		}
		/// <summary>
		/// Same pattern as the SetMaxSectionCount handler: it completes the task returned by
		/// ClearSelection.
		/// </summary>
		private void IOverviewService_ClearSelectionResponse_ResponseMessageHandler(IOverviewService_ClearSelectionResponse response)
		{
			TaskCompletionSource<object> request = null;
			lock(_requests)
			{
				object element;
				if (!_requests.TryGetValue(response.CorrelationId, out element)) return;
				_requests.Remove(response.CorrelationId);
				request = (TaskCompletionSource<object>)element;
			}
			request.SetResult(null);
		}
		/// <summary>
		/// Same pattern: it completes the task returned by SelectSection.
		/// </summary>
		private void IOverviewService_SelectSectionResponse_ResponseMessageHandler(IOverviewService_SelectSectionResponse response)
		{
			TaskCompletionSource<object> request = null;
			lock(_requests)
			{
				object element;
				if (!_requests.TryGetValue(response.CorrelationId, out element)) return;
				_requests.Remove(response.CorrelationId);
				request = (TaskCompletionSource<object>)element;
			}
			request.SetResult(null);
		}
		/// <summary>
		/// Same pattern: it completes the task returned by SelectSectionsFromAnchorPoint.
		/// </summary>
		private void IOverviewService_SelectSectionsFromAnchorPointResponse_ResponseMessageHandler(IOverviewService_SelectSectionsFromAnchorPointResponse response)
		{
			TaskCompletionSource<object> request = null;
			lock(_requests)
			{
				object element;
				if (!_requests.TryGetValue(response.CorrelationId, out element)) return;
				_requests.Remove(response.CorrelationId);
				request = (TaskCompletionSource<object>)element;
			}
			request.SetResult(null);
		}
		/// <summary>
		/// Same pattern: it completes the task returned by DeselectSection.
		/// </summary>
		private void IOverviewService_DeselectSectionResponse_ResponseMessageHandler(IOverviewService_DeselectSectionResponse response)
		{
			TaskCompletionSource<object> request = null;
			lock(_requests)
			{
				object element;
				if (!_requests.TryGetValue(response.CorrelationId, out element)) return;
				_requests.Remove(response.CorrelationId);
				request = (TaskCompletionSource<object>)element;
			}
			request.SetResult(null);
		}
		/// <summary>
		/// Same pattern: it completes the task returned by DeselectSectionsFromAnchorPoint. The
		/// cast succeeds because every request method stores a TaskCompletionSource&lt;object&gt;.
		/// </summary>
		private void IOverviewService_DeselectSectionsFromAnchorPointResponse_ResponseMessageHandler(IOverviewService_DeselectSectionsFromAnchorPointResponse response)
		{
			TaskCompletionSource<object> request = null;
			lock(_requests)
			{
				object element;
				if (!_requests.TryGetValue(response.CorrelationId, out element)) return;
				_requests.Remove(response.CorrelationId);
				request = (TaskCompletionSource<object>)element;
			}
			request.SetResult(null);
		}
		#endregion
		
		#endregion
	}
}
