namespace JalvoNix.Infrastructure.MessageBus.Messages
{
	public partial class ITableSortService_TableSortCompletedEventMessage
		: Message
	{
		public JalvoNix.Infrastructure.Common.InfoscapeKey Obj
		{
			get;
			set;
		}

		public override string ToString()
		{
			return "ITableSortService_TableSortCompletedEventMessage { " + "Obj = " + this.Obj + " }";
		}
	}
}
