/*
 * Implements the navigation service on the client side by turning method calls into bus messages
 * and incoming bus event messages into .NET events. NavigateForward and NavigateBack each build a
 * command carrying the key and step, stamp it with a new id and send it without waiting for any
 * reply. The constructor subscribes three handlers, and each one unpacks an event message's fields
 * and raises the matching event. Events are therefore relayed only for messages delivered after
 * this proxy has been constructed.
 */
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.DataObjects;
using JalvoNix.Infrastructure.MessageBus.Messages;
using JalvoNix.Infrastructure.Services;
using System;
using System.Collections.Generic;

namespace JalvoNix.Infrastructure.MessageBus.Proxies
{
    public class NavigationProxy : INavigationService
    {
        private readonly IMessageBus _messageBus;
        private Dictionary<Guid, object> _requests = new Dictionary<Guid, object>();

        public NavigationProxy(
            IMessageBus messageBus)
        {
            _messageBus = messageBus;
            // Subscription happens here so that the handlers are in place as soon as the object
            // exists; nothing is ever unsubscribed.
            SubscribeToEventMessages();
            SubscribeToResponseMessages();
        }

        private void SubscribeToEventMessages()
        {
            _messageBus.Subscribe<INavigationService_ForwardHistoryChangedEventMessage>(INavigationService_ForwardHistoryChangedEventMessage_EventMessageHandler);
            _messageBus.Subscribe<INavigationService_BackwardHistoryChangedEventMessage>(INavigationService_BackwardHistoryChangedEventMessage_EventMessageHandler);
            _messageBus.Subscribe<INavigationService_NavigationCompletedEventMessage>(INavigationService_NavigationCompletedEventMessage_EventMessageHandler);
        }

        private void SubscribeToResponseMessages()
        {
        }


        public void NavigateForward(InfoscapeKey infoscapeKey, int step)
        {
            var message = new INavigationService_NavigateForwardMessage()
            {
                InfoscapeKey = infoscapeKey,
                Step = step,
            };
            // Each call gets a fresh Guid, so every sent command has its own id, though nothing
            // here waits for or matches a reply to it.
            message.MessageId = Guid.NewGuid();

            _messageBus.Send(message);
        }

        public void NavigateBack(InfoscapeKey infoscapeKey, int step)
        {
            var message = new INavigationService_NavigateBackMessage()
            {
                InfoscapeKey = infoscapeKey,
                Step = step,
            };
            message.MessageId = Guid.NewGuid();

            _messageBus.Send(message);
        }


        /// <summary>
        /// The empty delegate default lets the handlers raise the event with no subscribers without
        /// a null check or a NullReferenceException.
        /// </summary>
        public event Action<InfoscapeKey, NavigationHistoryDto> ForwardHistoryChanged = delegate { };

        private void INavigationService_ForwardHistoryChangedEventMessage_EventMessageHandler(INavigationService_ForwardHistoryChangedEventMessage eventMessage)
        {
            InfoscapeKey infoscapeKey = eventMessage.Arg1;
            NavigationHistoryDto arg2 = eventMessage.Arg2;
            ForwardHistoryChanged(infoscapeKey, arg2);
        }

        public event Action<InfoscapeKey, NavigationHistoryDto> BackwardHistoryChanged = delegate { };

        private void INavigationService_BackwardHistoryChangedEventMessage_EventMessageHandler(INavigationService_BackwardHistoryChangedEventMessage eventMessage)
        {
            InfoscapeKey infoscapeKey = eventMessage.Arg1;
            NavigationHistoryDto arg2 = eventMessage.Arg2;
            BackwardHistoryChanged(infoscapeKey, arg2);
        }

        public event Action<InfoscapeKey> NavigationCompleted = delegate { };

        private void INavigationService_NavigationCompletedEventMessage_EventMessageHandler(INavigationService_NavigationCompletedEventMessage eventMessage)
        {
            // The completion message carries only the key, read from its Obj field rather than
            // from numbered Arg fields.
            InfoscapeKey infoscapeKey = eventMessage.Obj;
            NavigationCompleted(infoscapeKey);
        }


    }
}
