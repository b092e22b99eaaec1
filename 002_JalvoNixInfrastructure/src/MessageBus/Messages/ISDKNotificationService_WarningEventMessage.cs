using System;
using JalvoNix.Infrastructure.Common;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
	/// <summary>
	/// Arg2 holds the warning text as a plain string; null is accepted and makes ToString end in
	/// "Arg2 =  }".
	/// </summary>
	public class ISDKNotificationService_WarningEventMessage : Message
	{
		private InfoscapeKey arg1;
		private String arg2;

		/// <summary>
		/// Gets or sets the Arg1
		/// </summary>
		public InfoscapeKey Arg1
		{
			get { return arg1; }
			set { arg1 = value; }
		}
		
		/// <summary>
		/// Gets or sets the Arg2
		/// </summary>
		public String Arg2
		{
			get { return arg2; }
			set { arg2 = value; }
		}
		
		/// <summary>
		/// Object to string method.
		/// </summary>
		/// <returns>The string representation of the current object.</returns>
		public override string ToString()
		{
			return "ISDKNotificationService_WarningEventMessage { Arg1 = " + Arg1 + ", Arg2 = " + Arg2 + " }";
		}
	}
}
