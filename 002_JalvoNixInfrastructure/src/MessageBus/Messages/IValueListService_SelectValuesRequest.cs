/*
 * Request to select a range of distinct values in one value list. It carries the list key and
 * start and end positions as ints. Its shape matches the deselect request, though the start
 * property is named FromDistinctValueIndex here. Nothing here validates the range.
 */
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.MessageBus.Messages;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    public class IValueListService_SelectValuesRequest : Request
    {
        private ValueListKey @valueListKey;
        private int @fromDistinctValueIndex;
        /// <summary>
        /// Stored as set; whether the end position is inclusive is decided by the receiver, not
        /// here.
        /// </summary>
        private int @toDistinctValueIndex;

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

        public int FromDistinctValueIndex
        {
            get
            {
                return this.@fromDistinctValueIndex;
            }

            set
            {
                this.@fromDistinctValueIndex = value;
            }
        }

        public int ToDistinctValueIndex
        {
            get
            {
                return this.@toDistinctValueIndex;
            }

            set
            {
                this.@toDistinctValueIndex = value;
            }
        }

        /// <summary>
        /// Produces e.g. "FromDistinctValueIndex = 2,ToDistinctValueIndex = 7}" after the key.
        /// </summary>
        public override string ToString()
        {
            return "IValueListService_SelectValuesRequest { ValueListKey = " + this.@valueListKey + ",FromDistinctValueIndex = " + this.@fromDistinctValueIndex + ",ToDistinctValueIndex = " + this.@toDistinctValueIndex + "}";
        }
    }
}
