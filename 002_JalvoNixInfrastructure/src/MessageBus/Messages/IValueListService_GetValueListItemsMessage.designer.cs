namespace JalvoNix.Infrastructure.MessageBus.Messages
{
	public partial class IValueListService_GetValueListItemsMessage
		: Message
	{
		public JalvoNix.Infrastructure.Common.ValueListKey ValueListKey
		{
			get;
			set;
		}
		public int FirstVisibleItem
		{
			get;
			set;
		}
		public int ItemCount
		{
			get;
			set;
		}

		public override string ToString()
		{
			return "IValueListService_GetValueListItemsMessage { " + "ValueListKey = " + this.ValueListKey + ", " + "FirstVisibleItem = " + this.FirstVisibleItem + ", " + "ItemCount = " + this.ItemCount + " }";
		}
	}
}
