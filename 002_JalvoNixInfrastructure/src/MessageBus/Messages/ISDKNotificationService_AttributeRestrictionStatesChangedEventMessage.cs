using System;
using System.Collections.Generic;
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.DataObjects;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
	public class ISDKNotificationService_AttributeRestrictionStatesChangedEventMessage : Message
	{
		private InfoscapeKey arg1;
		/// <summary>
		/// Kept by reference, not copied, so entries added or removed after sending are seen by
		/// receivers.
		/// </summary>
		private System.Collections.Generic.IList<AttributeRestrictionStateDto> arg2;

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
		public System.Collections.Generic.IList<AttributeRestrictionStateDto> Arg2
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
			// Arg2 prints through the list's ToString, so for a List<T> the log shows the list
			// type, not each AttributeRestrictionStateDto.
			return "ISDKNotificationService_AttributeRestrictionStatesChangedEventMessage { Arg1 = " + Arg1 + ", Arg2 = " + Arg2 + " }";
		}
	}
}
