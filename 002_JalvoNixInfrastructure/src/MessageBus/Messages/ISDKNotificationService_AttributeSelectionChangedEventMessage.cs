using System;
using System.Collections.Generic;
using JalvoNix.Infrastructure.Common;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
	public class ISDKNotificationService_AttributeSelectionChangedEventMessage : Message
	{
		private InfoscapeKey arg1;
		/// <summary>
		/// Kept as given, not copied; an empty list is accepted, and ToString shows a
		/// List&lt;T&gt;'s type name, not the selected keys.
		/// </summary>
		private System.Collections.Generic.IList<AttributeKey> arg2;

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
		public System.Collections.Generic.IList<AttributeKey> Arg2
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
			return "ISDKNotificationService_AttributeSelectionChangedEventMessage { Arg1 = " + Arg1 + ", Arg2 = " + Arg2 + " }";
		}
	}
}
