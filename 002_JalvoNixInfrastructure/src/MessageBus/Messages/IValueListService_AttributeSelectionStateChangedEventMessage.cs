namespace JalvoNix.Infrastructure.MessageBus.Messages
{
	using JalvoNix.Infrastructure.Common;
	
	
	/// <summary>
	/// Changes in the selection state of an attribute are published using this
	/// message.
	/// </summary>
	public class IValueListService_AttributeSelectionStateChangedEventMessage : global::JalvoNix.Infrastructure.MessageBus.Messages.Message
	{
		
		/// <summary>
		/// Arg1 and Arg2 take their positional names from an event with two arguments. Arg1 is the
		/// attribute and Arg2 its new selection state.
		/// </summary>
		private global::JalvoNix.Infrastructure.Common.AttributeKey arg1;
		
		private global::JalvoNix.Infrastructure.Common.AttributeSelectionState arg2;
		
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
		public global::JalvoNix.Infrastructure.Common.AttributeSelectionState Arg2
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
			// Arg2 prints through its own ToString. If it is an enum, renaming a member changes
			// what appears in the logs.
			return "IValueListService_AttributeSelectionStateChangedEventMessage { Arg1 = " + Arg1 + ", Arg2 = " + Arg2 + " }";
		}
	}
}
