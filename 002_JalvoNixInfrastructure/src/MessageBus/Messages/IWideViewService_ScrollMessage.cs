namespace JalvoNix.Infrastructure.MessageBus.Messages
{
	using JalvoNix.Infrastructure.Common;
	
	
	/// <summary>
	/// Using these properties the widescreen view service is scrolled.
	/// </summary>
	public class IWideViewService_ScrollMessage : global::JalvoNix.Infrastructure.MessageBus.Messages.Message
	{
		
		/// <summary>
		/// The scroll applies to the infoscape named by this key.
		/// </summary>
		private global::JalvoNix.Infrastructure.Common.InfoscapeKey infoscapeKey;
		
		/// <summary>
		/// The offset is stored as given. Its sign and bounds are neither checked nor clamped here,
		/// and its unit is left to the handler.
		/// </summary>
		private int scrollOffset;
		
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
		/// gets or sets the ScrollOffset
		/// </summary>
		public int ScrollOffset
		{
			get
			{
				return this.scrollOffset;
			}
			set
			{
				this.scrollOffset = value;
			}
		}
		
		/// <summary>
		/// returns a text representation of the message
		/// </summary>
		public override string ToString()
		{
			return "IWideViewService_ScrollMessage { InfoscapeKey = " + InfoscapeKey + ", ScrollOffset = " + ScrollOffset + " }";
		}
	}
}
