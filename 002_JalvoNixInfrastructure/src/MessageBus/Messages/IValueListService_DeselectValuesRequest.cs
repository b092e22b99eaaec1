/*
 * Request to deselect a range of distinct values in one value list. The list is named by its key,
 * and the range is given by two int positions. The setters store any int, so a negative or
 * reversed pair such as 5 and 2 reaches the receiver unchanged.
 */
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.MessageBus.Messages;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    public class IValueListService_DeselectValuesRequest : Request
    {
        private ValueListKey @valueListKey;
        private int @fromDistinctValue;
        /// <summary>
        /// This end is named with an Index suffix while the start field is not; both are plain ints
        /// stored the same way.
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

        public int FromDistinctValue
        {
            get
            {
                return this.@fromDistinctValue;
            }

            set
            {
                this.@fromDistinctValue = value;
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

        public override string ToString()
        {
            // Produces e.g. "FromDistinctValue = 0,ToDistinctValueIndex = 3}" after the key, with
            // no spaces after commas.
            return "IValueListService_DeselectValuesRequest { ValueListKey = " + this.@valueListKey + ",FromDistinctValue = " + this.@fromDistinctValue + ",ToDistinctValueIndex = " + this.@toDistinctValueIndex + "}";
        }
    }
}
