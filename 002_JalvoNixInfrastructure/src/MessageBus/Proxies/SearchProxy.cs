/*
 * Turns search calls into request messages on the message bus and returns tasks that finish when
 * the matching reply arrives. Each pending call is kept in a shared dictionary under the request's
 * message id. The response and error handlers look it up by the reply's correlation id, remove it
 * and complete its task. A completion event message from the bus is raised again as the
 * SearchCompleted event.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.DataObjects;
using JalvoNix.Infrastructure.Exceptions;
using JalvoNix.Infrastructure.MessageBus;
using JalvoNix.Infrastructure.MessageBus.Messages;
using JalvoNix.Infrastructure.Services;

namespace JalvoNix.Infrastructure.MessageBus.Proxies
{
	/// <summary>
	/// Proxy for the service 'Search'
	/// (generated code don't change content!)
	/// </summary>
	public class SearchProxy : ISearchService
	{
		private readonly IMessageBus _messageBus;
		/// <summary>
		/// Pending calls, mapping each message id to its TaskCompletionSource. Entries are stored
		/// as object so one map can hold a source of any result type. Callers add entries while bus
		/// handlers remove them, so every access is under lock (_requests).
		/// </summary>
		private Dictionary<Guid, object> _requests = new Dictionary<Guid, object>();

		/// <summary>
		/// The handlers are subscribed before any request can be sent through this instance.
		/// </summary>
		public SearchProxy(IMessageBus messageBus)
		{
			_messageBus = messageBus;
			SubscribeToEventMessages();
			SubscribeToResponseMessages();
		}

		private void SubscribeToEventMessages()
		{
			_messageBus.Subscribe<ISearchService_SearchCompletedEventMessage>(ISearchService_SearchCompletedEventMessage_EventMessageHandler);
		}

		private void SubscribeToResponseMessages()
		{
			_messageBus.Subscribe<ISearchService_SearchResponse>(ISearchService_SearchResponse_ResponseMessageHandler);
			_messageBus.Subscribe<ISearchService_SearchWithRegExResponse>(ISearchService_SearchWithRegExResponse_ResponseMessageHandler);
			_messageBus.Subscribe<ResponseErrorMessage>(ResponseErrorMessageHandler);
		}


		//Event proxy code
		#region Event: SearchCompleted

		public event Action<InfoscapeKey> SearchCompleted = delegate {};

		private void ISearchService_SearchCompletedEventMessage_EventMessageHandler(ISearchService_SearchCompletedEventMessage eventMessage)
		{
			InfoscapeKey infoscapeKey = eventMessage.Obj;
			// The event starts as an empty delegate, so raising it with no subscribers does not
			// throw.
			SearchCompleted(infoscapeKey);
		}
		#endregion

		//Method proxy code
		#region Method: Search

		public Task<SearchResult> Search(InfoscapeKey infoscapeKey, string searchText, SearchOptions searchOptions, bool ignoreCase)
		{
			var r = new TaskCompletionSource<SearchResult>();

			var message = new ISearchService_SearchRequest() { InfoscapeKey = infoscapeKey, SearchText = searchText, SearchOptions = searchOptions, IgnoreCase = ignoreCase };
			// A fresh Guid per call keeps Add free of duplicate keys and lets the reply match only
			// this call.
			message.MessageId = Guid.NewGuid();
			
			lock (_requests)
			{
				// The entry is registered before Send, so a reply that arrives at once still finds
				// it.
				_requests.Add(message.MessageId, r);
			}

			_messageBus.Send(message);

			return r.Task;
		}

		#endregion

		//Method proxy code
		#region Method: SearchWithRegEx

		public Task<SearchResult> SearchWithRegEx(InfoscapeKey infoscapeKey, string regex, SearchOptions searchOptions, bool ignoreCase)
		{
			var r = new TaskCompletionSource<SearchResult>();

			var message = new ISearchService_SearchWithRegExRequest() { InfoscapeKey = infoscapeKey, Regex = regex, SearchOptions = searchOptions, IgnoreCase = ignoreCase };
			message.MessageId = Guid.NewGuid();
			
			lock (_requests)
			{
				_requests.Add(message.MessageId, r);
			}

			_messageBus.Send(message);

			return r.Task;
		}

		#endregion

		//Exception proxy code
		private void ResponseErrorMessageHandler(ResponseErrorMessage response)
		{
			// This is dynamic because an entry may belong to any method's source; SetException
			// below binds at run time to its actual TaskCompletionSource type.
			dynamic tcs = null;
			lock (_requests)
			{
				object r;
				// An id with no entry is ignored, such as one whose call was already completed and
				// removed.
				if (!_requests.TryGetValue(response.CorrelationId, out r))
				{
					//Take no action, it probably was handled be some other system.
					return;
				}
				// Removing the entry under the lock lets only one handler take this source, so its
				// task is completed once.
				_requests.Remove(response.CorrelationId);
				tcs = r;
			}

			Exception ex = new JalvoNixServerException(response.Error);
			// The task is completed outside the lock, so continuations that run synchronously here
			// do not hold it.
			tcs.SetException(ex);
		}

		#region Handle Response Message: ISearchService_SearchResponse

		private void ISearchService_SearchResponse_ResponseMessageHandler(ISearchService_SearchResponse response)
		{
			TaskCompletionSource<SearchResult> tcs = null;
			lock (_requests)
			{
				object r;
				if (!_requests.TryGetValue(response.CorrelationId, out r))
				{
					//Take no action, it probably was handled be some other system.
					return;
				}
				_requests.Remove(response.CorrelationId);
				// The cast holds because Search and SearchWithRegEx, the only code that calls Add,
				// both store TaskCompletionSource<SearchResult>.
				tcs = (TaskCompletionSource<SearchResult>)r;
			}
			tcs.SetResult(response.Result);
		}

		#endregion

		#region Handle Response Message: ISearchService_SearchWithRegExResponse

		private void ISearchService_SearchWithRegExResponse_ResponseMessageHandler(ISearchService_SearchWithRegExResponse response)
		{
			TaskCompletionSource<SearchResult> tcs = null;
			lock (_requests)
			{
				object r;
				if (!_requests.TryGetValue(response.CorrelationId, out r))
				{
					//Take no action, it probably was handled be some other system.
					return;
				}
				_requests.Remove(response.CorrelationId);
				tcs = (TaskCompletionSource<SearchResult>)r;
			}
			tcs.SetResult(response.Result);
		}

		#endregion

	}
}
