using System;
using JalvoNix.Infrastructure.Common;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
	/// <summary>
	/// Plain data holder with no checks: a null Name or ReferenceGuid travels as set, and the two
	/// Booleans stay false unless set.
	/// </summary>
	public class ISDKImportService_CreateAttributeGroupMessage : Message
	{
		private TableKey tableKey;
		private String name;
		private Boolean isExpanded;
		private Boolean hidePermanently;
		/// <summary>
		/// AttributeKey is a value type, so Parent needs the nullable form to say "no parent".
		/// </summary>
		private AttributeKey? parent;
		private String referenceGuid;

		/// <summary>
		/// Gets or sets the TableKey
		/// </summary>
		public TableKey TableKey
		{
			get { return tableKey; }
			set { tableKey = value; }
		}
		
		/// <summary>
		/// Gets or sets the Name
		/// </summary>
		public String Name
		{
			get { return name; }
			set { name = value; }
		}
		
		/// <summary>
		/// Gets or sets the IsExpanded
		/// </summary>
		public Boolean IsExpanded
		{
			get { return isExpanded; }
			set { isExpanded = value; }
		}
		
		/// <summary>
		/// Gets or sets the HidePermanently
		/// </summary>
		public Boolean HidePermanently
		{
			get { return hidePermanently; }
			set { hidePermanently = value; }
		}
		
		/// <summary>
		/// Gets or sets the Parent
		/// </summary>
		public AttributeKey? Parent
		{
			get { return parent; }
			set { parent = value; }
		}
		
		/// <summary>
		/// Gets or sets the ReferenceGuid
		/// </summary>
		public String ReferenceGuid
		{
			get { return referenceGuid; }
			set { referenceGuid = value; }
		}
		
		/// <summary>
		/// Object to string method.
		/// </summary>
		/// <returns>The string representation of the current object.</returns>
		public override string ToString()
		{
			// The prefix is a literal that must follow renames by hand; a null Parent prints as
			// empty text.
			return "ISDKImportService_CreateAttributeGroupMessage { TableKey = " + TableKey + ", Name = " + Name + ", IsExpanded = " + IsExpanded + ", HidePermanently = " + HidePermanently + ", Parent = " + Parent + ", ReferenceGuid = " + ReferenceGuid + " }";
		}
	}
}
