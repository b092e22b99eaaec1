using System;
using JalvoNix.Infrastructure.Common;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
	/// <summary>
	/// Carries one key only; it is a value type, so leaving it unset sends default(AttributeKey)
	/// instead of failing.
	/// </summary>
	public class ISDKImportService_SetFormulaAlwaysToComputeMessage : Message
	{
		private AttributeKey derivedAttribute;

		/// <summary>
		/// Gets or sets the DerivedAttribute
		/// </summary>
		public AttributeKey DerivedAttribute
		{
			get { return derivedAttribute; }
			set { derivedAttribute = value; }
		}
		
		/// <summary>
		/// Object to string method.
		/// </summary>
		/// <returns>The string representation of the current object.</returns>
		public override string ToString()
		{
			return "ISDKImportService_SetFormulaAlwaysToComputeMessage { DerivedAttribute = " + DerivedAttribute + " }";
		}
	}
}
