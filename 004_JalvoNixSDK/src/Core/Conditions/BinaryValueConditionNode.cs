using System.Runtime.InteropServices;

namespace JalvoNix.SDK.Core.Conditions
{
    /// <summary>
    /// Combines two value condition nodes with And or Or.
    /// </summary>
    [ComVisible(true)]
    public sealed class BinaryValueConditionNode : ValueConditionNode
    {
        /// <summary>
        /// Initializes a new instance of <see cref="BinaryValueConditionNode"/>.
        /// </summary>
        /// <param name="left">The left condition node.</param>
        /// <param name="right">The right condition node.</param>
        /// <param name="type">How the two nodes are combined.</param>
        public BinaryValueConditionNode(ValueConditionNode left, ValueConditionNode right, BinaryConditionNodeType type)
        {
            Left = left;
            Right = right;
            Type = type;
        }

        public ValueConditionNode Left { get; private set; }
        public ValueConditionNode Right { get; private set; }
        public BinaryConditionNodeType Type { get; private set; }
    }
}
