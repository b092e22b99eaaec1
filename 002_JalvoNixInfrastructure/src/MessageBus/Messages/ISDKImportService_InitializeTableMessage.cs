using System;
using JalvoNix.Infrastructure.Common;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
	/// <summary>
	/// Only the table key travels with this message; ToString prints it through TableKey's own
	/// ToString.
	/// </summary>
	public class ISDKImportService_InitializeTableMessage : Message
	{
		private TableKey tableKey;

		/// <summary>
		/// Gets or sets the TableKey
		/// </summary>
		public TableKey TableKey
		{
			get { return tableKey; }
			set { tableKey = value; }
		}
		
		/// <summary>
		/// Object to string method.
		/// </summary>
		/// <returns>The string representation of the current object.</returns>
		public override string ToString()
		{
			return "ISDKImportService_InitializeTableMessage { TableKey = " + TableKey + " }";
		}
	}
}
