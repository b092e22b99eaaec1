namespace JalvoNix.Infrastructure.MessageBus.Messages
{
	using JalvoNix.Infrastructure.Common;
	
	
	/// <summary>
	/// Represents the operation for the deselection of multiple sections at
	/// once, starting since the "anchor point" given as to parameter
	/// toSection
	/// (DeselectSectionsFromAnchorPoint(InfoscapeKey, AttributeKey, int)).
	/// </summary>
	public class IWideViewService_DeselectSectionsFromAnchorPointMessage : global::JalvoNix.Infrastructure.MessageBus.Messages.Message
	{
		
		/// <summary>
		/// As with the select form, only the end index travels. The anchor comes from the
		/// receiver's state.
		/// </summary>
		private global::JalvoNix.Infrastructure.Common.InfoscapeKey infoscapeKey;
		
		private global::JalvoNix.Infrastructure.Common.AttributeKey attributeKey;
		
		/// <summary>
		/// The deselected range runs from the anchor to this index. The index is not bounded here
		/// and defaults to 0.
		/// </summary>
		private int toSectionIndex;
		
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
		/// gets or sets the ToSectionIndex
		/// </summary>
		public int ToSectionIndex
		{
			get
			{
				return this.toSectionIndex;
			}
			set
			{
				this.toSectionIndex = value;
			}
		}
		
		/// <summary>
		/// returns a text representation of the message
		/// </summary>
		public override string ToString()
		{
			// The anchor is not printed because this message does not carry it.
			return "IWideViewService_DeselectSectionsFromAnchorPointMessage { InfoscapeKey = " + InfoscapeKey + ", AttributeKey = " + AttributeKey + ", ToSectionIndex = " + ToSectionIndex + " }";
		}
	}
}
