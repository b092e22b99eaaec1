namespace JalvoNix.Infrastructure.MessageBus.Messages
{
	using JalvoNix.Infrastructure.Common;
	
	
	/// <summary>
	/// When the status of distinct values is changed this message will be
	/// delivered.
	/// </summary>
	public class IValueListService_HasDistinctValuesChangedEventMessage : global::JalvoNix.Infrastructure.MessageBus.Messages.Message
	{
		
		/// <summary>
		/// Arg2 carries the new value of the flag, so handlers need not ask for the status again.
		/// The bool defaults to false when it is not set.
		/// </summary>
		private global::JalvoNix.Infrastructure.Common.ValueListKey arg1;
		
		private bool arg2;
		
		/// <summary>
		/// gets or sets the Arg1
		/// </summary>
		public global::JalvoNix.Infrastructure.Common.ValueListKey Arg1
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
		public bool Arg2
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
		/// returns a text representation of the message
		/// </summary>
		public override string ToString()
		{
			// The bool prints as "True" or "False", following the .NET Boolean ToString.
			return "IValueListService_HasDistinctValuesChangedEventMessage { Arg1 = " + Arg1 + ", Arg2 = " + Arg2 + " }";
		}
	}
}
