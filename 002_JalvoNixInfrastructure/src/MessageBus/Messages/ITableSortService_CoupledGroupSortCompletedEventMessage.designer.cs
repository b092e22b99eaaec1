namespace JalvoNix.Infrastructure.MessageBus.Messages
{
	public partial class ITableSortService_CoupledGroupSortCompletedEventMessage
		: Message
	{
		public JalvoNix.Infrastructure.Common.InfoscapeKey Obj
		{
			get;
			set;
		}

		public override string ToString()
		{
			return "ITableSortService_CoupledGroupSortCompletedEventMessage { " + "Obj = " + this.Obj + " }";
		}
	}
}
