namespace JalvoNix.Infrastructure.MessageBus.Messages
{
	public partial class ITableSortService_RequestSortInfosMessage
		: Message
	{
		public JalvoNix.Infrastructure.Common.InfoscapeKey InfoscapeKey
		{
			get;
			set;
		}

		public override string ToString()
		{
			return "ITableSortService_RequestSortInfosMessage { " + "InfoscapeKey = " + this.InfoscapeKey + " }";
		}
	}
}
