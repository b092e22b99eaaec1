namespace JalvoNix.Infrastructure.MessageBus.Messages
{
	public partial class IValueListService_SelectValuesMessage
		: Message
	{
		public JalvoNix.Infrastructure.Common.ValueListKey ValueListKey
		{
			get;
			set;
		}
		public int FromDistinctValueIndex
		{
			get;
			set;
		}
		public int ToDistinctValueIndex
		{
			get;
			set;
		}

		public override string ToString()
		{
			return "IValueListService_SelectValuesMessage { " + "ValueListKey = " + this.ValueListKey + ", " + "FromDistinctValueIndex = " + this.FromDistinctValueIndex + ", " + "ToDistinctValueIndex = " + this.ToDistinctValueIndex + " }";
		}
	}
}
