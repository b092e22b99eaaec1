using System.Runtime.InteropServices;
using JalvoNix.Infrastructure.Common;

namespace JalvoNix.SDK.Core.Conditions
{
    /// <summary>
    /// Compares the values of one attribute with a value (or, for In, a set of values). The
    /// conversion to the transfer object dispatches on the single type argument T.
    /// </summary>
    /// <typeparam name="T">Type of the value; an array type for In.</typeparam>
    [ComVisible(true)]
    public sealed class BooleanOperationValueConditionNode<T> : ValueConditionNode
    {
        /// <summary>
        /// Initializes a new instance of <see cref="BooleanOperationValueConditionNode{T}"/>.
        /// </summary>
        /// <param name="attributeKey">Key of the attribute whose values are compared.</param>
        /// <param name="value">The value to compare with.</param>
        /// <param name="type">The comparison.</param>
        public BooleanOperationValueConditionNode(AttributeKey attributeKey, T value, BooleanOperationConditionNodeType type)
        {
            AttributeKey = attributeKey;
            Value = value;
            Type = type;
        }

        public AttributeKey AttributeKey { get; private set; }
        public T Value { get; private set; }
        public BooleanOperationConditionNodeType Type { get; private set; }
    }
}
