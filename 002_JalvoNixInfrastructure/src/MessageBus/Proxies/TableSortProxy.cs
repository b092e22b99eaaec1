// File is auto-generated. Any changes will be overwritten.
using JalvoNix.Infrastructure.Services;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using JalvoNix.Infrastructure.Exceptions;
using JalvoNix.Infrastructure.MessageBus.Messages;
using JalvoNix.Infrastructure.MessageBus;
using JalvoNix.Infrastructure.Common;
namespace JalvoNix.Infrastructure.MessageBus.Proxies
{
	/// <summary>
	/// Stands in for ITableSortService: method calls go out as request messages on the bus, replies
	/// are matched back to their tasks by correlation id, and bus event messages are raised again
	/// as local .NET events.
	/// </summary>
	public class TableSortProxy : ITableSortService
	{
		/// <summary>
		/// The same bus instance carries outgoing requests and all incoming event, response and
		/// error messages.
		/// </summary>
		private readonly IMessageBus _messageBus;
		public TableSortProxy(IMessageBus messageBus)
		{
			_messageBus = messageBus;
			// Subscriptions are made in the constructor, before any request can be sent, so no
			// reply to this proxy's own requests can be missed.
			SubscribeToEventMessages();
			SubscribeToResponseMessages();
		}
		#region Event handling
		private void SubscribeToEventMessages()
		{
			_messageBus.Subscribe<ITableSortService_SortInfosEventMessage>(ITableSortService_SortInfosEventMessage_EventMessageHandler);
			_messageBus.Subscribe<ITableSortService_CoupledGroupSortInfosEventMessage>(ITableSortService_CoupledGroupSortInfosEventMessage_EventMessageHandler);
			_messageBus.Subscribe<ITableSortService_TableSortCompletedEventMessage>(ITableSortService_TableSortCompletedEventMessage_EventMessageHandler);
			_messageBus.Subscribe<ITableSortService_CoupledGroupSortCompletedEventMessage>(ITableSortService_CoupledGroupSortCompletedEventMessage_EventMessageHandler);
		}
		/// <summary>
		/// Starting each event with an empty delegate lets the handlers invoke it without a null
		/// check when nobody has subscribed.
		/// </summary>
		public event Action<InfoscapeKey, IEnumerable<AttributeSortInfo>> SortInfos = delegate { };
		private void ITableSortService_SortInfosEventMessage_EventMessageHandler(ITableSortService_SortInfosEventMessage eventMessage)
		{
			var arg1 = eventMessage.Arg1;
			var arg2 = eventMessage.Arg2;
			// The event is raised inside the bus callback, so an exception thrown by a subscriber
			// propagates back into the bus's delivery call.
			this.SortInfos(arg1, arg2);
		}
		public event Action<InfoscapeKey, IEnumerable<AttributeSortInfo>> CoupledGroupSortInfos = delegate { };
		private void ITableSortService_CoupledGroupSortInfosEventMessage_EventMessageHandler(ITableSortService_CoupledGroupSortInfosEventMessage eventMessage)
		{
			var arg1 = eventMessage.Arg1;
			var arg2 = eventMessage.Arg2;
			this.CoupledGroupSortInfos(arg1, arg2);
		}
		public event Action<InfoscapeKey> TableSortCompleted = delegate { };
		private void ITableSortService_TableSortCompletedEventMessage_EventMessageHandler(ITableSortService_TableSortCompletedEventMessage eventMessage)
		{
			var obj = eventMessage.Obj;
			this.TableSortCompleted(obj);
		}
		public event Action<InfoscapeKey> CoupledGroupSortCompleted = delegate { };
		private void ITableSortService_CoupledGroupSortCompletedEventMessage_EventMessageHandler(ITableSortService_CoupledGroupSortCompletedEventMessage eventMessage)
		{
			var obj = eventMessage.Obj;
			this.CoupledGroupSortCompleted(obj);
		}

		#endregion

		#region Method Requests and Responses

		private void SubscribeToResponseMessages()
		{
			_messageBus.Subscribe<ITableSortService_RequestSortInfosResponse>(ITableSortService_RequestSortInfosResponse_ResponseMessageHandler);
			_messageBus.Subscribe<ITableSortService_SortTableByAttributeResponse>(ITableSortService_SortTableByAttributeResponse_ResponseMessageHandler);
			_messageBus.Subscribe<ITableSortService_SortCoupledGroupByAttributeResponse>(ITableSortService_SortCoupledGroupByAttributeResponse_ResponseMessageHandler);
			// One error subscription serves all three request types; which caller it belongs to is
			// decided only by CorrelationId.
			_messageBus.Subscribe<ResponseErrorMessage>(ResponseErrorMessageHandler);
		}

		/// <summary>
		/// Maps each outgoing MessageId to the TaskCompletionSource awaiting its reply; every
		/// access is under a lock on the dictionary itself, and an entry is removed by whichever
		/// handler claims it first.
		/// </summary>
		private Dictionary<Guid, object> _requests = new Dictionary<Guid, object>();

		public Task RequestSortInfos(InfoscapeKey infoscapeKey)
		{
			var tcs = new TaskCompletionSource<object>();
			var request = new ITableSortService_RequestSortInfosRequest
				          		{
				          			InfoscapeKey = infoscapeKey,
				          		};
			request.MessageId = Guid.NewGuid();
			lock (_requests)
			{
				// The entry is registered before Send, so a reply that arrives before Send returns
				// still finds its pending task.
				_requests.Add(request.MessageId, tcs);
			} 
			_messageBus.Send(request);
			// There is no timeout here: the task stays pending until a response or error with this
			// MessageId is handled.
			return tcs.Task;
		}

		public Task SortTableByAttribute(InfoscapeKey infoscapeKey, AttributeKey attributeKey, SortOrder sortOrder)
		{
			var tcs = new TaskCompletionSource<object>();
			var request = new ITableSortService_SortTableByAttributeRequest
				          		{
				          			InfoscapeKey = infoscapeKey,
				          			AttributeKey = attributeKey,
				          			SortOrder = sortOrder,
				          		};
			request.MessageId = Guid.NewGuid();
			lock (_requests)
			{
				_requests.Add(request.MessageId, tcs);
			} 
			_messageBus.Send(request);
			return tcs.Task;
		}

		public Task SortCoupledGroupByAttribute(InfoscapeKey infoscapeKey, AttributeKey attributeKey, SortOrder sortOrder)
		{
			var tcs = new TaskCompletionSource<object>();
			var request = new ITableSortService_SortCoupledGroupByAttributeRequest
				          		{
				          			InfoscapeKey = infoscapeKey,
				          			AttributeKey = attributeKey,
				          			SortOrder = sortOrder,
				          		};
			request.MessageId = Guid.NewGuid();
			lock (_requests)
			{
				_requests.Add(request.MessageId, tcs);
			} 
			_messageBus.Send(request);
			return tcs.Task;
		}
		private void ResponseErrorMessageHandler(ResponseErrorMessage response)
		{
			// Declared dynamic so SetException can be called without casting to a specific
			// TaskCompletionSource type.
			dynamic dynamicTcs;
			lock (_requests)
			{  
				// Replies with an unknown id, such as one already completed or sent for another
				// proxy, are ignored.
				if(!_requests.TryGetValue(response.CorrelationId, out dynamicTcs))
				{
					return;
				}
				// Removing the entry while still holding the lock means only one handler can
				// complete a given task, so a late duplicate reply cannot complete it a second
				// time.
				_requests.Remove(response.CorrelationId);
			}    
			// Called outside the lock, so continuations of the faulted task cannot run while the
			// dictionary is locked.
			dynamicTcs.SetException(new JalvoNix.Infrastructure.Exceptions.JalvoNixServerException(response.Error));
		}	
		private void ITableSortService_RequestSortInfosResponse_ResponseMessageHandler(ITableSortService_RequestSortInfosResponse response)
		{
			TaskCompletionSource<object> tcs;
			lock (_requests)
			{  
				object oTcs;
				if(!_requests.TryGetValue(response.CorrelationId, out oTcs))
				{
					return;
				}
				_requests.Remove(response.CorrelationId);
				tcs = (TaskCompletionSource<object>)oTcs;
			}   		
			// The response's contents are not read; success only completes the task with a null
			// result.
			tcs.SetResult(null);
		}
		private void ITableSortService_SortTableByAttributeResponse_ResponseMessageHandler(ITableSortService_SortTableByAttributeResponse response)
		{
			TaskCompletionSource<object> tcs;
			lock (_requests)
			{  
				object oTcs;
				if(!_requests.TryGetValue(response.CorrelationId, out oTcs))
				{
					return;
				}
				_requests.Remove(response.CorrelationId);
				tcs = (TaskCompletionSource<object>)oTcs;
			}   		
			// Same claim-then-complete pattern as the other handlers: remove under lock, then
			// complete outside it.
			tcs.SetResult(null);
		}
		private void ITableSortService_SortCoupledGroupByAttributeResponse_ResponseMessageHandler(ITableSortService_SortCoupledGroupByAttributeResponse response)
		{
			TaskCompletionSource<object> tcs;
			lock (_requests)
			{  
				object oTcs;
				if(!_requests.TryGetValue(response.CorrelationId, out oTcs))
				{
					return;
				}
				_requests.Remove(response.CorrelationId);
				tcs = (TaskCompletionSource<object>)oTcs;
			}   		
			// Completes the SortCoupledGroupByAttribute task with null once its matching response
			// is claimed.
			tcs.SetResult(null);
		}
		#endregion
	}
}
