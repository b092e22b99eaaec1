namespace JalvoNix.Infrastructure.MessageBus.Messages
{
	using JalvoNix.Infrastructure.Common;
	
	
	/// <summary>
	/// Gets or sets the shown record count.
	/// </summary>
	public class IWideViewService_SetShownRecordCountMessage : global::JalvoNix.Infrastructure.MessageBus.Messages.Message
	{
		
		/// <summary>
		/// A count is set for each infoscape. Without a key, the handler cannot tell which view is
		/// meant.
		/// </summary>
		private global::JalvoNix.Infrastructure.Common.InfoscapeKey infoscapeKey;
		
		/// <summary>
		/// The int defaults to 0 when it is not set, so a forgotten assignment asks to show no
		/// records. Negative values are not rejected here.
		/// </summary>
		private int shownRecordCount;
		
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
		/// gets or sets the ShownRecordCount
		/// </summary>
		public int ShownRecordCount
		{
			get
			{
				return this.shownRecordCount;
			}
			set
			{
				this.shownRecordCount = value;
			}
		}
		
		/// <summary>
		/// returns a text representation of the message
		/// </summary>
		public override string ToString()
		{
			return "IWideViewService_SetShownRecordCountMessage { InfoscapeKey = " + InfoscapeKey + ", ShownRecordCount = " + ShownRecordCount + " }";
		}
	}
}
