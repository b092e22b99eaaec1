namespace JalvoNix.Infrastructure.MessageBus.Messages
{
	public partial class IValueListService_SortMessage
		: Message
	{
		public JalvoNix.Infrastructure.Common.ValueListKey ValueListKey
		{
			get;
			set;
		}
		public JalvoNix.Infrastructure.Common.ValueListSortMode SortMode
		{
			get;
			set;
		}
		public JalvoNix.Infrastructure.Common.SortOrder SortOrder
		{
			get;
			set;
		}

		public override string ToString()
		{
			return "IValueListService_SortMessage { " + "ValueListKey = " + this.ValueListKey + ", " + "SortMode = " + this.SortMode + ", " + "SortOrder = " + this.SortOrder + " }";
		}
	}
}
