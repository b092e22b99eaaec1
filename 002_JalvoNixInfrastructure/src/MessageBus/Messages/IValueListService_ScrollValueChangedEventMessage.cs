namespace JalvoNix.Infrastructure.MessageBus.Messages
{
	using JalvoNix.Infrastructure.Common;
	
	
	/// <summary>
	/// Scrolling in the value list of an attribute is published using this
	/// message.
	/// </summary>
	public class IValueListService_ScrollValueChangedEventMessage : global::JalvoNix.Infrastructure.MessageBus.Messages.Message
	{
		
		/// <summary>
		/// Arg1 names the value list. Arg2 is the new scroll value as an int, with no check on its
		/// range here.
		/// </summary>
		private global::JalvoNix.Infrastructure.Common.ValueListKey arg1;
		
		private int arg2;
		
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
		public int Arg2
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
			// Both arguments print in order. A list that was never set shows "Arg1 =" followed by
			// empty text.
			return "IValueListService_ScrollValueChangedEventMessage { Arg1 = " + Arg1 + ", Arg2 = " + Arg2 + " }";
		}
	}
}
