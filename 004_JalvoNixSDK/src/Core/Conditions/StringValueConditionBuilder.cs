using System;
using System.Runtime.InteropServices;
using JalvoNix.Infrastructure.Common;

namespace JalvoNix.SDK.Core.Conditions
{
    /// <summary>
    /// Builds a string value condition.
    /// </summary>
    [ComVisible(true)]
    public sealed class StringValueConditionBuilder : ValueConditionBuilderBase
    {
        #region " Construction "

        /// <summary>
        /// Initializes a new instance of <see cref="StringValueConditionBuilder"/>.
        /// </summary>
        /// <param name="attributeKey">A <see cref="AttributeKey"/></param>
        public StringValueConditionBuilder(AttributeKey attributeKey)
            : base(attributeKey)
        {
        }

        #endregion

        #region " Operator Overloads "

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '=' on <see cref="string"/>.
        /// </summary>
        /// <param name="builder">A string value condition builder.</param>
        /// <param name="value">A string value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator ==(StringValueConditionBuilder builder, string value)
        {
            // The operator returns a condition node, not a bool, so `builder == "x"` describes a
            // filter and compares nothing. C# requires == and != to be declared as a pair, so
            // removing one breaks the other.
            return CreateNode(builder, value, BooleanOperationConditionNodeType.Equals);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '!=' on <see cref="string"/>.
        /// </summary>
        /// <param name="builder">A string value condition builder.</param>
        /// <param name="value">A string value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator !=(StringValueConditionBuilder builder, string value)
        {
            // A null value is kept in the node as is. Nothing here rejects it before it reaches
            // the transfer object.
            return CreateNode(builder, value, BooleanOperationConditionNodeType.NotEquals);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '&lt;' on <see cref="string"/>.
        /// </summary>
        /// <param name="builder">A string value condition builder.</param>
        /// <param name="value">A string value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator <(StringValueConditionBuilder builder, string value)
        {
            // C# requires < and > to be declared together. The ordering of strings is left to
            // whatever runs the transfer object.
            return CreateNode(builder, value, BooleanOperationConditionNodeType.LessThan);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '&gt;' on <see cref="string"/>.
        /// </summary>
        /// <param name="builder">A string value condition builder.</param>
        /// <param name="value">A string value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator >(StringValueConditionBuilder builder, string value)
        {
            return CreateNode(builder, value, BooleanOperationConditionNodeType.GreaterThan);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '&lt;=' on <see cref="string"/>.
        /// </summary>
        /// <param name="builder">A string value condition builder.</param>
        /// <param name="value">A string value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator <=(StringValueConditionBuilder builder, string value)
        {
            // C# requires <= and >= to be declared together, like < and >.
            return CreateNode(builder, value, BooleanOperationConditionNodeType.LessThanOrEqual);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '&gt;=' on <see cref="string"/>.
        /// </summary>
        /// <param name="builder">A string value condition builder.</param>
        /// <param name="value">A string value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator >=(StringValueConditionBuilder builder, string value)
        {
            return CreateNode(builder, value, BooleanOperationConditionNodeType.GreaterThanOrEqual);
        }

        #endregion

        #region " Methods "

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> that represents an "Contains" operator.
        /// </summary>
        /// <param name="value">A string value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public ValueConditionNode Contains(string value)
        {
            // The match text is stored unchanged. An empty or null string gets no special handling
            // here.
            return CreateNode(this, value, BooleanOperationConditionNodeType.Contains);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> that represents an "StartsWith" operator.
        /// </summary>
        /// <param name="value">A string value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public ValueConditionNode StartsWith(string value)
        {
            return CreateNode(this, value, BooleanOperationConditionNodeType.StartsWith);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> that represents an "EndsWith" operator.
        /// </summary>
        /// <param name="value">A string value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public ValueConditionNode EndsWith(string value)
        {
            return CreateNode(this, value, BooleanOperationConditionNodeType.EndsWith);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> that represents an "In" operator.
        /// </summary>
        /// <param name="values">Params of several string values.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public ValueConditionNode In(params string[] values)
        {
            // The node's type argument is string[], not string. The conversion therefore sees an
            // array type and stores the whole array as the value. Calling In() with no arguments
            // yields an empty array, and In(null) stores a null array.
            return new BooleanOperationValueConditionNode<string[]>(AttributeKey, values, BooleanOperationConditionNodeType.In);
        }

        /// <summary>
        /// Every comparison operator routes through here, so every scalar string condition is a
        /// BooleanOperationValueConditionNode&lt;string&gt;.
        /// </summary>
        private static ValueConditionNode CreateNode(StringValueConditionBuilder builder, string value, BooleanOperationConditionNodeType operationType)
        {
            return new BooleanOperationValueConditionNode<string>(builder.AttributeKey, value, operationType);
        }

        #endregion
    }
}
