using System;
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.DataObjects;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
	/// <summary>
	/// Nothing is validated on set; unset Hide stays false and an unset Parent stays null.
	/// </summary>
	public class ISDKImportService_CreateFormulaAttributeMessage : Message
	{
		private TableKey tableKey;
		private String name;
		/// <summary>
		/// Stored by reference; the caller and every receiver share the same FormulaParametersDto
		/// object.
		/// </summary>
		private FormulaParametersDto formulaParametersDto;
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
		/// Gets or sets the Name
		/// </summary>
		public String Name
		{
			get { return name; }
			set { name = value; }
		}
		
		/// <summary>
		/// Gets or sets the FormulaParametersDto
		/// </summary>
		public FormulaParametersDto FormulaParametersDto
		{
			get { return formulaParametersDto; }
			set { formulaParametersDto = value; }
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
			// A null Name, ReferenceGuid or Parent prints as empty text, e.g. "Name = ,
			// FormulaParametersDto = ...". The literal prefix must follow renames by hand.
			return "ISDKImportService_CreateFormulaAttributeMessage { TableKey = " + TableKey + ", Name = " + Name + ", FormulaParametersDto = " + FormulaParametersDto + ", Format = " + Format + ", Hide = " + Hide + ", Parent = " + Parent + ", ReferenceGuid = " + ReferenceGuid + " }";
		}
	}
}
