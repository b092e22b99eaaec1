namespace JalvoNix.Infrastructure.MessageBus.Messages
{
	using JalvoNix.Infrastructure.Common;
	
	
	/// <summary>
	/// Triggered when the shown record count has been changed for an
	/// infoscape.
	/// </summary>
	public class IWideViewService_ShownRecordCountSetEventMessage : global::JalvoNix.Infrastructure.MessageBus.Messages.Message
	{
		
		/// <summary>
		/// Only the infoscape is sent. The new count is not included, so handlers must read it
		/// again themselves.
		/// </summary>
		private global::JalvoNix.Infrastructure.Common.InfoscapeKey obj;
		
		/// <summary>
		/// gets or sets the Obj
		/// </summary>
		public global::JalvoNix.Infrastructure.Common.InfoscapeKey Obj
		{
			get
			{
				return this.obj;
			}
			set
			{
				this.obj = value;
			}
		}
		
		/// <summary>
		/// returns a text representation of the message
		/// </summary>
		public override string ToString()
		{
			// A null Obj prints as empty text.
			return "IWideViewService_ShownRecordCountSetEventMessage { Obj = " + Obj + " }";
		}
	}
}
