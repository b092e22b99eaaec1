using System;
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.DataObjects;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
	/// <summary>
	/// Nothing here is validated: null strings or a null Format travel as set, and Hide stays false
	/// unless set.
	/// </summary>
	public class ISDKImportService_CreateLinkedAttributeMessage : Message
	{
		private TableKey tableKey;
		/// <summary>
		/// Source and Parent are nullable AttributeKey values; an absent one prints as empty text
		/// in ToString.
		/// </summary>
		private AttributeKey? source;
		private String name;
		private FormatDto format;
		private Boolean hide;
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
		/// Gets or sets the Source
		/// </summary>
		public AttributeKey? Source
		{
			get { return source; }
			set { source = value; }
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
		/// Gets or sets the Format
		/// </summary>
		public FormatDto Format
		{
			get { return format; }
			set { format = value; }
		}
		
		/// <summary>
		/// Gets or sets the Hide
		/// </summary>
		public Boolean Hide
		{
			get { return hide; }
			set { hide = value; }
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
			// Format is printed through its own ToString, and a null Format prints as nothing. The
			// literal prefix is not tied to the class name.
			return "ISDKImportService_CreateLinkedAttributeMessage { TableKey = " + TableKey + ", Source = " + Source + ", Name = " + Name + ", Format = " + Format + ", Hide = " + Hide + ", Parent = " + Parent + ", ReferenceGuid = " + ReferenceGuid + " }";
		}
	}
}
