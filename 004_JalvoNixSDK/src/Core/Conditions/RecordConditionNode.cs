using System.Runtime.InteropServices;
using JalvoNix.Infrastructure.Common;

namespace JalvoNix.SDK.Core.Conditions
{
    /// <summary>
    /// Represents a node of a condition tree that chooses records of a table (to delete or update).
    /// </summary>
    [ComVisible(true)]
    public abstract class RecordConditionNode
    {
    }

    /// <summary>
    /// Combines two record condition nodes with And or Or.
    /// </summary>
    [ComVisible(true)]
    public sealed class BinaryRecordConditionNode : RecordConditionNode
    {
        public BinaryRecordConditionNode(RecordConditionNode left, RecordConditionNode right, BinaryConditionNodeType type)
        {
            Left = left;
            Right = right;
            Type = type;
        }

        public RecordConditionNode Left { get; private set; }
        public RecordConditionNode Right { get; private set; }
        public BinaryConditionNodeType Type { get; private set; }
    }

    /// <summary>
    /// Applies a unary operation (Not) to a record condition node.
    /// </summary>
    [ComVisible(true)]
    public sealed class UnaryRecordConditionNode : RecordConditionNode
    {
        public UnaryRecordConditionNode(RecordConditionNode child, UnaryConditionNodeType type)
        {
            Child = child;
            Type = type;
        }

        public RecordConditionNode Child { get; private set; }
        public UnaryConditionNodeType Type { get; private set; }
    }

    /// <summary>
    /// Chooses the records whose value of one attribute compares with the given value as Type says.
    /// The conversion to the transfer object dispatches on the single type argument T.
    /// </summary>
    /// <typeparam name="T">Type of the value; an array type for In.</typeparam>
    [ComVisible(true)]
    public sealed class BooleanOperationRecordConditionNode<T> : RecordConditionNode
    {
        public BooleanOperationRecordConditionNode(AttributeKey attributeKey, T value, BooleanOperationConditionNodeType type)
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
