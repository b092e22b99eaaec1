using System;
using System.Runtime.InteropServices;
using JalvoNix.Infrastructure.Common;

namespace JalvoNix.SDK.Core.Conditions
{
    /// <summary>
    /// Builds a time span value condition.
    /// </summary>
    [ComVisible(true)]
    public sealed class TimeSpanValueConditionBuilder : ValueConditionBuilderBase
    {
        #region " Construction "

        /// <summary>
        /// Initializes a new instance of <see cref="TimeSpanValueConditionBuilder"/>.
        /// </summary>
        /// <param name="attributeKey">A <see cref="AttributeKey"/></param>
        public TimeSpanValueConditionBuilder(AttributeKey attributeKey)
            : base(attributeKey)
        {
        }

        #endregion

        #region " Operator Overloads "

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '=' on <see cref="TimeSpan"/>.
        /// </summary>
        /// <param name="builder">A time span value condition builder.</param>
        /// <param name="value">A time span value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator ==(TimeSpanValueConditionBuilder builder, TimeSpan value)
        {
            // A TimeSpan is stored as given, and negative durations are not rejected.
            return CreateNode(builder, value, BooleanOperationConditionNodeType.Equals);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '!=' on <see cref="TimeSpan"/>.
        /// </summary>
        /// <param name="builder">A time span value condition builder.</param>
        /// <param name="value">A time span value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator !=(TimeSpanValueConditionBuilder builder, TimeSpan value)
        {
            return CreateNode(builder, value, BooleanOperationConditionNodeType.NotEquals);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '&lt;' on <see cref="TimeSpan"/>.
        /// </summary>
        /// <param name="builder">A time span value condition builder.</param>
        /// <param name="value">A time span value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator <(TimeSpanValueConditionBuilder builder, TimeSpan value)
        {
            // C# requires < and > to be declared together. The ordering is evaluated later, by
            // whatever runs the DTO.
            return CreateNode(builder, value, BooleanOperationConditionNodeType.LessThan);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '&gt;' on <see cref="TimeSpan"/>.
        /// </summary>
        /// <param name="builder">A time span value condition builder.</param>
        /// <param name="value">A time span value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator >(TimeSpanValueConditionBuilder builder, TimeSpan value)
        {
            return CreateNode(builder, value, BooleanOperationConditionNodeType.GreaterThan);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '&lt;=' on <see cref="TimeSpan"/>.
        /// </summary>
        /// <param name="builder">A time span value condition builder.</param>
        /// <param name="value">A time span value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator <=(TimeSpanValueConditionBuilder builder, TimeSpan value)
        {
            return CreateNode(builder, value, BooleanOperationConditionNodeType.LessThanOrEqual);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '&gt;=' on <see cref="TimeSpan"/>.
        /// </summary>
        /// <param name="builder">A time span value condition builder.</param>
        /// <param name="value">A time span value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator >=(TimeSpanValueConditionBuilder builder, TimeSpan value)
        {
            return CreateNode(builder, value, BooleanOperationConditionNodeType.GreaterThanOrEqual);
        }

        #endregion

        #region " Methods "

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> that represents an "In" operator.
        /// </summary>
        /// <param name="values">Params of several time span values.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public ValueConditionNode In(params TimeSpan[] values)
        {
            // The array is stored as given, and calling In() with no arguments yields an empty
            // TimeSpan[].
            return new BooleanOperationValueConditionNode<TimeSpan[]>(AttributeKey, values, BooleanOperationConditionNodeType.In);
        }

        private static ValueConditionNode CreateNode(TimeSpanValueConditionBuilder builder, TimeSpan value, BooleanOperationConditionNodeType operationType)
        {
            // All TimeSpan comparisons produce BooleanOperationValueConditionNode<TimeSpan>.
            return new BooleanOperationValueConditionNode<TimeSpan>(builder.AttributeKey, value, operationType);
        }

        #endregion
    }
}
