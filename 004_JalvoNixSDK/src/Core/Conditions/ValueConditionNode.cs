using System.Runtime.InteropServices;

namespace JalvoNix.SDK.Core.Conditions
{
    /// <summary>
    /// Represents a condition tree node.
    /// </summary>
    [ComVisible(true)]
    public abstract class ValueConditionNode
    {
        #region " Operator Overloads "

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> that represents an And-Condition.
        /// </summary>
        /// <param name="left">The left condition node.</param>
        /// <param name="right">The right condition node.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator &(ValueConditionNode left, ValueConditionNode right)
        {
            // The result is a new node holding references to both operands, and neither operand is
            // changed. Relational operators bind tighter than &, so `a == 1 & b == 2` groups as
            // intended without parentheses. && cannot be used, because no true/false operators are
            // defined.
            return new BinaryValueConditionNode(left, right, BinaryConditionNodeType.And);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> that represents an Or operator.
        /// </summary>
        /// <param name="left">The left condition node.</param>
        /// <param name="right">The right condition node.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator |(ValueConditionNode left, ValueConditionNode right)
        {
            // The precedence note for & applies here too: comparisons bind tighter than |. In C#,
            // & binds tighter than |, so `a | b & c` means `a | (b & c)`.
            return new BinaryValueConditionNode(left, right, BinaryConditionNodeType.Or);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> that represents a Not-Condition.
        /// </summary>
        /// <param name="conditionNode">The condition node.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator !(ValueConditionNode conditionNode)
        {
            // Applying ! twice nests two Not nodes, and nothing here simplifies them.
            return new UnaryValueConditionNode(conditionNode, UnaryConditionNodeType.Not);
        }

        #endregion
    }
}
