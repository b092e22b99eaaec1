/*
 * A message that carries four strings: a table name, a description, a table class and a table key
 * GUID. Each sits in a field behind a plain property. No value is required or checked, so each one
 * stays null until it is set.
 */
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.MessageBus;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    public class ISDKService_CreateTableMessage: Message
    {
        string tableName;

        public string TableName
        {
            get { return tableName; }
            set { tableName = value; }
        }

        string description;

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        string tableClass;

        public string TableClass
        {
            get { return tableClass; }
            set { tableClass = value; }
        }

        /// <summary>
        /// The key is kept as a string, not a Guid, so nothing checks its format here and any text
        /// is accepted.
        /// </summary>
        string tableKeyGuid;

        public string TableKeyGuid
        {
            get { return tableKeyGuid; }
            set { tableKeyGuid = value; }
        }

        public override string ToString()
        {
            // In C# concatenation a null string becomes empty text. An unset field therefore
            // prints as nothing after its equals sign, not as the word null.
            return "ISDKService_CreateTableMessage { TableName = " + this.TableName + ", Description = " + this.Description + ", TableClass = " + this.TableClass + ", TableKeyGuid = " + this.TableKeyGuid + " }";
        }
    }
}
