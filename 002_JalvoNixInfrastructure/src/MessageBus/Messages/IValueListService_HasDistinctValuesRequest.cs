/*
 * Query request about one value list, identified only by its ValueListKey. The list is checked for
 * distinct values, and ToString prints the key.
 */
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.MessageBus.Messages;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    public class IValueListService_HasDistinctValuesRequest : Request
    {
        private ValueListKey @valueListKey;

        public ValueListKey ValueListKey
        {
            get
            {
                return this.@valueListKey;
            }

            set
            {
                this.@valueListKey = value;
            }
        }

        public override string ToString()
        {
            return "IValueListService_HasDistinctValuesRequest { ValueListKey = " + this.@valueListKey + "}";
        }
    }
}
