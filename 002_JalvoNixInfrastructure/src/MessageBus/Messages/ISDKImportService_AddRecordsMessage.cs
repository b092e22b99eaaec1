using System;
using System.Collections.Generic;
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.DataObjects;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
	public class ISDKImportService_AddRecordsMessage : Message
	{
		private TableKey tableKey;
		/// <summary>
		/// May be a lazy sequence: nothing here enumerates it, so a lazy source runs again each
		/// time a receiver iterates it.
		/// </summary>
		private System.Collections.Generic.IEnumerable<String[]> records;

		/// <summary>
		/// Gets or sets the TableKey
		/// </summary>
		public TableKey TableKey
		{
			get { return tableKey; }
			set { tableKey = value; }
		}
		
		/// <summary>
		/// Gets or sets the Records
		/// </summary>
		public System.Collections.Generic.IEnumerable<String[]> Records
		{
			get { return records; }
			set { records = value; }
		}
		
		/// <summary>
		/// Object to string method.
		/// </summary>
		/// <returns>The string representation of the current object.</returns>
		public override string ToString()
		{
			// ToString does not iterate Records; only the sequence object's own text is printed.
			return "ISDKImportService_AddRecordsMessage { TableKey = " + TableKey + ", Records = " + Records + " }";
		}
	}
}
