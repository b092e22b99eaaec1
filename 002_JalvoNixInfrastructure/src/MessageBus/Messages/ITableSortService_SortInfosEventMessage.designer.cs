using System.Collections.Generic;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
	public partial class ITableSortService_SortInfosEventMessage
		: Message
	{
		public JalvoNix.Infrastructure.Common.InfoscapeKey Arg1
		{
			get;
			set;
		}
		public IEnumerable<JalvoNix.Infrastructure.Common.AttributeSortInfo> Arg2
		{
			get;
			set;
		}

		public override string ToString()
		{
			return "ITableSortService_SortInfosEventMessage { " + "Arg1 = " + this.Arg1 + ", " + "Arg2 = " + this.Arg2 + " }";
		}
	}
}
