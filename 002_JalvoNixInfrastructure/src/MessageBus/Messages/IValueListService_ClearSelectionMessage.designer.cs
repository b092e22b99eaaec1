namespace JalvoNix.Infrastructure.MessageBus.Messages
{
	public partial class IValueListService_ClearSelectionMessage
		: Message
	{
		public JalvoNix.Infrastructure.Common.InfoscapeKey InfoscapeKey
		{
			get;
			set;
		}

		public override string ToString()
		{
			return "IValueListService_ClearSelectionMessage { " + "InfoscapeKey = " + this.InfoscapeKey + " }";
		}
	}
}
