/*
 * Turns each search call into a request message on the bus and returns a task that finishes when
 * the matching reply arrives. Search and SearchWithRegEx each store a
 * TaskCompletionSource<SearchResult> in _requests under a fresh MessageId and then send the
 * request. The reply handlers subscribed in the constructor find that entry by CorrelationId,
 * remove it under the lock and complete the task outside it. An error reply with a pending id
 * faults the task instead. All three handlers share _requests, so any reply kind settles whatever
 * request carries its id.
 */
using System;
using System.Collections.Generic;
using JalvoNix.Infrastructure.Services;
using JalvoNix.Infrastructure.MessageBus.Messages;
using System.Threading.Tasks;
using JalvoNix.Infrastructure.Common;
using System.Diagnostics.Contracts;
using JalvoNix.Infrastructure.Exceptions;

namespace JalvoNix.Infrastructure.MessageBus.Proxies
{
    public class SDKSearchProxy : ISDKSearchService
    {
        private readonly IMessageBus _messageBus;
        public SDKSearchProxy(IMessageBus messageBus)
        {
            _messageBus = messageBus;
            // Handlers are registered here, before any request can be sent, so no reply can arrive
            // with nothing listening.
            this.SubscribeToEventMessages();
            this.SubscribeToResponseMessages();
            
        }

        

        #region Handling Requests and Responses using TaskCompletionSource

        /// <summary>
        /// Pending requests keyed by MessageId; both search methods store
        /// TaskCompletionSource&lt;SearchResult&gt; here, typed dynamic so the error handler can
        /// fault it without a cast. An entry lives until a reply or error with its id removes it.
        /// </summary>
        Dictionary<Guid, dynamic> _requests = new Dictionary<Guid, dynamic>();

        void SubscribeToEventMessages()
        {
            //Event messages must be subscribed here
        }

        void SubscribeToResponseMessages()
        {
            _messageBus.Subscribe<ISDKSearchService_SearchResponse>(ISDKSearchService_SearchResponse_ResponseMessageHandler);
            _messageBus.Subscribe<ISDKSearchService_SearchWithRegExResponse>(ISDKSearchService_SearchWithRegExResponse_ResponseMessageHandler);
            _messageBus.Subscribe<ResponseErrorMessage>(ResponseErrorMessageHandler);
        }


        public Task<SearchResult> Search(InfoscapeKey infoscapeKey, string searchText, SearchOptions searchOptions, bool ignoreCase)
        {
            var completionSource = new TaskCompletionSource<SearchResult>();
            var request = new ISDKSearchService_SearchRequest { InfoscapeKey = infoscapeKey, SearchText = searchText, SearchOptions = searchOptions, IgnoreCase = ignoreCase }; 
            request.MessageId = Guid.NewGuid();
            
            // The entry is added before Send so that a reply delivered at once, even on another
            // thread, already finds it; the lock guards the dictionary, which all handlers touch.
            lock(_requests)
                _requests.Add(request.MessageId, completionSource);

            _messageBus.Send(request);

            return completionSource.Task;
        }

        void ISDKSearchService_SearchResponse_ResponseMessageHandler(ISDKSearchService_SearchResponse response)
        {
            dynamic completionSourceDyn;
            lock(_requests)
            {
                // The check runs inside the lock; replies with an unknown or already answered id are
                // ignored.
                if (!_requests.TryGetValue(response.CorrelationId, out completionSourceDyn))
                    return;
                _requests.Remove(response.CorrelationId);

            }

            var completionSource = (TaskCompletionSource<SearchResult>)completionSourceDyn;
            // Completing after leaving the lock keeps any continuation that runs inside SetResult
            // from holding the dictionary lock.
            completionSource.SetResult(response.Result);
        }

        public Task<SearchResult> SearchWithRegEx(InfoscapeKey infoscapeKey, string regex, SearchOptions searchOptions, bool ignoreCase)
        {
            var completionSource = new TaskCompletionSource<SearchResult>();
            var request = new ISDKSearchService_SearchWithRegExRequest { InfoscapeKey = infoscapeKey, Regex = regex, SearchOptions = searchOptions, IgnoreCase = ignoreCase }; 
            request.MessageId = Guid.NewGuid();
            
            lock(_requests)
                _requests.Add(request.MessageId, completionSource);

            // Same order as Search: register, then send, then return the still-pending task.
            _messageBus.Send(request);

            return completionSource.Task;
        }

        void ISDKSearchService_SearchWithRegExResponse_ResponseMessageHandler(ISDKSearchService_SearchWithRegExResponse response)
        {
            dynamic completionSourceDyn;
            lock(_requests)
            {
                if (!_requests.TryGetValue(response.CorrelationId, out completionSourceDyn))
                    return;
                _requests.Remove(response.CorrelationId);

            }

            // This cast succeeds because both search methods store the same
            // TaskCompletionSource<SearchResult> type.
            var completionSource = (TaskCompletionSource<SearchResult>)completionSourceDyn;
            completionSource.SetResult(response.Result);
        }

        /// <summary>
        /// Shared by both searches: an error whose id is pending here faults that task with
        /// JalvoNixServerException; ids pending elsewhere are skipped.
        /// </summary>
        void ResponseErrorMessageHandler(ResponseErrorMessage response)
        {
            dynamic completionSourceDyn;

            lock(_requests)
            {
                if (!_requests.TryGetValue(response.CorrelationId, out completionSourceDyn))
                    return;
                _requests.Remove(response.CorrelationId);
            }

            var error = new JalvoNixServerException(response.Error);
            // Called through dynamic, so it binds at run time to SetException on whatever source
            // type was stored.
            completionSourceDyn.SetException(error);
        }

        #endregion

    }
}
