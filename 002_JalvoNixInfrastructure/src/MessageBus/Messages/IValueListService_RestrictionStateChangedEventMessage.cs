namespace JalvoNix.Infrastructure.MessageBus.Messages
{
	using JalvoNix.Infrastructure.Common;
	
	
	/// <summary>
	/// Changes in the restriction state of an attribute are published using this message.
	/// </summary>
	public class IValueListService_RestrictionStateChangedEventMessage : global::JalvoNix.Infrastructure.MessageBus.Messages.Message
	{
		
		/// <summary>
		/// Arg1 is the attribute and Arg2 the new restriction state it reached. The positional
		/// names mirror the arguments of the event.
		/// </summary>
		private global::JalvoNix.Infrastructure.Common.AttributeKey arg1;
		
		private global::JalvoNix.Infrastructure.Common.AttributeRestrictionState arg2;
		
		/// <summary>
		/// gets or sets the Arg1
		/// </summary>
		public global::JalvoNix.Infrastructure.Common.AttributeKey Arg1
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
		public global::JalvoNix.Infrastructure.Common.AttributeRestrictionState Arg2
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
			// The restriction state prints through its own ToString. A null attribute key prints
			// as empty text.
			return "IValueListService_RestrictionStateChangedEventMessage { Arg1 = " + Arg1 + ", Arg2 = " + Arg2 + " }";
		}
	}
}
