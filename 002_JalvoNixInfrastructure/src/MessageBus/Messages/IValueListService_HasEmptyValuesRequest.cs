/*
 * Query request about one value list, identified only by its ValueListKey. The list is checked for
 * empty values, and it has the same shape as the distinct-values query.
 */
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.MessageBus.Messages;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    public class IValueListService_HasEmptyValuesRequest : Request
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
            return "IValueListService_HasEmptyValuesRequest { ValueListKey = " + this.@valueListKey + "}";
        }
    }
}
