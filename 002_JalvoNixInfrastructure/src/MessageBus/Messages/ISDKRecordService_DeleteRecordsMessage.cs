using System;
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.Expressions;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
	public class ISDKRecordService_DeleteRecordsMessage : Message
	{
		private TableKey tableKey;
		/// <summary>
		/// Stored and printed as given; nothing here checks the condition before the message is
		/// sent.
		/// </summary>
		private ConditionDto condition;

		/// <summary>
		/// Gets or sets the TableKey
		/// </summary>
		public TableKey TableKey
		{
			get { return tableKey; }
			set { tableKey = value; }
		}
		
		/// <summary>
		/// Gets or sets the Condition
		/// </summary>
		public ConditionDto Condition
		{
			get { return condition; }
			set { condition = value; }
		}
		
		/// <summary>
		/// Object to string method.
		/// </summary>
		/// <returns>The string representation of the current object.</returns>
		public override string ToString()
		{
			return "ISDKRecordService_DeleteRecordsMessage { TableKey = " + TableKey + ", Condition = " + Condition + " }";
		}
	}
}
