/*
 * Exposes table-info change notifications from the message bus as .NET events. The constructor
 * subscribes one handler for each of five event message types. Each handler reads the infoscape
 * key from Arg1 and the payload from Arg2, then raises the matching event with both. No request
 * messages are sent, so nothing here waits on replies.
 */
using System;
using System.Collections.Generic;
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.DataObjects;
using JalvoNix.Infrastructure.Exceptions;
using JalvoNix.Infrastructure.MessageBus;
using JalvoNix.Infrastructure.MessageBus.Messages;
using JalvoNix.Infrastructure.Services;

namespace JalvoNix.Infrastructure.MessageBus.Proxies
{
	/// <summary>
	/// Proxy for the service 'TableInfo'
	/// (generated code don't change content!)
	/// </summary>
	public class TableInfoProxy : ITableInfoService
	{
		/// <summary>
		/// The bus is used only to subscribe to event messages; this proxy sends nothing through
		/// it.
		/// </summary>
		private readonly IMessageBus _messageBus;
		private Dictionary<Guid, object> _requests = new Dictionary<Guid, object>();

		/// <summary>
		/// Handlers are in place before the constructor returns. A message is forwarded only to
		/// whoever has attached to the event at that moment; nothing is buffered for later
		/// subscribers.
		/// </summary>
		public TableInfoProxy(IMessageBus messageBus)
		{
			_messageBus = messageBus;
			SubscribeToEventMessages();
			SubscribeToResponseMessages();
		}

		private void SubscribeToEventMessages()
		{
			// Each message type maps to exactly one handler below, so a new event needs both a
			// subscription here and its handler.
			_messageBus.Subscribe<ITableInfoService_SelectionDescriptionChangedEventMessage>(ITableInfoService_SelectionDescriptionChangedEventMessage_EventMessageHandler);
			_messageBus.Subscribe<ITableInfoService_RestrictionDescriptionChangedEventMessage>(ITableInfoService_RestrictionDescriptionChangedEventMessage_EventMessageHandler);
			_messageBus.Subscribe<ITableInfoService_AttributeCountChangedEventMessage>(ITableInfoService_AttributeCountChangedEventMessage_EventMessageHandler);
			_messageBus.Subscribe<ITableInfoService_TotalRecordCountChangedEventMessage>(ITableInfoService_TotalRecordCountChangedEventMessage_EventMessageHandler);
			_messageBus.Subscribe<ITableInfoService_QualifiedRecordCountChangedEventMessage>(ITableInfoService_QualifiedRecordCountChangedEventMessage_EventMessageHandler);
		}

		private void SubscribeToResponseMessages()
		{
		}


		//Event proxy code
		#region Event: SelectionDescriptionChanged

		public event Action<InfoscapeKey, SelectionDescriptionInfo> SelectionDescriptionChanged = delegate {};

		/// <summary>
		/// As in every handler here, Arg1 is the infoscape key and Arg2 the payload, in this case
		/// the new selection description.
		/// </summary>
		private void ITableInfoService_SelectionDescriptionChangedEventMessage_EventMessageHandler(ITableInfoService_SelectionDescriptionChangedEventMessage eventMessage)
		{
			InfoscapeKey infoscapeKey = eventMessage.Arg1;
			SelectionDescriptionInfo selection = eventMessage.Arg2;
			// Each event starts as an empty delegate, so raising it with no subscribers does not
			// throw.
			SelectionDescriptionChanged(infoscapeKey, selection);
		}
		#endregion

		//Event proxy code
		#region Event: RestrictionDescriptionChanged

		public event Action<InfoscapeKey, RestrictionDescriptionInfo> RestrictionDescriptionChanged = delegate {};

		private void ITableInfoService_RestrictionDescriptionChangedEventMessage_EventMessageHandler(ITableInfoService_RestrictionDescriptionChangedEventMessage eventMessage)
		{
			InfoscapeKey infoscapeKey = eventMessage.Arg1;
			RestrictionDescriptionInfo restriction = eventMessage.Arg2;
			// Arg2 carries the new restriction description.
			RestrictionDescriptionChanged(infoscapeKey, restriction);
		}
		#endregion

		//Event proxy code
		#region Event: AttributeCountChanged

		public event Action<InfoscapeKey, int> AttributeCountChanged = delegate {};

		private void ITableInfoService_AttributeCountChangedEventMessage_EventMessageHandler(ITableInfoService_AttributeCountChangedEventMessage eventMessage)
		{
			InfoscapeKey infoscapeKey = eventMessage.Arg1;
			int count = eventMessage.Arg2;
			// The count in Arg2 is passed through unchanged, with no range check.
			AttributeCountChanged(infoscapeKey, count);
		}
		#endregion

		//Event proxy code
		#region Event: TotalRecordCountChanged

		public event Action<InfoscapeKey, int> TotalRecordCountChanged = delegate {};

		private void ITableInfoService_TotalRecordCountChangedEventMessage_EventMessageHandler(ITableInfoService_TotalRecordCountChangedEventMessage eventMessage)
		{
			InfoscapeKey infoscapeKey = eventMessage.Arg1;
			int count = eventMessage.Arg2;
			// Same pattern, for the total record count.
			TotalRecordCountChanged(infoscapeKey, count);
		}
		#endregion

		//Event proxy code
		#region Event: QualifiedRecordCountChanged

		public event Action<InfoscapeKey, int> QualifiedRecordCountChanged = delegate {};

		private void ITableInfoService_QualifiedRecordCountChangedEventMessage_EventMessageHandler(ITableInfoService_QualifiedRecordCountChangedEventMessage eventMessage)
		{
			InfoscapeKey infoscapeKey = eventMessage.Arg1;
			int count = eventMessage.Arg2;
			// Subscribers run on whatever thread the bus uses to call this handler.
			QualifiedRecordCountChanged(infoscapeKey, count);
		}
		#endregion

	}
}
