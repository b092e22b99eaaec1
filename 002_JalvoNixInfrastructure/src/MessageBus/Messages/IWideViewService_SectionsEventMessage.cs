namespace JalvoNix.Infrastructure.MessageBus.Messages
{
	using JalvoNix.Infrastructure.Common;
	using JalvoNix.Infrastructure.DataObjects;
	using System.Collections.Generic;
	
	
	/// <summary>
	/// When the widescreen service has calculated sections of a range, it
	/// delivers the sections using this message.
	/// </summary>
	public class IWideViewService_SectionsEventMessage : global::JalvoNix.Infrastructure.MessageBus.Messages.Message
	{
		
		/// <summary>
		/// Arg2 holds one SectionCollectionDto for each entry, stored as given. The sequence may be
		/// lazy or null, and enumerating it again may repeat work.
		/// </summary>
		private global::JalvoNix.Infrastructure.Common.InfoscapeKey arg1;
		
		private global::System.Collections.Generic.IEnumerable<global::JalvoNix.Infrastructure.DataObjects.SectionCollectionDto> arg2;
		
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
		public global::System.Collections.Generic.IEnumerable<global::JalvoNix.Infrastructure.DataObjects.SectionCollectionDto> Arg2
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
			// Arg2 prints only the type name of the sequence, not its sections.
			return "IWideViewService_SectionsEventMessage { Arg1 = " + Arg1 + ", Arg2 = " + Arg2 + " }";
		}
	}
}
