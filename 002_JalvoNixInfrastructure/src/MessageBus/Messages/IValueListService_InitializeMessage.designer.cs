namespace JalvoNix.Infrastructure.MessageBus.Messages
{
	public partial class IValueListService_InitializeMessage
		: Message
	{
		public JalvoNix.Infrastructure.Common.ValueListKey ValueListKey
		{
			get;
			set;
		}

		public override string ToString()
		{
			return "IValueListService_InitializeMessage { " + "ValueListKey = " + this.ValueListKey + " }";
		}
	}
}
