using System;
using System.Runtime.InteropServices;
using JalvoNix.Infrastructure.Common;

namespace JalvoNix.SDK.Core.Conditions
{
    /// <summary>
    /// Builds a boolean value condition.
    /// </summary>
    [ComVisible(true)]
    public sealed class BooleanValueConditionBuilder : ValueConditionBuilderBase
    {
        #region " Construction "

        /// <summary>
        /// Initializes a new instance of <see cref="BooleanValueConditionBuilder"/>.
        /// </summary>
        /// <param name="attributeKey">A <see cref="AttributeKey"/></param>
        public BooleanValueConditionBuilder(AttributeKey attributeKey)
            : base(attributeKey)
        {
        }

        #endregion

        #region " Operator Overloads "

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '=' on <see cref="Boolean"/>.
        /// </summary>
        /// <param name="builder">A boolean value condition builder.</param>
        /// <param name="value">A boolean value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator ==(BooleanValueConditionBuilder builder, Boolean value)
        {
            // Only == and != exist for booleans, so ordering and In conditions cannot be built on
            // a yes/no field.
            return CreateNode(builder, value, BooleanOperationConditionNodeType.Equals);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '!=' on <see cref="Boolean"/>.
        /// </summary>
        /// <param name="builder">A boolean value condition builder.</param>
        /// <param name="value">A boolean value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator !=(BooleanValueConditionBuilder builder, Boolean value)
        {
            return CreateNode(builder, value, BooleanOperationConditionNodeType.NotEquals);
        }

        private static ValueConditionNode CreateNode(BooleanValueConditionBuilder builder, Boolean value, BooleanOperationConditionNodeType operationType)
        {
            // The node type is BooleanOperationValueConditionNode<bool>, and the stored value is a
            // boxed bool once it is in the DTO.
            return new BooleanOperationValueConditionNode<Boolean>(builder.AttributeKey, value, operationType);
        }

        #endregion
    }
}
