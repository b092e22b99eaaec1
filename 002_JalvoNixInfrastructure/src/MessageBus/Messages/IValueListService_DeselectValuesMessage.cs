namespace JalvoNix.Infrastructure.MessageBus.Messages
{
	using JalvoNix.Infrastructure.Common;
	
	
	/// <summary>
	/// The value lists of attributes contains the registered values. This
	/// represents the base of the
	/// restriction. This interface contains all logic that is required to
	/// navigate through these values.
	/// </summary>
	public class IValueListService_DeselectValuesMessage : global::JalvoNix.Infrastructure.MessageBus.Messages.Message
	{
		
		/// <summary>
		/// The key, both indices and the text form are kept as given. Nothing here checks the
		/// range, orders the two bounds or checks for null.
		/// </summary>
		private global::JalvoNix.Infrastructure.Common.ValueListKey valueListKey;
		
		private int fromDistinctValue;
		
		private int toDistinctValueIndex;
		
		/// <summary>
		/// gets or sets the ValueListKey
		/// </summary>
		public global::JalvoNix.Infrastructure.Common.ValueListKey ValueListKey
		{
			get
			{
				return this.valueListKey;
			}
			set
			{
				this.valueListKey = value;
			}
		}
		
		/// <summary>
		/// gets or sets the FromDistinctValue
		/// </summary>
		public int FromDistinctValue
		{
			get
			{
				return this.fromDistinctValue;
			}
			set
			{
				this.fromDistinctValue = value;
			}
		}
		
		/// <summary>
		/// gets or sets the ToDistinctValueIndex
		/// </summary>
		public int ToDistinctValueIndex
		{
			get
			{
				return this.toDistinctValueIndex;
			}
			set
			{
				this.toDistinctValueIndex = value;
			}
		}
		
		/// <summary>
		/// returns a text representation of the message
		/// </summary>
		public override string ToString()
		{
			// Each value is joined by string concatenation, so a null key shows as an empty span.
			// A change to the key's own ToString changes this log line.
			return "IValueListService_DeselectValuesMessage { ValueListKey = " + ValueListKey + ", FromDistinctValue = " + FromDistinctValue + ", ToDistinctValueIndex = " + ToDistinctValueIndex + " }";
		}
	}
}
