namespace JalvoNix.Infrastructure.MessageBus.Messages
{
	using JalvoNix.Infrastructure.Common;
	
	
	/// <summary>
	/// If the widescreen view service registered a change of the state of
	/// selection for a complete attribute it communicates it to
	/// the caller using this message.
	/// </summary>
	public class IWideViewService_ValueSelectionChangedEventMessage : global::JalvoNix.Infrastructure.MessageBus.Messages.Message
	{
		
		/// <summary>
		/// Arg1 and Arg2 identify the attribute. Arg3 is the new selection flag for the whole
		/// attribute.
		/// </summary>
		private global::JalvoNix.Infrastructure.Common.InfoscapeKey arg1;
		
		private global::JalvoNix.Infrastructure.Common.AttributeKey arg2;
		
		/// <summary>
		/// An unset flag reads as false, which cannot be told apart from a real change to false.
		/// </summary>
		private bool arg3;
		
		/// <summary>
		/// gets or sets the Arg1
		/// </summary>
		public global::JalvoNix.Infrastructure.Common.InfoscapeKey Arg1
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
		public global::JalvoNix.Infrastructure.Common.AttributeKey Arg2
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
		/// gets or sets the Arg3
		/// </summary>
		public bool Arg3
		{
			get
			{
				return this.arg3;
			}
			set
			{
				this.arg3 = value;
			}
		}
		
		/// <summary>
		/// returns a text representation of the message
		/// </summary>
		public override string ToString()
		{
			// The bool prints as "True" or "False". Null keys print as empty text.
			return "IWideViewService_ValueSelectionChangedEventMessage { Arg1 = " + Arg1 + ", Arg2 = " + Arg2 + ", Arg3 = " + Arg3 + " }";
		}
	}
}
