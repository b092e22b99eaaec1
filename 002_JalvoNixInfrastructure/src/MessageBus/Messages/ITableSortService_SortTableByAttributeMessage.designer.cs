namespace JalvoNix.Infrastructure.MessageBus.Messages
{
	public partial class ITableSortService_SortTableByAttributeMessage
		: Message
	{
		public JalvoNix.Infrastructure.Common.InfoscapeKey InfoscapeKey
		{
			get;
			set;
		}
		public JalvoNix.Infrastructure.Common.AttributeKey AttributeKey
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
			return "ITableSortService_SortTableByAttributeMessage { " + "InfoscapeKey = " + this.InfoscapeKey + ", " + "AttributeKey = " + this.AttributeKey + ", " + "SortOrder = " + this.SortOrder + " }";
		}
	}
}
