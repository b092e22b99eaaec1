namespace JalvoNix.Infrastructure.MessageBus.Messages
{
	using JalvoNix.Infrastructure.Common;
	using System.Collections.Generic;
	
	
	/// <summary>
	/// Published when the client has modified the selection of an
	/// infoscape.
	/// </summary>
	public class IWideViewService_SectionsSelectedEventMessage : global::JalvoNix.Infrastructure.MessageBus.Messages.Message
	{
		
		/// <summary>
		/// Arg1 and Arg2 locate the attribute within the infoscape. Arg3 lists the section indices.
		/// </summary>
		private global::JalvoNix.Infrastructure.Common.InfoscapeKey arg1;
		
		private global::JalvoNix.Infrastructure.Common.AttributeKey arg2;
		
		/// <summary>
		/// Arg3 is an IEnumerable&lt;int&gt; stored by reference. It may be lazy, empty or null,
		/// and nothing here removes duplicates.
		/// </summary>
		private global::System.Collections.Generic.IEnumerable<int> arg3;
		
		/// <summary>
		/// Arg4 is a bool that defaults to false. This message does not give its meaning.
		/// </summary>
		private bool arg4;
		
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
		public global::JalvoNix.Infrastructure.Common.AttributeKey Arg2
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
		/// gets or sets the Arg3
		/// </summary>
		public global::System.Collections.Generic.IEnumerable<int> Arg3
		{
			get
			{
				return this.arg3;
			}
			set
			{
				this.arg3 = value;
			}
		}
		
		/// <summary>
		/// gets or sets the Arg4
		/// </summary>
		public bool Arg4
		{
			get
			{
				return this.arg4;
			}
			set
			{
				this.arg4 = value;
			}
		}
		
		/// <summary>
		/// returns a text representation of the message
		/// </summary>
		public override string ToString()
		{
			// Arg3 prints as a type name rather than as a list of indices.
			return "IWideViewService_SectionsSelectedEventMessage { Arg1 = " + Arg1 + ", Arg2 = " + Arg2 + ", Arg3 = " + Arg3 + ", Arg4 = " + Arg4 + " }";
		}
	}
}
