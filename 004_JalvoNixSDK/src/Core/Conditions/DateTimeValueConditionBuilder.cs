using System;
using System.Runtime.InteropServices;
using JalvoNix.Infrastructure.Common;

namespace JalvoNix.SDK.Core.Conditions
{
    /// <summary>
    /// Builds a datetime value condition.
    /// </summary>
    [ComVisible(true)]
    public sealed class DateTimeValueConditionBuilder : ValueConditionBuilderBase
    {
        #region " Construction "

        /// <summary>
        /// Initializes a new instance of <see cref="DateTimeValueConditionBuilder"/>.
        /// </summary>
        /// <param name="attributeKey">A <see cref="AttributeKey"/></param>
        public DateTimeValueConditionBuilder(AttributeKey attributeKey)
            : base(attributeKey)
        {
        }

        #endregion

        #region " Operator Overloads "

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '=' on <see cref="DateTime"/>.
        /// </summary>
        /// <param name="builder">A datetime value condition builder.</param>
        /// <param name="value">A datetime value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator ==(DateTimeValueConditionBuilder builder, DateTime value)
        {
            // The DateTime is stored as given, including its Kind. Time zones are not normalized
            // here.
            return CreateNode(builder, value, BooleanOperationConditionNodeType.Equals);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '!=' on <see cref="DateTime"/>.
        /// </summary>
        /// <param name="builder">A datetime value condition builder.</param>
        /// <param name="value">A datetime value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator !=(DateTimeValueConditionBuilder builder, DateTime value)
        {
            return CreateNode(builder, value, BooleanOperationConditionNodeType.NotEquals);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '&lt;' on <see cref="DateTime"/>.
        /// </summary>
        /// <param name="builder">A datetime value condition builder.</param>
        /// <param name="value">A datetime value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator <(DateTimeValueConditionBuilder builder, DateTime value)
        {
            // C# requires < and > to be declared together. The comparison is only described here,
            // not performed.
            return CreateNode(builder, value, BooleanOperationConditionNodeType.LessThan);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '&gt;' on <see cref="DateTime"/>.
        /// </summary>
        /// <param name="builder">A datetime value condition builder.</param>
        /// <param name="value">A datetime value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator >(DateTimeValueConditionBuilder builder, DateTime value)
        {
            return CreateNode(builder, value, BooleanOperationConditionNodeType.GreaterThan);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '&lt;=' on <see cref="DateTime"/>.
        /// </summary>
        /// <param name="builder">A datetime value condition builder.</param>
        /// <param name="value">A datetime value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator <=(DateTimeValueConditionBuilder builder, DateTime value)
        {
            return CreateNode(builder, value, BooleanOperationConditionNodeType.LessThanOrEqual);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '&gt;=' on <see cref="DateTime"/>.
        /// </summary>
        /// <param name="builder">A datetime value condition builder.</param>
        /// <param name="value">A datetime value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator >=(DateTimeValueConditionBuilder builder, DateTime value)
        {
            return CreateNode(builder, value, BooleanOperationConditionNodeType.GreaterThanOrEqual);
        }

        #endregion

        #region " Methods "

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> that represents an "In" operator.
        /// </summary>
        /// <param name="values">Params of several datetime values.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public ValueConditionNode In(params DateTime[] values)
        {
            // The array is stored as given, and calling In() with no arguments yields an empty
            // DateTime[].
            return new BooleanOperationValueConditionNode<DateTime[]>(AttributeKey, values, BooleanOperationConditionNodeType.In);
        }

        private static ValueConditionNode CreateNode(DateTimeValueConditionBuilder builder, DateTime value, BooleanOperationConditionNodeType operationType)
        {
            // All DateTime comparisons produce BooleanOperationValueConditionNode<DateTime>. The
            // value is a struct copied into the node.
            return new BooleanOperationValueConditionNode<DateTime>(builder.AttributeKey, value, operationType);
        }

        #endregion
    }
}
