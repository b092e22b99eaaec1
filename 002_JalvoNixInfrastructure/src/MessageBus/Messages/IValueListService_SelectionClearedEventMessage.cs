namespace JalvoNix.Infrastructure.MessageBus.Messages
{
	using JalvoNix.Infrastructure.Common;
	
	
	/// <summary>
	/// When the complete selection is cleared in the value list service an appropriate message is
	/// delivered.
	/// </summary>
	public class IValueListService_SelectionClearedEventMessage : global::JalvoNix.Infrastructure.MessageBus.Messages.Message
	{
		
		/// <summary>
		/// Obj is the infoscape whose value-list selection was cleared. The single argument of the
		/// event keeps the name Obj.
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
			// A null Obj prints as empty text because string concatenation treats null as an empty
			// string.
			return "IValueListService_SelectionClearedEventMessage { Obj = " + Obj + " }";
		}
	}
}
