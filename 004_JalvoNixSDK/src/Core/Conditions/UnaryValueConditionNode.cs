using System.Runtime.InteropServices;

namespace JalvoNix.SDK.Core.Conditions
{
    /// <summary>
    /// Applies a unary operation (Not) to a value condition node.
    /// </summary>
    [ComVisible(true)]
    public sealed class UnaryValueConditionNode : ValueConditionNode
    {
        /// <summary>
        /// Initializes a new instance of <see cref="UnaryValueConditionNode"/>.
        /// </summary>
        /// <param name="child">The condition node the operation applies to.</param>
        /// <param name="type">The operation.</param>
        public UnaryValueConditionNode(ValueConditionNode child, UnaryConditionNodeType type)
        {
            Child = child;
            Type = type;
        }

        public ValueConditionNode Child { get; private set; }
        public UnaryConditionNodeType Type { get; private set; }
    }
}
