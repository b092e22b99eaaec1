namespace JalvoNix.Infrastructure.MessageBus.Messages
{
	using JalvoNix.Infrastructure.Common;
	
	
	/// <summary>
	/// When the total count of items of a value list has changed, the total
	///count is communicated via this message.
	/// </summary>
	public class IValueListService_ValueListItemsCountEventMessage : global::JalvoNix.Infrastructure.MessageBus.Messages.Message
	{
		
		/// <summary>
		/// Arg2 is a long rather than an int, so the count may go beyond the int range. Narrowing
		/// it in a handler can overflow.
		/// </summary>
		private global::JalvoNix.Infrastructure.Common.ValueListKey arg1;
		
		private long arg2;
		
		/// <summary>
		/// gets or sets the Arg1
		/// </summary>
		public global::JalvoNix.Infrastructure.Common.ValueListKey Arg1
		{
			get
			{
				return this.arg1;
			}
			set
			{
				this.arg1 = value;
			}
		}
		
		/// <summary>
		/// gets or sets the Arg2
		/// </summary>
		public long Arg2
		{
			get
			{
				return this.arg2;
			}
			set
			{
				this.arg2 = value;
			}
		}
		
		/// <summary>
		/// returns a text representation of the message
		/// </summary>
		public override string ToString()
		{
			// The long count prints in full. A null Arg1 prints as empty.
			return "IValueListService_ValueListItemsCountEventMessage { Arg1 = " + Arg1 + ", Arg2 = " + Arg2 + " }";
		}
	}
}
