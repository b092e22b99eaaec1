/*
 * Message carrying one TableKey behind a settable property, with a ToString that writes the class
 * name and that key; nothing validates the key.
 */
using JalvoNix.Infrastructure.Common;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
	public class ISchemaService_GetAttributesMessage : Message
    {
        private TableKey tableKey;
        public TableKey TableKey
        {
            get { return tableKey; }
            set { tableKey = value; }
        }

        public override string ToString()
        {
            return "ISchemaService_GetAttributesMessage { TableKey = " + TableKey + " }";
        }
    }
}
