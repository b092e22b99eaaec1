using System;
using System.Collections.Generic;
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.DataObjects;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
	/// <summary>
	/// Groups several attribute keys of one table; LastAttributeLeads and SortedReverse default to
	/// false.
	/// </summary>
	public class ISDKImportService_CreateCoupledGroupMessage : Message
	{
		private TableKey tableKey;
		/// <summary>
		/// The setter keeps the caller's list, not a copy, so later edits to it are visible to
		/// receivers.
		/// </summary>
		private System.Collections.Generic.IList<AttributeKey> coupledAttributes;
		private Boolean lastAttributeLeads;
		private Boolean sortedReverse;

		/// <summary>
		/// Gets or sets the TableKey
		/// </summary>
		public TableKey TableKey
		{
			get { return tableKey; }
			set { tableKey = value; }
		}
		
		/// <summary>
		/// Gets or sets the CoupledAttributes
		/// </summary>
		public System.Collections.Generic.IList<AttributeKey> CoupledAttributes
		{
			get { return coupledAttributes; }
			set { coupledAttributes = value; }
		}
		
		/// <summary>
		/// Gets or sets the LastAttributeLeads
		/// </summary>
		public Boolean LastAttributeLeads
		{
			get { return lastAttributeLeads; }
			set { lastAttributeLeads = value; }
		}
		
		/// <summary>
		/// Gets or sets the SortedReverse
		/// </summary>
		public Boolean SortedReverse
		{
			get { return sortedReverse; }
			set { sortedReverse = value; }
		}
		
		/// <summary>
		/// Object to string method.
		/// </summary>
		/// <returns>The string representation of the current object.</returns>
		public override string ToString()
		{
			// CoupledAttributes prints through the list's own ToString, which for List<T> or
			// arrays is the type name, not the keys.
			return "ISDKImportService_CreateCoupledGroupMessage { TableKey = " + TableKey + ", CoupledAttributes = " + CoupledAttributes + ", LastAttributeLeads = " + LastAttributeLeads + ", SortedReverse = " + SortedReverse + " }";
		}
	}
}
