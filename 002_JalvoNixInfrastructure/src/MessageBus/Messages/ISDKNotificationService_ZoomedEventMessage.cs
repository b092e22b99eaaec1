using System;
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.DataObjects;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
	/// <summary>
	/// Arg1 is the InfoscapeKey and Arg2 the ZoomType; the generic names give no other hint, so
	/// keep that order when filling it.
	/// </summary>
	public class ISDKNotificationService_ZoomedEventMessage : Message
	{
		private InfoscapeKey arg1;
		private ZoomType arg2;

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
		public ZoomType Arg2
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
			return "ISDKNotificationService_ZoomedEventMessage { Arg1 = " + Arg1 + ", Arg2 = " + Arg2 + " }";
		}
	}
}
