namespace JalvoNix.Infrastructure.MessageBus.Messages
{
	using JalvoNix.Infrastructure.Common;
	
	
	/// <summary>
	/// When the widescreen service has determined the count of values it
	/// provides, it communicates this information using these properties.
	/// </summary>
	public class IWideViewService_ValueCountEventMessage : global::JalvoNix.Infrastructure.MessageBus.Messages.Message
	{
		
		/// <summary>
		/// Arg2 is an int count for the infoscape in Arg1. It is not checked here, and an unset
		/// count reads as 0.
		/// </summary>
		private global::JalvoNix.Infrastructure.Common.InfoscapeKey arg1;
		
		private int arg2;
		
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
			// A null Arg1 prints as empty text.
			return "IWideViewService_ValueCountEventMessage { Arg1 = " + Arg1 + ", Arg2 = " + Arg2 + " }";
		}
	}
}
