namespace JalvoNix.Infrastructure.MessageBus.Messages
{
	using JalvoNix.Infrastructure.Common;
	
	
	/// <summary>
	/// Some ValueListKeys are able to provide distinct values that users can
	/// select like column headers.
	/// </summary>
	public class IValueListService_HasDistinctValuesMessage : global::JalvoNix.Infrastructure.MessageBus.Messages.Message
	{
		
		/// <summary>
		/// The message carries only the key. The answer is not a field here and must come back by
		/// some other route.
		/// </summary>
		private global::JalvoNix.Infrastructure.Common.ValueListKey valueListKey;
		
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
		/// returns a text representation of the message
		/// </summary>
		public override string ToString()
		{
			// A null ValueListKey prints as nothing between "=" and "}", so a blank key in a log
			// means it was never set.
			return "IValueListService_HasDistinctValuesMessage { ValueListKey = " + ValueListKey + " }";
		}
	}
}
