namespace JalvoNix.Infrastructure.MessageBus.Messages
{
	using JalvoNix.Infrastructure.Common;
	
	
	/// <summary>
	/// Published when the client has cleared the selection of an infoscape.
	/// </summary>
	public class IWideViewService_SelectionClearedEventMessage : global::JalvoNix.Infrastructure.MessageBus.Messages.Message
	{
		
		/// <summary>
		/// Obj is the infoscape whose selection was cleared. This event matches the clear request
		/// for the wide view.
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
			return "IWideViewService_SelectionClearedEventMessage { Obj = " + Obj + " }";
		}
	}
}
