using System;
using System.Collections.Generic;
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.DataObjects;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
	public class ISDKRecordService_InsertRecordsMessage : Message
	{
		private TableKey tableKey;
		/// <summary>
		/// An IList rather than the import message's IEnumerable, so it can be counted and indexed;
		/// each String[] stays shared with the caller.
		/// </summary>
		private System.Collections.Generic.IList<String[]> records;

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
		public System.Collections.Generic.IList<String[]> Records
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
			return "ISDKRecordService_InsertRecordsMessage { TableKey = " + TableKey + ", Records = " + Records + " }";
		}
	}
}
