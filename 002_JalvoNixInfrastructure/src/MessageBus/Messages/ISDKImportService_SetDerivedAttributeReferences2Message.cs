using System;
using JalvoNix.Infrastructure.Common;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
	/// <summary>
	/// Adds PerAttribute to the single-source form. None of the three keys can be null; an unset
	/// one is default(AttributeKey) and still prints.
	/// </summary>
	public class ISDKImportService_SetDerivedAttributeReferences2Message : Message
	{
		private AttributeKey derivedAttribute;
		private AttributeKey sourceAttribute;
		private AttributeKey perAttribute;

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
		/// Gets or sets the PerAttribute
		/// </summary>
		public AttributeKey PerAttribute
		{
			get { return perAttribute; }
			set { perAttribute = value; }
		}
		
		/// <summary>
		/// Object to string method.
		/// </summary>
		/// <returns>The string representation of the current object.</returns>
		public override string ToString()
		{
			return "ISDKImportService_SetDerivedAttributeReferences2Message { DerivedAttribute = " + DerivedAttribute + ", SourceAttribute = " + SourceAttribute + ", PerAttribute = " + PerAttribute + " }";
		}
	}
}
