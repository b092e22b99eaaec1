namespace JalvoNix.Infrastructure.MessageBus.Messages
{
	public partial class ITableInfoService_QualifiedRecordCountChangedEventMessage
		: Message
	{
		public JalvoNix.Infrastructure.Common.InfoscapeKey Arg1
		{
			get;
			set;
		}
		public int Arg2
		{
			get;
			set;
		}

		public override string ToString()
		{
			return "ITableInfoService_QualifiedRecordCountChangedEventMessage { " + "Arg1 = " + this.Arg1 + ", " + "Arg2 = " + this.Arg2 + " }";
		}
	}
}
