using System;
using System.Collections.Generic;
using JalvoNix.Infrastructure.Common;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
	/// <summary>
	/// Unlike the one- and two-source forms, this takes any number of referenced keys.
	/// </summary>
	public class ISDKImportService_SetDerivedAttributeReferences3Message : Message
	{
		private AttributeKey derivedAttribute;
		/// <summary>
		/// Kept by reference, with no copy; an empty list is accepted, and ToString shows the list
		/// type, not the keys.
		/// </summary>
		private System.Collections.Generic.IList<AttributeKey> referencedAttributeKeys;

		/// <summary>
		/// Gets or sets the DerivedAttribute
		/// </summary>
		public AttributeKey DerivedAttribute
		{
			get { return derivedAttribute; }
			set { derivedAttribute = value; }
		}
		
		/// <summary>
		/// Gets or sets the ReferencedAttributeKeys
		/// </summary>
		public System.Collections.Generic.IList<AttributeKey> ReferencedAttributeKeys
		{
			get { return referencedAttributeKeys; }
			set { referencedAttributeKeys = value; }
		}
		
		/// <summary>
		/// Object to string method.
		/// </summary>
		/// <returns>The string representation of the current object.</returns>
		public override string ToString()
		{
			return "ISDKImportService_SetDerivedAttributeReferences3Message { DerivedAttribute = " + DerivedAttribute + ", ReferencedAttributeKeys = " + ReferencedAttributeKeys + " }";
		}
	}
}
