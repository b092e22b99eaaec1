/*
 * Turns notification messages arriving on a message bus into ordinary .NET events of
 * ISDKNotificationService. The constructor registers one private handler per message type on the
 * bus. Each handler reads the payload fields off the message and invokes the matching private
 * delegate, which runs every callback attached through the public event. Each delegate starts as a
 * no-op lambda, so a message that arrives before anyone has attached is simply dropped.
 */
using System;
using System.Collections.Generic;
using JalvoNix.Infrastructure.Services;
using JalvoNix.Infrastructure.MessageBus.Messages;
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.DataObjects;

namespace JalvoNix.Infrastructure.MessageBus.Proxies
{
	///<summary>
	///Implements message bus proxy for <see cref="ISDKNotificationService" />
	///</summary>
	public class SDKNotificationProxy : ISDKNotificationService
	{
		#region Fields

		private readonly IMessageBus _messageBus;
		
		
		#endregion

		#region Constructor

		public SDKNotificationProxy(IMessageBus messageBus)
		{
			// This must be assigned before the subscribe calls below, since they go through this
			// field; reversing the order would throw a NullReferenceException.
			_messageBus = messageBus;
		    // Subscribing here means messages can reach the handlers before any consumer attaches
		    // to the events; the no-op defaults absorb those.
		    SubscribeToEventMessages();
            SubscribeToResponseMessages();
		}

		#endregion

		#region Subscriptions

		///<summary>Subscribes to event messages</summary>
		private void SubscribeToEventMessages()
		{
			// Each message type is paired with exactly one handler, and each handler feeds one of
			// the seven public events below.
			_messageBus.Subscribe<ISDKNotificationService_SelectionChangedEventMessage>(ISDKNotificationService_SelectionChangedEventMessage_EventMessageHandler);
			_messageBus.Subscribe<ISDKNotificationService_ZoomedEventMessage>(ISDKNotificationService_ZoomedEventMessage_EventMessageHandler);
			_messageBus.Subscribe<ISDKNotificationService_ResettedEventMessage>(ISDKNotificationService_ResettedEventMessage_EventMessageHandler);
			_messageBus.Subscribe<ISDKNotificationService_WarningEventMessage>(ISDKNotificationService_WarningEventMessage_EventMessageHandler);
			_messageBus.Subscribe<ISDKNotificationService_ErrorEventMessage>(ISDKNotificationService_ErrorEventMessage_EventMessageHandler);
			_messageBus.Subscribe<ISDKNotificationService_AttributeRestrictionStatesChangedEventMessage>(ISDKNotificationService_AttributeRestrictionStatesChangedEventMessage_EventMessageHandler);
			_messageBus.Subscribe<ISDKNotificationService_AttributeSelectionChangedEventMessage>(ISDKNotificationService_AttributeSelectionChangedEventMessage_EventMessageHandler);
		}

		///<summary>Subscribes to response messages of requests</summary>
		private void SubscribeToResponseMessages()
		{
		}
		#endregion

		#region Events

		/// <summary>
		/// The empty lambda lets the handler invoke the delegate without a null check. The lambda
		/// is private, so no remove can take it out, and the field never becomes null.
		/// </summary>
		private Action<InfoscapeKey> _selectionChanged = param0 => { };
		
		
		/// <summary>
		///<see cref="ISDKNotificationService.SelectionChanged" />
		///</summary>
		
		public event Action<InfoscapeKey> SelectionChanged
		{
			// These custom accessors combine handlers into the private delegate that the message
			// handler invokes directly.
			add { _selectionChanged += value; }
			remove { _selectionChanged -= value; }
		}
		
		private void ISDKNotificationService_SelectionChangedEventMessage_EventMessageHandler(ISDKNotificationService_SelectionChangedEventMessage eventMessage)
		{
			var obj = eventMessage.Obj;
			// This invokes every attached callback in the order it was added. An exception from
			// one callback stops the later ones and propagates back to whoever delivered the
			// message.
			_selectionChanged(obj);
		}
		
		/// <summary>
		/// This uses the same no-op default as above, taking both arguments.
		/// </summary>
		private Action<InfoscapeKey, ZoomType> _zoomed = (param0, param1) => { };
		
		
		/// <summary>
		///<see cref="ISDKNotificationService.Zoomed" />
		///</summary>
		
		public event Action<InfoscapeKey, ZoomType> Zoomed
		{
			add { _zoomed += value; }
			remove { _zoomed -= value; }
		}
		
		private void ISDKNotificationService_ZoomedEventMessage_EventMessageHandler(ISDKNotificationService_ZoomedEventMessage eventMessage)
		{
			// Arg1 and Arg2 are passed positionally as the key and the zoom type, with no checks.
			var arg1 = eventMessage.Arg1;
			var arg2 = eventMessage.Arg2;
			_zoomed(arg1, arg2);
		}
		
		private Action<InfoscapeKey> _resetted = param0 => { };
		
		
		/// <summary>
		///<see cref="ISDKNotificationService.Resetted" />
		///</summary>
		
		public event Action<InfoscapeKey> Resetted
		{
			add { _resetted += value; }
			remove { _resetted -= value; }
		}
		
		private void ISDKNotificationService_ResettedEventMessage_EventMessageHandler(ISDKNotificationService_ResettedEventMessage eventMessage)
		{
			var obj = eventMessage.Obj;
			_resetted(obj);
		}
		
		private Action<InfoscapeKey, string> _warning = (param0, param1) => { };
		
		
		/// <summary>
		///<see cref="ISDKNotificationService.Warning" />
		///</summary>
		
		public event Action<InfoscapeKey, string> Warning
		{
			add { _warning += value; }
			remove { _warning -= value; }
		}
		
		private void ISDKNotificationService_WarningEventMessage_EventMessageHandler(ISDKNotificationService_WarningEventMessage eventMessage)
		{
			var arg1 = eventMessage.Arg1;
			var arg2 = eventMessage.Arg2;
			// Warning and Error share a signature; which event fires depends only on the message
			// type that arrived, not on the payload.
			_warning(arg1, arg2);
		}
		
		private Action<InfoscapeKey, string> _error = (param0, param1) => { };
		
		
		/// <summary>
		///<see cref="ISDKNotificationService.Error" />
		///</summary>
		
		public event Action<InfoscapeKey, string> Error
		{
			add { _error += value; }
			remove { _error -= value; }
		}
		
		private void ISDKNotificationService_ErrorEventMessage_EventMessageHandler(ISDKNotificationService_ErrorEventMessage eventMessage)
		{
			var arg1 = eventMessage.Arg1;
			var arg2 = eventMessage.Arg2;
			_error(arg1, arg2);
		}
		
		private Action<InfoscapeKey, IList<AttributeRestrictionStateDto>> _attributeRestrictionStatesChanged = (param0, param1) => { };
		
		
		/// <summary>
		///<see cref="ISDKNotificationService.AttributeRestrictionStatesChanged" />
		///</summary>
		
		public event Action<InfoscapeKey, IList<AttributeRestrictionStateDto>> AttributeRestrictionStatesChanged
		{
			add { _attributeRestrictionStatesChanged += value; }
			remove { _attributeRestrictionStatesChanged -= value; }
		}
		
		private void ISDKNotificationService_AttributeRestrictionStatesChangedEventMessage_EventMessageHandler(ISDKNotificationService_AttributeRestrictionStatesChangedEventMessage eventMessage)
		{
			var arg1 = eventMessage.Arg1;
			var arg2 = eventMessage.Arg2;
			// The list from the message is handed straight to the subscribers without being
			// copied, so every subscriber sees the same list instance.
			_attributeRestrictionStatesChanged(arg1, arg2);
		}
		
		private Action<InfoscapeKey, IList<AttributeKey>> _attributeSelectionChanged = (param0, param1) => { };
		
		
		/// <summary>
		///<see cref="ISDKNotificationService.AttributeSelectionChanged" />
		///</summary>
		
		public event Action<InfoscapeKey, IList<AttributeKey>> AttributeSelectionChanged
		{
			add { _attributeSelectionChanged += value; }
			remove { _attributeSelectionChanged -= value; }
		}
		
		private void ISDKNotificationService_AttributeSelectionChangedEventMessage_EventMessageHandler(ISDKNotificationService_AttributeSelectionChangedEventMessage eventMessage)
		{
			var arg1 = eventMessage.Arg1;
			var arg2 = eventMessage.Arg2;
			// As with the other handlers, subscriber exceptions are not caught here.
			_attributeSelectionChanged(arg1, arg2);
		}
		#endregion

		#region Requests

		private Dictionary<Guid, Object> _requests = new Dictionary<Guid, object>();
		#endregion
	}
}
