namespace JalvoNix.Infrastructure.MessageBus.Messages
{
	using JalvoNix.Infrastructure.Common;
	using JalvoNix.Infrastructure.DataObjects;
	using System.Collections.Generic;
	
	
	/// <summary>
	/// Requested value list items are delivered using this message.
	/// </summary>
	public class IValueListService_ValueListItemsEventMessage : global::JalvoNix.Infrastructure.MessageBus.Messages.Message
	{
		
		/// <summary>
		/// Arg2 is a lazy IEnumerable and is stored as given. Enumerating it in each handler may
		/// run its source again, and null is allowed.
		/// </summary>
		private global::JalvoNix.Infrastructure.Common.ValueListKey arg1;
		
		private global::System.Collections.Generic.IEnumerable<global::JalvoNix.Infrastructure.DataObjects.ValueListItemDto> arg2;
		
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
		public global::System.Collections.Generic.IEnumerable<global::JalvoNix.Infrastructure.DataObjects.ValueListItemDto> Arg2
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
			// Arg2 prints the type name of the sequence rather than the items, so the log does not
			// show which items were delivered.
			return "IValueListService_ValueListItemsEventMessage { Arg1 = " + Arg1 + ", Arg2 = " + Arg2 + " }";
		}
	}
}
