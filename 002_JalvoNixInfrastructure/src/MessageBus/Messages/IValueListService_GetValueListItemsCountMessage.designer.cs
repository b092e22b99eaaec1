namespace JalvoNix.Infrastructure.MessageBus.Messages
{
	public partial class IValueListService_GetValueListItemsCountMessage
		: Message
	{
		public JalvoNix.Infrastructure.Common.ValueListKey ValueListKey
		{
			get;
			set;
		}

		public override string ToString()
		{
			return "IValueListService_GetValueListItemsCountMessage { " + "ValueListKey = " + this.ValueListKey + " }";
		}
	}
}
