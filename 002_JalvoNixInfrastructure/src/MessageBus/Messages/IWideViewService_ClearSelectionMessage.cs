namespace JalvoNix.Infrastructure.MessageBus.Messages
{
	using JalvoNix.Infrastructure.Common;
	
	
	/// <summary>
	/// Triggers clearing of the complete selection of sections for a given
	/// infoscape.
	/// </summary>
	public class IWideViewService_ClearSelectionMessage : global::JalvoNix.Infrastructure.MessageBus.Messages.Message
	{
		
		/// <summary>
		/// The clear is scoped to this one infoscape. A null key leaves the target undefined for
		/// the handler.
		/// </summary>
		private global::JalvoNix.Infrastructure.Common.InfoscapeKey infoscapeKey;
		
		/// <summary>
		/// gets or sets the InfoscapeKey
		/// </summary>
		public global::JalvoNix.Infrastructure.Common.InfoscapeKey InfoscapeKey
		{
			get
			{
				return this.infoscapeKey;
			}
			set
			{
				this.infoscapeKey = value;
			}
		}
		
		/// <summary>
		/// returns a text representation of the message
		/// </summary>
		public override string ToString()
		{
			// A null key prints as empty text.
			return "IWideViewService_ClearSelectionMessage { InfoscapeKey = " + InfoscapeKey + " }";
		}
	}
}
