namespace JalvoNix.Infrastructure.MessageBus.Messages
{
	using JalvoNix.Infrastructure.Common;
	
	
	/// <summary>
	/// Represents the operation that marks a section of an attribute as
	/// selected (SelectSection(InfoscapeKey, AttributeKey, int)).
	/// </summary>
	public class IWideViewService_SelectSectionMessage : global::JalvoNix.Infrastructure.MessageBus.Messages.Message
	{
		
		/// <summary>
		/// Together the three fields address one section, the infoscape, then the attribute, then
		/// the index. All of them must be set.
		/// </summary>
		private global::JalvoNix.Infrastructure.Common.InfoscapeKey infoscapeKey;
		
		private global::JalvoNix.Infrastructure.Common.AttributeKey attributeKey;
		
		/// <summary>
		/// The int defaults to 0, so an unset index still selects the first section. No bound is
		/// checked here.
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
			// The fields print in the order in which they address the section.
			return "IWideViewService_SelectSectionMessage { InfoscapeKey = " + InfoscapeKey + ", AttributeKey = " + AttributeKey + ", SectionIndex = " + SectionIndex + " }";
		}
	}
}
