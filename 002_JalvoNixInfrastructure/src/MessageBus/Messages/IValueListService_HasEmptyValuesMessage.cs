namespace JalvoNix.Infrastructure.MessageBus.Messages
{
	using JalvoNix.Infrastructure.Common;
	
	
	/// <summary>
	/// If a ValueListKey represents XML group, it can borrow empty values that
	/// will be considered in the restriction process to allow finding records
	/// where a certain attribute is empty.
	/// </summary>
	public class IValueListService_HasEmptyValuesMessage : global::JalvoNix.Infrastructure.MessageBus.Messages.Message
	{
		
		/// <summary>
		/// The key is the only payload. No default is assigned, so a message sent without setting
		/// it carries null to every handler.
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
			// String concatenation turns a null key into empty text rather than throwing, so
			// logging an unset message is still possible.
			return "IValueListService_HasEmptyValuesMessage { ValueListKey = " + ValueListKey + " }";
		}
	}
}
