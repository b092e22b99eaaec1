namespace JalvoNix.Infrastructure.MessageBus.Messages
{
	using JalvoNix.Infrastructure.Common;
	
	
	/// <summary>
	/// Represents the operation for the selection of multiple sections at once,
	/// starting since the "anchor point" given as to parameter
	/// toSection (SelectSectionsFromAnchorPoint(InfoscapeKey, AttributeKey, int)).
	/// </summary>
	public class IWideViewService_SelectSectionsFromAnchorPointMessage : global::JalvoNix.Infrastructure.MessageBus.Messages.Message
	{
		
		/// <summary>
		/// Only the end of the range is sent. The anchor point is state held by the receiving
		/// service, not by this message.
		/// </summary>
		private global::JalvoNix.Infrastructure.Common.InfoscapeKey infoscapeKey;
		
		private global::JalvoNix.Infrastructure.Common.AttributeKey attributeKey;
		
		/// <summary>
		/// The range runs from the stored anchor to this index. Which end is lower is not fixed
		/// here. The int defaults to 0.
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
			return "IWideViewService_SelectSectionsFromAnchorPointMessage { InfoscapeKey = " + InfoscapeKey + ", AttributeKey = " + AttributeKey + ", ToSectionIndex = " + ToSectionIndex + " }";
		}
	}
}
