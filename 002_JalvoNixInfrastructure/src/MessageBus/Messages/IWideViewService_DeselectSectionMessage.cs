namespace JalvoNix.Infrastructure.MessageBus.Messages
{
	using JalvoNix.Infrastructure.Common;
	
	
	/// <summary>
	/// Represents the operation for the deselection of single sections by the
	/// widescreen view service (DeselectSection(InfoscapeKey, AttributeKey, int)).
	/// </summary>
	public class IWideViewService_DeselectSectionMessage : global::JalvoNix.Infrastructure.MessageBus.Messages.Message
	{
		
		/// <summary>
		/// This mirrors the select message field for field, so the two must stay in step when a
		/// field changes.
		/// </summary>
		private global::JalvoNix.Infrastructure.Common.InfoscapeKey infoscapeKey;
		
		private global::JalvoNix.Infrastructure.Common.AttributeKey attributeKey;
		
		/// <summary>
		/// Leaving the index unset sends 0 and deselects the first section. No range check is made
		/// here.
		/// </summary>
		private int sectionIndex;
		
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
		/// gets or sets the AttributeKey
		/// </summary>
		public global::JalvoNix.Infrastructure.Common.AttributeKey AttributeKey
		{
			get
			{
				return this.attributeKey;
			}
			set
			{
				this.attributeKey = value;
			}
		}
		
		/// <summary>
		/// gets or sets the SectionIndex
		/// </summary>
		public int SectionIndex
		{
			get
			{
				return this.sectionIndex;
			}
			set
			{
				this.sectionIndex = value;
			}
		}
		
		/// <summary>
		/// returns a text representation of the message
		/// </summary>
		public override string ToString()
		{
			// The log order of the fields matches the select message, which makes pairs easy to
			// compare.
			return "IWideViewService_DeselectSectionMessage { InfoscapeKey = " + InfoscapeKey + ", AttributeKey = " + AttributeKey + ", SectionIndex = " + SectionIndex + " }";
		}
	}
}
