using System;
using JalvoNix.Infrastructure.Common;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
	/// <summary>
	/// Carries only the InfoscapeKey named Obj; what changed in the selection is not part of the
	/// message.
	/// </summary>
	public class ISDKNotificationService_SelectionChangedEventMessage : Message
	{
		private InfoscapeKey obj;

		/// <summary>
		/// Gets or sets the Obj
		/// </summary>
		public InfoscapeKey Obj
		{
			get { return obj; }
			set { obj = value; }
		}
		
		/// <summary>
		/// Object to string method.
		/// </summary>
		/// <returns>The string representation of the current object.</returns>
		public override string ToString()
		{
			return "ISDKNotificationService_SelectionChangedEventMessage { Obj = " + Obj + " }";
		}
	}
}
