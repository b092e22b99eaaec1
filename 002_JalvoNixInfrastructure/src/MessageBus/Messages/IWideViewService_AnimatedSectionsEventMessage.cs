namespace JalvoNix.Infrastructure.MessageBus.Messages
{
	using JalvoNix.Infrastructure.Common;
	using JalvoNix.Infrastructure.DataObjects;
	using System.Collections.Generic;
	
	
	/// <summary>
	/// In special animation cases a widescreen layer communicates the change
	/// of sections to one of its subordinate layers using this message.
	/// </summary>
	public class IWideViewService_AnimatedSectionsEventMessage : global::JalvoNix.Infrastructure.MessageBus.Messages.Message
	{
		
		/// <summary>
		/// Arg2 holds animated section sets and is kept by reference. Handlers share whatever
		/// sequence the sender passed in, and null is allowed.
		/// </summary>
		private global::JalvoNix.Infrastructure.Common.InfoscapeKey arg1;
		
		private global::System.Collections.Generic.IEnumerable<global::JalvoNix.Infrastructure.DataObjects.AnimatedSectionCollectionDto> arg2;
		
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
		public global::System.Collections.Generic.IEnumerable<global::JalvoNix.Infrastructure.DataObjects.AnimatedSectionCollectionDto> Arg2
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
			// Arg2 prints as a type name, so the animated sections do not appear in logs.
			return "IWideViewService_AnimatedSectionsEventMessage { Arg1 = " + Arg1 + ", Arg2 = " + Arg2 + " }";
		}
	}
}
