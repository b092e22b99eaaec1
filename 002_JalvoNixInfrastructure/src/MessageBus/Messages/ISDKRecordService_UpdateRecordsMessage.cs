using System;
using System.Collections.Generic;
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.Expressions;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
	public class ISDKRecordService_UpdateRecordsMessage : Message
	{
		private TableKey tableKey;
		private ConditionDto condition;
		/// <summary>
		/// Assigments, spelled as in AssigmentDto, is kept by reference, not copied, so later edits
		/// reach receivers.
		/// </summary>
		private System.Collections.Generic.IList<AssigmentDto> assigments;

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
		/// Gets or sets the Assigments
		/// </summary>
		public System.Collections.Generic.IList<AssigmentDto> Assigments
		{
			get { return assigments; }
			set { assigments = value; }
		}
		
		/// <summary>
		/// Object to string method.
		/// </summary>
		/// <returns>The string representation of the current object.</returns>
		public override string ToString()
		{
			// Condition and Assigments print through their own ToString; for a List<T> that is the
			// type name, so single assignments do not show.
			return "ISDKRecordService_UpdateRecordsMessage { TableKey = " + TableKey + ", Condition = " + Condition + ", Assigments = " + Assigments + " }";
		}
	}
}
