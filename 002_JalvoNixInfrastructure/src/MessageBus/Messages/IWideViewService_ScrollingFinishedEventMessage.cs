namespace JalvoNix.Infrastructure.MessageBus.Messages
{
	using JalvoNix.Infrastructure.Common;
	
	
	/// <summary>
	/// Triggered when scrolling has finished and the suordinate layer has been
	/// updated.
	/// </summary>
	public class IWideViewService_ScrollingFinishedEventMessage : global::JalvoNix.Infrastructure.MessageBus.Messages.Message
	{
		
		/// <summary>
		/// Obj is the infoscape that finished scrolling. The final offset does not travel with this
		/// message.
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
			return "IWideViewService_ScrollingFinishedEventMessage { Obj = " + Obj + " }";
		}
	}
}
