/*
 * Implements the layout service for the caller's side of a message bus: each call becomes a
 * request message, and the returned task finishes when the matching reply arrives. A call creates
 * a TaskCompletionSource, stamps the request with a fresh Guid MessageId, stores the source in
 * _requests under that id, and then sends the request. The response handlers subscribed in the
 * constructor look up the source by the reply's CorrelationId, remove it, and complete it with the
 * reply's Result, or with null for calls that return a plain Task. An error reply faults the
 * pending task with a JalvoNixServerException instead. The _requests map, locked on itself, is the
 * only state that callers and handlers share.
 */
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.DataObjects;
using JalvoNix.Infrastructure.Exceptions;
using JalvoNix.Infrastructure.MessageBus.Messages;
using JalvoNix.Infrastructure.Services;
using System.Collections.Generic;
using System.Threading.Tasks;
using System;

namespace JalvoNix.Infrastructure.MessageBus.Proxies
{
    public class LayoutProxy : ILayoutService 
    {
        private readonly IMessageBus _messageBus;
        
        /// <summary>
        /// Subscribes to every reply type before the instance is returned, so a handler exists
        /// before any request can be sent.
        /// </summary>
        public LayoutProxy(IMessageBus messageBus)
        {
            _messageBus = messageBus;
            SubscribeToEventMessages();
            SubscribeToResponseMessages();
        }

        private void SubscribeToEventMessages()
        {
        }

		private void SubscribeToResponseMessages()
		{

             // There is one handler per reply type, and each completes only the entry whose id
             // equals the reply's CorrelationId.
             _messageBus.Subscribe<ILayoutService_SetMainWindowLayoutResponse>(ILayoutService_SetMainWindowLayoutResponse_ResponseMessageHandler);

             _messageBus.Subscribe<ILayoutService_GetMainWindowLayoutResponse>(ILayoutService_GetMainWindowLayoutResponse_ResponseMessageHandler);

             _messageBus.Subscribe<ILayoutService_SetWorkspaceLayoutResponse>(ILayoutService_SetWorkspaceLayoutResponse_ResponseMessageHandler);

             _messageBus.Subscribe<ILayoutService_GetWorkspaceLayoutResponse>(ILayoutService_GetWorkspaceLayoutResponse_ResponseMessageHandler);

             _messageBus.Subscribe<ILayoutService_SetInfoscapeLayoutResponse>(ILayoutService_SetInfoscapeLayoutResponse_ResponseMessageHandler);

             _messageBus.Subscribe<ILayoutService_GetInfoscapeLayoutResponse>(ILayoutService_GetInfoscapeLayoutResponse_ResponseMessageHandler);

             _messageBus.Subscribe<ILayoutService_SaveLayoutsResponse>(ILayoutService_SaveLayoutsResponse_ResponseMessageHandler);

             _messageBus.Subscribe<ILayoutService_SetCollapsedGroupsResponse>(ILayoutService_SetCollapsedGroupsResponse_ResponseMessageHandler);

             _messageBus.Subscribe<ILayoutService_LoadCollapsedGroupsResponse>(ILayoutService_LoadCollapsedGroupsResponse_ResponseMessageHandler);

             // A single handler serves error replies for every request kind, because it completes
             // the stored source without needing its result type.
             _messageBus.Subscribe<ResponseErrorMessage>(ResponseErrorMessageHandler);

		}

        /// <summary>
        /// Holds pending requests keyed by MessageId. The values are TaskCompletionSource&lt;T&gt;
        /// with a different T per method, so the value type is dynamic. An entry stays until a
        /// reply with its id arrives, and nothing else in this class removes it. Every access takes
        /// lock(_requests), because Dictionary is not safe for concurrent writes and the lock
        /// serializes callers with handlers.
        /// </summary>
        private Dictionary<Guid, dynamic> _requests = new Dictionary<Guid, dynamic>();

        /// <summary>
        /// Returns the Task of a TaskCompletionSource&lt;dynamic&gt;, which completes with null on
        /// the reply or faults on an error reply. Every public method below repeats the same
        /// request steps.
        /// </summary>
        public Task SetMainWindowLayout(MainWindowLayoutDto mainWindowLayoutDto)
        {
            TaskCompletionSource<dynamic> completionSource = new TaskCompletionSource<dynamic>();

            ILayoutService_SetMainWindowLayoutRequest request = new ILayoutService_SetMainWindowLayoutRequest()
            {
                MainWindowLayoutDto = mainWindowLayoutDto
            };

            // A fresh id per call keeps the key unique, so the Add below does not throw
            // Dictionary's duplicate-key ArgumentException. The reply carries this value back as
            // its CorrelationId.
            request.MessageId = Guid.NewGuid();

            lock (_requests)
            {
                // The entry is registered before Send so that a reply arriving at once, even
                // during Send itself, finds it. If Send ran first, such a reply would be dropped
                // and the task would never complete.
                _requests.Add(request.MessageId, completionSource);
            }

            _messageBus.Send(request);

            // The task is returned without being awaited, and the caller observes completion or
            // the server error through it.
            return completionSource.Task;
        }

        /// <summary>
        /// The source is typed TaskCompletionSource&lt;MainWindowLayoutDto&gt;, which is the type
        /// its reply handler converts the stored entry back to.
        /// </summary>
        public Task<MainWindowLayoutDto> GetMainWindowLayout()
        {
            TaskCompletionSource<MainWindowLayoutDto> completionSource = new TaskCompletionSource<MainWindowLayoutDto>();

            ILayoutService_GetMainWindowLayoutRequest request = new ILayoutService_GetMainWindowLayoutRequest()
            {
            };

            request.MessageId = Guid.NewGuid();

            lock (_requests)
            {
                _requests.Add(request.MessageId, completionSource);
            }

            _messageBus.Send(request);

            return completionSource.Task;
        }

        /// <summary>
        /// Sends the layout string and completes with null, because the reply carries no payload.
        /// </summary>
        public Task SetWorkspaceLayout(String layout)
        {
            TaskCompletionSource<dynamic> completionSource = new TaskCompletionSource<dynamic>();

            ILayoutService_SetWorkspaceLayoutRequest request = new ILayoutService_SetWorkspaceLayoutRequest()
            {
                Layout = layout
            };

            request.MessageId = Guid.NewGuid();

            lock (_requests)
            {
                _requests.Add(request.MessageId, completionSource);
            }

            _messageBus.Send(request);

            return completionSource.Task;
        }

        /// <summary>
        /// Completes with the String found in the reply's Result.
        /// </summary>
        public Task<String> GetWorkspaceLayout()
        {
            TaskCompletionSource<String> completionSource = new TaskCompletionSource<String>();

            ILayoutService_GetWorkspaceLayoutRequest request = new ILayoutService_GetWorkspaceLayoutRequest()
            {
            };

            request.MessageId = Guid.NewGuid();

            lock (_requests)
            {
                _requests.Add(request.MessageId, completionSource);
            }

            _messageBus.Send(request);

            return completionSource.Task;
        }

        /// <summary>
        /// Sends the key and the DTO in one request. The reply has no payload, so the task
        /// completes with null.
        /// </summary>
        public Task SetInfoscapeLayout(InfoscapeKey infoscapeKey, InfoscapeLayoutDto infoscapeLayoutDto)
        {
            TaskCompletionSource<dynamic> completionSource = new TaskCompletionSource<dynamic>();

            ILayoutService_SetInfoscapeLayoutRequest request = new ILayoutService_SetInfoscapeLayoutRequest()
            {
                InfoscapeKey = infoscapeKey,
                InfoscapeLayoutDto = infoscapeLayoutDto
            };

            request.MessageId = Guid.NewGuid();

            lock (_requests)
            {
                _requests.Add(request.MessageId, completionSource);
            }

            _messageBus.Send(request);

            return completionSource.Task;
        }

        /// <summary>
        /// Only the key is sent, and the task's value is the InfoscapeLayoutDto from the reply.
        /// </summary>
        public Task<InfoscapeLayoutDto> GetInfoscapeLayout(InfoscapeKey infoscapeKey)
        {
            TaskCompletionSource<InfoscapeLayoutDto> completionSource = new TaskCompletionSource<InfoscapeLayoutDto>();

            ILayoutService_GetInfoscapeLayoutRequest request = new ILayoutService_GetInfoscapeLayoutRequest()
            {
                InfoscapeKey = infoscapeKey
            };

            request.MessageId = Guid.NewGuid();

            lock (_requests)
            {
                _requests.Add(request.MessageId, completionSource);
            }

            _messageBus.Send(request);

            return completionSource.Task;
        }

        /// <summary>
        /// The request carries nothing but its MessageId.
        /// </summary>
        public Task SaveLayouts()
        {
            TaskCompletionSource<dynamic> completionSource = new TaskCompletionSource<dynamic>();

            ILayoutService_SaveLayoutsRequest request = new ILayoutService_SaveLayoutsRequest()
            {
            };

            request.MessageId = Guid.NewGuid();

            lock (_requests)
            {
                _requests.Add(request.MessageId, completionSource);
            }

            _messageBus.Send(request);

            return completionSource.Task;
        }

        /// <summary>
        /// Sends only the InfoscapeKey, and the returned Task brings no data back to the caller.
        /// </summary>
        public Task SetCollapsedGroups(InfoscapeKey infoscapeKey)
        {
            TaskCompletionSource<dynamic> completionSource = new TaskCompletionSource<dynamic>();

            ILayoutService_SetCollapsedGroupsRequest request = new ILayoutService_SetCollapsedGroupsRequest()
            {
                InfoscapeKey = infoscapeKey
            };

            request.MessageId = Guid.NewGuid();

            lock (_requests)
            {
                _requests.Add(request.MessageId, completionSource);
            }

            _messageBus.Send(request);

            return completionSource.Task;
        }

        /// <summary>
        /// Behaves the same as SetCollapsedGroups except for the request and reply message types.
        /// </summary>
        public Task LoadCollapsedGroups(InfoscapeKey infoscapeKey)
        {
            TaskCompletionSource<dynamic> completionSource = new TaskCompletionSource<dynamic>();

            ILayoutService_LoadCollapsedGroupsRequest request = new ILayoutService_LoadCollapsedGroupsRequest()
            {
                InfoscapeKey = infoscapeKey
            };

            request.MessageId = Guid.NewGuid();

            lock (_requests)
            {
                _requests.Add(request.MessageId, completionSource);
            }

            _messageBus.Send(request);

            return completionSource.Task;
        }

        /// <summary>
        /// Faults whichever request the CorrelationId names, whatever its result type. For example,
        /// GetWorkspaceLayout registers a TaskCompletionSource&lt;String&gt; under id G. An error
        /// reply with CorrelationId G removes that entry and faults the task, and a later
        /// GetWorkspaceLayoutResponse with G finds no entry and returns.
        /// </summary>
        private void ResponseErrorMessageHandler(ResponseErrorMessage response)
        {
            // Declared dynamic so that SetException binds at run time to the stored
            // TaskCompletionSource<T>, whichever T it has.
            dynamic task;
            lock (_requests)
            {
                // Replies whose CorrelationId is not pending are dropped, so error replies for other
                // proxies on the same bus leave this one untouched. The check runs under the lock,
                // together with the read and removal of the entry.
                if (!_requests.TryGetValue(response.CorrelationId, out task))
                    return;
                _requests.Remove(response.CorrelationId);
            }

            // Wraps response.Error so that code awaiting the task receives a
            // JalvoNixServerException.
            JalvoNixServerException exception = new JalvoNixServerException(response.Error);
            // Runs after the lock is released. SetException and SetResult may run the task's
            // continuations synchronously, and running them inside the lock would hold up every
            // other request and reply.
            task.SetException(exception);
        }
        /// <summary>
        /// Lookup and removal share one lock, so each entry is completed at most once, and a second
        /// reply with the same id, whether success or error, is dropped.
        /// </summary>
        private void ILayoutService_SetMainWindowLayoutResponse_ResponseMessageHandler(ILayoutService_SetMainWindowLayoutResponse response)
        {
            TaskCompletionSource<dynamic> task;
            lock (_requests)
            {
                dynamic x;
                if (!_requests.TryGetValue(response.CorrelationId, out x))
                    return;
                _requests.Remove(response.CorrelationId);
                // The dynamic entry is converted to TaskCompletionSource<dynamic> at run time,
                // which is the exact type SetMainWindowLayout stored.
                task = x;
            }

            // Null is the only possible result here, since the caller holds a plain Task and sees
            // only completion.
            task.SetResult(null);
        }
        private void ILayoutService_GetMainWindowLayoutResponse_ResponseMessageHandler(ILayoutService_GetMainWindowLayoutResponse response)
        {
            TaskCompletionSource<MainWindowLayoutDto> task;
            lock (_requests)
            {
                dynamic x;
                if (!_requests.TryGetValue(response.CorrelationId, out x))
                    return;
                _requests.Remove(response.CorrelationId);
                // The conversion happens at run time and relies on GetMainWindowLayout having
                // stored a TaskCompletionSource<MainWindowLayoutDto> under this id.
                task = x;
            }

            // Passes the reply's Result through unchanged as the awaited value.
            task.SetResult(response.Result);
        }
        private void ILayoutService_SetWorkspaceLayoutResponse_ResponseMessageHandler(ILayoutService_SetWorkspaceLayoutResponse response)
        {
            TaskCompletionSource<dynamic> task;
            lock (_requests)
            {
                dynamic x;
                if (!_requests.TryGetValue(response.CorrelationId, out x))
                    return;
                _requests.Remove(response.CorrelationId);
                // SetWorkspaceLayout stored a TaskCompletionSource<dynamic>, which matches the
                // type of this variable.
                task = x;
            }

            task.SetResult(null);
        }
        private void ILayoutService_GetWorkspaceLayoutResponse_ResponseMessageHandler(ILayoutService_GetWorkspaceLayoutResponse response)
        {
            TaskCompletionSource<String> task;
            lock (_requests)
            {
                dynamic x;
                if (!_requests.TryGetValue(response.CorrelationId, out x))
                    return;
                _requests.Remove(response.CorrelationId);
                task = x;
            }

            // The workspace layout string from the reply becomes the caller's result.
            task.SetResult(response.Result);
        }
        private void ILayoutService_SetInfoscapeLayoutResponse_ResponseMessageHandler(ILayoutService_SetInfoscapeLayoutResponse response)
        {
            TaskCompletionSource<dynamic> task;
            lock (_requests)
            {
                dynamic x;
                if (!_requests.TryGetValue(response.CorrelationId, out x))
                    return;
                _requests.Remove(response.CorrelationId);
                // The entry must be the TaskCompletionSource<dynamic> that SetInfoscapeLayout
                // stored.
                task = x;
            }

            task.SetResult(null);
        }
        private void ILayoutService_GetInfoscapeLayoutResponse_ResponseMessageHandler(ILayoutService_GetInfoscapeLayoutResponse response)
        {
            TaskCompletionSource<InfoscapeLayoutDto> task;
            lock (_requests)
            {
                dynamic x;
                if (!_requests.TryGetValue(response.CorrelationId, out x))
                    return;
                _requests.Remove(response.CorrelationId);
                task = x;
            }

            // The reply's InfoscapeLayoutDto completes the task that GetInfoscapeLayout returned.
            task.SetResult(response.Result);
        }
        private void ILayoutService_SaveLayoutsResponse_ResponseMessageHandler(ILayoutService_SaveLayoutsResponse response)
        {
            TaskCompletionSource<dynamic> task;
            lock (_requests)
            {
                dynamic x;
                if (!_requests.TryGetValue(response.CorrelationId, out x))
                    return;
                _requests.Remove(response.CorrelationId);
                task = x;
            }

            // The task completes once the save reply arrives, and the reply's content is not read.
            task.SetResult(null);
        }
        private void ILayoutService_SetCollapsedGroupsResponse_ResponseMessageHandler(ILayoutService_SetCollapsedGroupsResponse response)
        {
            TaskCompletionSource<dynamic> task;
            lock (_requests)
            {
                dynamic x;
                if (!_requests.TryGetValue(response.CorrelationId, out x))
                    return;
                _requests.Remove(response.CorrelationId);
                task = x;
            }

            // Completion tells the caller only that the reply arrived.
            task.SetResult(null);
        }
        private void ILayoutService_LoadCollapsedGroupsResponse_ResponseMessageHandler(ILayoutService_LoadCollapsedGroupsResponse response)
        {
            TaskCompletionSource<dynamic> task;
            lock (_requests)
            {
                dynamic x;
                if (!_requests.TryGetValue(response.CorrelationId, out x))
                    return;
                _requests.Remove(response.CorrelationId);
                task = x;
            }

            // This is the last reply handler, and like the other Task-returning calls it completes
            // with null.
            task.SetResult(null);
        }
    }
}
