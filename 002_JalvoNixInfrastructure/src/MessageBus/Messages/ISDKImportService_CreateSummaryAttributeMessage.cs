using System;
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.DataObjects;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
	/// <summary>
	/// Plain data holder; the only non-key inputs are Parameters, Name, Format, Hide and
	/// ReferenceGuid, none checked here.
	/// </summary>
	public class ISDKImportService_CreateSummaryAttributeMessage : Message
	{
		private TableKey tableKey;
		/// <summary>
		/// Stored by reference, so later changes to the same SummaryParametersDto object show in
		/// this message and in its log line.
		/// </summary>
		private SummaryParametersDto parameters;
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
		/// Gets or sets the Parameters
		/// </summary>
		public SummaryParametersDto Parameters
		{
			get { return parameters; }
			set { parameters = value; }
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
			// Parameters and Format print through their own ToString; null ones leave the text
			// after "=" empty.
			return "ISDKImportService_CreateSummaryAttributeMessage { TableKey = " + TableKey + ", Parameters = " + Parameters + ", Name = " + Name + ", Format = " + Format + ", Hide = " + Hide + ", Parent = " + Parent + ", ReferenceGuid = " + ReferenceGuid + " }";
		}
	}
}
