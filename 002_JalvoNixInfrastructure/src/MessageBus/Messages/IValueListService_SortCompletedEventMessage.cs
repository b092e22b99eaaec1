namespace JalvoNix.Infrastructure.MessageBus.Messages
{
	using JalvoNix.Infrastructure.Common;
	
	
	/// <summary>
	/// When a user triggers sorting the list of available values of an
	/// attribute the completion of the sort is published using this message.
	/// </summary>
	public class IValueListService_SortCompletedEventMessage : global::JalvoNix.Infrastructure.MessageBus.Messages.Message
	{
		
		/// <summary>
		/// Obj is the value list whose sort has finished. Only the key travels with it, so handlers
		/// must fetch the sorted items themselves.
		/// </summary>
		private global::JalvoNix.Infrastructure.Common.ValueListKey obj;
		
		/// <summary>
		/// gets or sets the Obj
		/// </summary>
		public global::JalvoNix.Infrastructure.Common.ValueListKey Obj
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
			// A null Obj prints as empty text, since concatenation with null gives an empty
			// string.
			return "IValueListService_SortCompletedEventMessage { Obj = " + Obj + " }";
		}
	}
}
