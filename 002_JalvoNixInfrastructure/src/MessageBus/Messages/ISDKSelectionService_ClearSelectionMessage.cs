using System;
using JalvoNix.Infrastructure.Common;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
	/// <summary>
	/// Carries only the InfoscapeKey whose selection is to be cleared; ToString prints it through
	/// InfoscapeKey's own ToString.
	/// </summary>
	public class ISDKSelectionService_ClearSelectionMessage : Message
	{
		private InfoscapeKey infoscapeKey;

		/// <summary>
		/// Gets or sets the InfoscapeKey
		/// </summary>
		public InfoscapeKey InfoscapeKey
		{
			get { return infoscapeKey; }
			set { infoscapeKey = value; }
		}
		
		/// <summary>
		/// Object to string method.
		/// </summary>
		/// <returns>The string representation of the current object.</returns>
		public override string ToString()
		{
			return "ISDKSelectionService_ClearSelectionMessage { InfoscapeKey = " + InfoscapeKey + " }";
		}
	}
}
