using System;
using JalvoNix.Infrastructure.Common;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
	/// <summary>
	/// Pairs a derived attribute key with a source key. Both are value types, so an unset one holds
	/// default(AttributeKey), not null.
	/// </summary>
	public class ISDKImportService_SetDerivedAttributeReferences1Message : Message
	{
		private AttributeKey derivedAttribute;
		private AttributeKey sourceAttribute;

		/// <summary>
		/// Gets or sets the DerivedAttribute
		/// </summary>
		public AttributeKey DerivedAttribute
		{
			get { return derivedAttribute; }
			set { derivedAttribute = value; }
		}
		
		/// <summary>
		/// Gets or sets the SourceAttribute
		/// </summary>
		public AttributeKey SourceAttribute
		{
			get { return sourceAttribute; }
			set { sourceAttribute = value; }
		}
		
		/// <summary>
		/// Object to string method.
		/// </summary>
		/// <returns>The string representation of the current object.</returns>
		public override string ToString()
		{
			return "ISDKImportService_SetDerivedAttributeReferences1Message { DerivedAttribute = " + DerivedAttribute + ", SourceAttribute = " + SourceAttribute + " }";
		}
	}
}
