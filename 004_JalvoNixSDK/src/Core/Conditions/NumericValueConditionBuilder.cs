using System;
using System.Runtime.InteropServices;
using JalvoNix.Infrastructure.Common;

namespace JalvoNix.SDK.Core.Conditions
{
    /// <summary>
    /// Builds a numerical value condition.
    /// </summary>
    [ComVisible(true)]
    public sealed class NumericValueConditionBuilder : ValueConditionBuilderBase
    {
        #region " Construction "

        /// <summary>
        /// Initializes a new instance of <see cref="NumericValueConditionBuilder"/>.
        /// </summary>
        /// <param name="attributeKey">A <see cref="AttributeKey"/></param>
        public NumericValueConditionBuilder(AttributeKey attributeKey)
            : base(attributeKey)
        {
        }

        #endregion

        #region " Operator Overloads "

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '=' on <see cref="byte"/>.
        /// </summary>
        /// <param name="builder">A numerical value condition builder.</param>
        /// <param name="value">A byte value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator ==(NumericValueConditionBuilder builder, byte value)
        {
            // The overload chosen depends on the argument's static type: an integer literal
            // selects the int overload, and a byte needs an explicit byte variable or cast. The
            // node keeps that type, so `== (byte)5` and `== 5` produce differently typed DTO
            // values.
            return CreateNode(builder, value, BooleanOperationConditionNodeType.Equals);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '!=' on <see cref="byte"/>.
        /// </summary>
        /// <param name="builder">A numerical value condition builder.</param>
        /// <param name="value">A byte value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator !=(NumericValueConditionBuilder builder, byte value)
        {
            return CreateNode(builder, value, BooleanOperationConditionNodeType.NotEquals);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '&lt;' on <see cref="byte"/>.
        /// </summary>
        /// <param name="builder">A numerical value condition builder.</param>
        /// <param name="value">A byte value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator <(NumericValueConditionBuilder builder, byte value)
        {
            return CreateNode(builder, value, BooleanOperationConditionNodeType.LessThan);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '&gt;' on <see cref="byte"/>.
        /// </summary>
        /// <param name="builder">A numerical value condition builder.</param>
        /// <param name="value">A byte value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator >(NumericValueConditionBuilder builder, byte value)
        {
            return CreateNode(builder, value, BooleanOperationConditionNodeType.GreaterThan);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '&lt;=' on <see cref="byte"/>.
        /// </summary>
        /// <param name="builder">A numerical value condition builder.</param>
        /// <param name="value">A byte value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator <=(NumericValueConditionBuilder builder, byte value)
        {
            return CreateNode(builder, value, BooleanOperationConditionNodeType.LessThanOrEqual);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '&gt;=' on <see cref="byte"/>.
        /// </summary>
        /// <param name="builder">A numerical value condition builder.</param>
        /// <param name="value">A byte value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator >=(NumericValueConditionBuilder builder, byte value)
        {
            return CreateNode(builder, value, BooleanOperationConditionNodeType.GreaterThanOrEqual);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '=' on <see cref="sbyte"/>.
        /// </summary>
        /// <param name="builder">A numerical value condition builder.</param>
        /// <param name="value">A sbyte value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator ==(NumericValueConditionBuilder builder, sbyte value)
        {
            // An sbyte argument is stored as sbyte. It is not widened to a larger type.
            return CreateNode(builder, value, BooleanOperationConditionNodeType.Equals);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '!=' on <see cref="sbyte"/>.
        /// </summary>
        /// <param name="builder">A numerical value condition builder.</param>
        /// <param name="value">A sbyte value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator !=(NumericValueConditionBuilder builder, sbyte value)
        {
            return CreateNode(builder, value, BooleanOperationConditionNodeType.NotEquals);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '&lt;' on <see cref="sbyte"/>.
        /// </summary>
        /// <param name="builder">A numerical value condition builder.</param>
        /// <param name="value">A sbyte value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator <(NumericValueConditionBuilder builder, sbyte value)
        {
            return CreateNode(builder, value, BooleanOperationConditionNodeType.LessThan);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '&gt;' on <see cref="sbyte"/>.
        /// </summary>
        /// <param name="builder">A numerical value condition builder.</param>
        /// <param name="value">A sbyte value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator >(NumericValueConditionBuilder builder, sbyte value)
        {
            return CreateNode(builder, value, BooleanOperationConditionNodeType.GreaterThan);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '&lt;=' on <see cref="sbyte"/>.
        /// </summary>
        /// <param name="builder">A numerical value condition builder.</param>
        /// <param name="value">A sbyte value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator <=(NumericValueConditionBuilder builder, sbyte value)
        {
            return CreateNode(builder, value, BooleanOperationConditionNodeType.LessThanOrEqual);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '&gt;=' on <see cref="sbyte"/>.
        /// </summary>
        /// <param name="builder">A numerical value condition builder.</param>
        /// <param name="value">A sbyte value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator >=(NumericValueConditionBuilder builder, sbyte value)
        {
            return CreateNode(builder, value, BooleanOperationConditionNodeType.GreaterThanOrEqual);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '=' on <see cref="short"/>.
        /// </summary>
        /// <param name="builder">A numerical value condition builder.</param>
        /// <param name="value">A short value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator ==(NumericValueConditionBuilder builder, short value)
        {
            // A short argument is stored as short, so the DTO value's runtime type is Int16.
            return CreateNode(builder, value, BooleanOperationConditionNodeType.Equals);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '!=' on <see cref="short"/>.
        /// </summary>
        /// <param name="builder">A numerical value condition builder.</param>
        /// <param name="value">A short value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator !=(NumericValueConditionBuilder builder, short value)
        {
            return CreateNode(builder, value, BooleanOperationConditionNodeType.NotEquals);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '&lt;' on <see cref="short"/>.
        /// </summary>
        /// <param name="builder">A numerical value condition builder.</param>
        /// <param name="value">A short value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator <(NumericValueConditionBuilder builder, short value)
        {
            return CreateNode(builder, value, BooleanOperationConditionNodeType.LessThan);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '&gt;' on <see cref="short"/>.
        /// </summary>
        /// <param name="builder">A numerical value condition builder.</param>
        /// <param name="value">A short value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator >(NumericValueConditionBuilder builder, short value)
        {
            return CreateNode(builder, value, BooleanOperationConditionNodeType.GreaterThan);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '&lt;=' on <see cref="short"/>.
        /// </summary>
        /// <param name="builder">A numerical value condition builder.</param>
        /// <param name="value">A short value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator <=(NumericValueConditionBuilder builder, short value)
        {
            return CreateNode(builder, value, BooleanOperationConditionNodeType.LessThanOrEqual);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '&gt;=' on <see cref="short"/>.
        /// </summary>
        /// <param name="builder">A numerical value condition builder.</param>
        /// <param name="value">A short value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator >=(NumericValueConditionBuilder builder, short value)
        {
            return CreateNode(builder, value, BooleanOperationConditionNodeType.GreaterThanOrEqual);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '=' on <see cref="int"/>.
        /// </summary>
        /// <param name="builder">A numerical value condition builder.</param>
        /// <param name="value">A int value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator ==(NumericValueConditionBuilder builder, int value)
        {
            // This is the overload picked for plain integer literals that fit in int, such as `==
            // 5`. The stored value is an int.
            return CreateNode(builder, value, BooleanOperationConditionNodeType.Equals);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '!=' on <see cref="int"/>.
        /// </summary>
        /// <param name="builder">A numerical value condition builder.</param>
        /// <param name="value">A int value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator !=(NumericValueConditionBuilder builder, int value)
        {
            return CreateNode(builder, value, BooleanOperationConditionNodeType.NotEquals);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '&lt;' on <see cref="int"/>.
        /// </summary>
        /// <param name="builder">A numerical value condition builder.</param>
        /// <param name="value">A int value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator <(NumericValueConditionBuilder builder, int value)
        {
            return CreateNode(builder, value, BooleanOperationConditionNodeType.LessThan);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '&gt;' on <see cref="int"/>.
        /// </summary>
        /// <param name="builder">A numerical value condition builder.</param>
        /// <param name="value">A int value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator >(NumericValueConditionBuilder builder, int value)
        {
            return CreateNode(builder, value, BooleanOperationConditionNodeType.GreaterThan);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '&lt;=' on <see cref="int"/>.
        /// </summary>
        /// <param name="builder">A numerical value condition builder.</param>
        /// <param name="value">A int value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator <=(NumericValueConditionBuilder builder, int value)
        {
            return CreateNode(builder, value, BooleanOperationConditionNodeType.LessThanOrEqual);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '&gt;=' on <see cref="int"/>.
        /// </summary>
        /// <param name="builder">A numerical value condition builder.</param>
        /// <param name="value">A int value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator >=(NumericValueConditionBuilder builder, int value)
        {
            return CreateNode(builder, value, BooleanOperationConditionNodeType.GreaterThanOrEqual);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '=' on <see cref="long"/>.
        /// </summary>
        /// <param name="builder">A numerical value condition builder.</param>
        /// <param name="value">A long value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator ==(NumericValueConditionBuilder builder, long value)
        {
            // Literals with an L suffix, or integer literals too large for int, resolve here and
            // are stored as long.
            return CreateNode(builder, value, BooleanOperationConditionNodeType.Equals);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '!=' on <see cref="long"/>.
        /// </summary>
        /// <param name="builder">A numerical value condition builder.</param>
        /// <param name="value">A long value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator !=(NumericValueConditionBuilder builder, long value)
        {
            return CreateNode(builder, value, BooleanOperationConditionNodeType.NotEquals);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '&lt;' on <see cref="long"/>.
        /// </summary>
        /// <param name="builder">A numerical value condition builder.</param>
        /// <param name="value">A long value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator <(NumericValueConditionBuilder builder, long value)
        {
            return CreateNode(builder, value, BooleanOperationConditionNodeType.LessThan);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '&gt;' on <see cref="long"/>.
        /// </summary>
        /// <param name="builder">A numerical value condition builder.</param>
        /// <param name="value">A long value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator >(NumericValueConditionBuilder builder, long value)
        {
            return CreateNode(builder, value, BooleanOperationConditionNodeType.GreaterThan);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '&lt;=' on <see cref="long"/>.
        /// </summary>
        /// <param name="builder">A numerical value condition builder.</param>
        /// <param name="value">A long value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator <=(NumericValueConditionBuilder builder, long value)
        {
            return CreateNode(builder, value, BooleanOperationConditionNodeType.LessThanOrEqual);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '&gt;=' on <see cref="long"/>.
        /// </summary>
        /// <param name="builder">A numerical value condition builder.</param>
        /// <param name="value">A long value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator >=(NumericValueConditionBuilder builder, long value)
        {
            return CreateNode(builder, value, BooleanOperationConditionNodeType.GreaterThanOrEqual);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '=' on <see cref="ushort"/>.
        /// </summary>
        /// <param name="builder">A numerical value condition builder.</param>
        /// <param name="value">A ushort value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator ==(NumericValueConditionBuilder builder, ushort value)
        {
            // A ushort argument is stored as ushort.
            return CreateNode(builder, value, BooleanOperationConditionNodeType.Equals);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '!=' on <see cref="ushort"/>.
        /// </summary>
        /// <param name="builder">A numerical value condition builder.</param>
        /// <param name="value">A ushort value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator !=(NumericValueConditionBuilder builder, ushort value)
        {
            return CreateNode(builder, value, BooleanOperationConditionNodeType.NotEquals);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '&lt;' on <see cref="ushort"/>.
        /// </summary>
        /// <param name="builder">A numerical value condition builder.</param>
        /// <param name="value">A ushort value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator <(NumericValueConditionBuilder builder, ushort value)
        {
            return CreateNode(builder, value, BooleanOperationConditionNodeType.LessThan);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '&gt;' on <see cref="ushort"/>.
        /// </summary>
        /// <param name="builder">A numerical value condition builder.</param>
        /// <param name="value">A ushort value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator >(NumericValueConditionBuilder builder, ushort value)
        {
            return CreateNode(builder, value, BooleanOperationConditionNodeType.GreaterThan);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '&lt;=' on <see cref="ushort"/>.
        /// </summary>
        /// <param name="builder">A numerical value condition builder.</param>
        /// <param name="value">A ushort value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator <=(NumericValueConditionBuilder builder, ushort value)
        {
            return CreateNode(builder, value, BooleanOperationConditionNodeType.LessThanOrEqual);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '&gt;=' on <see cref="ushort"/>.
        /// </summary>
        /// <param name="builder">A numerical value condition builder.</param>
        /// <param name="value">A ushort value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator >=(NumericValueConditionBuilder builder, ushort value)
        {
            return CreateNode(builder, value, BooleanOperationConditionNodeType.GreaterThanOrEqual);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '=' on <see cref="uint"/>.
        /// </summary>
        /// <param name="builder">A numerical value condition builder.</param>
        /// <param name="value">A uint value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator ==(NumericValueConditionBuilder builder, uint value)
        {
            // A uint argument is stored as uint. An integer literal only lands here with a U
            // suffix or a uint variable.
            return CreateNode(builder, value, BooleanOperationConditionNodeType.Equals);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '!=' on <see cref="uint"/>.
        /// </summary>
        /// <param name="builder">A numerical value condition builder.</param>
        /// <param name="value">A uint value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator !=(NumericValueConditionBuilder builder, uint value)
        {
            return CreateNode(builder, value, BooleanOperationConditionNodeType.NotEquals);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '&lt;' on <see cref="uint"/>.
        /// </summary>
        /// <param name="builder">A numerical value condition builder.</param>
        /// <param name="value">A uint value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator <(NumericValueConditionBuilder builder, uint value)
        {
            return CreateNode(builder, value, BooleanOperationConditionNodeType.LessThan);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '&gt;' on <see cref="uint"/>.
        /// </summary>
        /// <param name="builder">A numerical value condition builder.</param>
        /// <param name="value">A uint value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator >(NumericValueConditionBuilder builder, uint value)
        {
            return CreateNode(builder, value, BooleanOperationConditionNodeType.GreaterThan);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '&lt;=' on <see cref="uint"/>.
        /// </summary>
        /// <param name="builder">A numerical value condition builder.</param>
        /// <param name="value">A uint value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator <=(NumericValueConditionBuilder builder, uint value)
        {
            return CreateNode(builder, value, BooleanOperationConditionNodeType.LessThanOrEqual);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '&gt;=' on <see cref="uint"/>.
        /// </summary>
        /// <param name="builder">A numerical value condition builder.</param>
        /// <param name="value">A uint value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator >=(NumericValueConditionBuilder builder, uint value)
        {
            return CreateNode(builder, value, BooleanOperationConditionNodeType.GreaterThanOrEqual);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '=' on <see cref="ulong"/>.
        /// </summary>
        /// <param name="builder">A numerical value condition builder.</param>
        /// <param name="value">A ulong value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator ==(NumericValueConditionBuilder builder, ulong value)
        {
            // A ulong argument is stored as ulong. This overload lets values above long.MaxValue
            // be expressed without overflow.
            return CreateNode(builder, value, BooleanOperationConditionNodeType.Equals);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '!=' on <see cref="ulong"/>.
        /// </summary>
        /// <param name="builder">A numerical value condition builder.</param>
        /// <param name="value">A ulong value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator !=(NumericValueConditionBuilder builder, ulong value)
        {
            return CreateNode(builder, value, BooleanOperationConditionNodeType.NotEquals);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '&lt;' on <see cref="ulong"/>.
        /// </summary>
        /// <param name="builder">A numerical value condition builder.</param>
        /// <param name="value">A ulong value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator <(NumericValueConditionBuilder builder, ulong value)
        {
            return CreateNode(builder, value, BooleanOperationConditionNodeType.LessThan);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '&gt;' on <see cref="ulong"/>.
        /// </summary>
        /// <param name="builder">A numerical value condition builder.</param>
        /// <param name="value">A ulong value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator >(NumericValueConditionBuilder builder, ulong value)
        {
            return CreateNode(builder, value, BooleanOperationConditionNodeType.GreaterThan);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '&lt;=' on <see cref="ulong"/>.
        /// </summary>
        /// <param name="builder">A numerical value condition builder.</param>
        /// <param name="value">A ulong value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator <=(NumericValueConditionBuilder builder, ulong value)
        {
            return CreateNode(builder, value, BooleanOperationConditionNodeType.LessThanOrEqual);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '&gt;=' on <see cref="ulong"/>.
        /// </summary>
        /// <param name="builder">A numerical value condition builder.</param>
        /// <param name="value">A ulong value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator >=(NumericValueConditionBuilder builder, ulong value)
        {
            return CreateNode(builder, value, BooleanOperationConditionNodeType.GreaterThanOrEqual);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '=' on <see cref="float"/>.
        /// </summary>
        /// <param name="builder">A numerical value condition builder.</param>
        /// <param name="value">A float value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator ==(NumericValueConditionBuilder builder, float value)
        {
            // A float is stored as float and is not widened to double. Equality on floating-point
            // values is left to whatever runs the DTO.
            return CreateNode(builder, value, BooleanOperationConditionNodeType.Equals);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '!=' on <see cref="float"/>.
        /// </summary>
        /// <param name="builder">A numerical value condition builder.</param>
        /// <param name="value">A float value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator !=(NumericValueConditionBuilder builder, float value)
        {
            return CreateNode(builder, value, BooleanOperationConditionNodeType.NotEquals);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '&lt;' on <see cref="float"/>.
        /// </summary>
        /// <param name="builder">A numerical value condition builder.</param>
        /// <param name="value">A float value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator <(NumericValueConditionBuilder builder, float value)
        {
            return CreateNode(builder, value, BooleanOperationConditionNodeType.LessThan);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '&gt;' on <see cref="float"/>.
        /// </summary>
        /// <param name="builder">A numerical value condition builder.</param>
        /// <param name="value">A float value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator >(NumericValueConditionBuilder builder, float value)
        {
            return CreateNode(builder, value, BooleanOperationConditionNodeType.GreaterThan);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '&lt;=' on <see cref="float"/>.
        /// </summary>
        /// <param name="builder">A numerical value condition builder.</param>
        /// <param name="value">A float value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator <=(NumericValueConditionBuilder builder, float value)
        {
            return CreateNode(builder, value, BooleanOperationConditionNodeType.LessThanOrEqual);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '&gt;=' on <see cref="float"/>.
        /// </summary>
        /// <param name="builder">A numerical value condition builder.</param>
        /// <param name="value">A float value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator >=(NumericValueConditionBuilder builder, float value)
        {
            return CreateNode(builder, value, BooleanOperationConditionNodeType.GreaterThanOrEqual);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '=' on <see cref="double"/>.
        /// </summary>
        /// <param name="builder">A numerical value condition builder.</param>
        /// <param name="value">A double value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator ==(NumericValueConditionBuilder builder, double value)
        {
            // Unsuffixed real literals such as 1.5 resolve here and are stored as double.
            return CreateNode(builder, value, BooleanOperationConditionNodeType.Equals);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '!=' on <see cref="double"/>.
        /// </summary>
        /// <param name="builder">A numerical value condition builder.</param>
        /// <param name="value">A double value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator !=(NumericValueConditionBuilder builder, double value)
        {
            return CreateNode(builder, value, BooleanOperationConditionNodeType.NotEquals);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '&lt;' on <see cref="double"/>.
        /// </summary>
        /// <param name="builder">A numerical value condition builder.</param>
        /// <param name="value">A double value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator <(NumericValueConditionBuilder builder, double value)
        {
            return CreateNode(builder, value, BooleanOperationConditionNodeType.LessThan);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '&gt;' on <see cref="double"/>.
        /// </summary>
        /// <param name="builder">A numerical value condition builder.</param>
        /// <param name="value">A double value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator >(NumericValueConditionBuilder builder, double value)
        {
            return CreateNode(builder, value, BooleanOperationConditionNodeType.GreaterThan);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '&lt;=' on <see cref="double"/>.
        /// </summary>
        /// <param name="builder">A numerical value condition builder.</param>
        /// <param name="value">A double value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator <=(NumericValueConditionBuilder builder, double value)
        {
            return CreateNode(builder, value, BooleanOperationConditionNodeType.LessThanOrEqual);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '&gt;=' on <see cref="double"/>.
        /// </summary>
        /// <param name="builder">A numerical value condition builder.</param>
        /// <param name="value">A double value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator >=(NumericValueConditionBuilder builder, double value)
        {
            return CreateNode(builder, value, BooleanOperationConditionNodeType.GreaterThanOrEqual);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '=' on <see cref="decimal"/>.
        /// </summary>
        /// <param name="builder">A numerical value condition builder.</param>
        /// <param name="value">A decimal value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator ==(NumericValueConditionBuilder builder, decimal value)
        {
            // Literals with an M suffix resolve here. A decimal is stored with its exact value and
            // scale.
            return CreateNode(builder, value, BooleanOperationConditionNodeType.Equals);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '!=' on <see cref="decimal"/>.
        /// </summary>
        /// <param name="builder">A numerical value condition builder.</param>
        /// <param name="value">A decimal value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator !=(NumericValueConditionBuilder builder, decimal value)
        {
            return CreateNode(builder, value, BooleanOperationConditionNodeType.NotEquals);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '&lt;' on <see cref="decimal"/>.
        /// </summary>
        /// <param name="builder">A numerical value condition builder.</param>
        /// <param name="value">A decimal value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator <(NumericValueConditionBuilder builder, decimal value)
        {
            return CreateNode(builder, value, BooleanOperationConditionNodeType.LessThan);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '&gt;' on <see cref="decimal"/>.
        /// </summary>
        /// <param name="builder">A numerical value condition builder.</param>
        /// <param name="value">A decimal value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator >(NumericValueConditionBuilder builder, decimal value)
        {
            return CreateNode(builder, value, BooleanOperationConditionNodeType.GreaterThan);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '&lt;=' on <see cref="decimal"/>.
        /// </summary>
        /// <param name="builder">A numerical value condition builder.</param>
        /// <param name="value">A decimal value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator <=(NumericValueConditionBuilder builder, decimal value)
        {
            return CreateNode(builder, value, BooleanOperationConditionNodeType.LessThanOrEqual);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> based on the Operator '&gt;=' on <see cref="decimal"/>.
        /// </summary>
        /// <param name="builder">A numerical value condition builder.</param>
        /// <param name="value">A decimal value.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public static ValueConditionNode operator >=(NumericValueConditionBuilder builder, decimal value)
        {
            return CreateNode(builder, value, BooleanOperationConditionNodeType.GreaterThanOrEqual);
        }

        #endregion

        #region " Methods "

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> that represents an "In" operator.
        /// </summary>
        /// <param name="values">Params of several byte values.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public ValueConditionNode In(params byte[] values)
        {
            // The element type of the array decides the overload, so In(1, 2) selects int[], not
            // byte[]. Mixed element types are widened to a common type or fail to compile. The
            // array is stored as given, and an empty call yields an empty array.
            return new BooleanOperationValueConditionNode<byte[]>(AttributeKey, values, BooleanOperationConditionNodeType.In);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> that represents an "In" operator.
        /// </summary>
        /// <param name="values">Params of several sbyte values.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public ValueConditionNode In(params sbyte[] values)
        {
            return new BooleanOperationValueConditionNode<sbyte[]>(AttributeKey, values, BooleanOperationConditionNodeType.In);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> that represents an "In" operator.
        /// </summary>
        /// <param name="values">Params of several short values.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public ValueConditionNode In(params short[] values)
        {
            return new BooleanOperationValueConditionNode<short[]>(AttributeKey, values, BooleanOperationConditionNodeType.In);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> that represents an "In" operator.
        /// </summary>
        /// <param name="values">Params of several int values.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public ValueConditionNode In(params int[] values)
        {
            // This is the overload chosen for integer literals, for example In(1, 2, 3) produces a
            // node of type BooleanOperationValueConditionNode<int[]>.
            return new BooleanOperationValueConditionNode<int[]>(AttributeKey, values, BooleanOperationConditionNodeType.In);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> that represents an "In" operator.
        /// </summary>
        /// <param name="values">Params of several long values.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public ValueConditionNode In(params long[] values)
        {
            return new BooleanOperationValueConditionNode<long[]>(AttributeKey, values, BooleanOperationConditionNodeType.In);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> that represents an "In" operator.
        /// </summary>
        /// <param name="values">Params of several ushort values.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public ValueConditionNode In(params ushort[] values)
        {
            return new BooleanOperationValueConditionNode<ushort[]>(AttributeKey, values, BooleanOperationConditionNodeType.In);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> that represents an "In" operator.
        /// </summary>
        /// <param name="values">Params of several uint values.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public ValueConditionNode In(params uint[] values)
        {
            return new BooleanOperationValueConditionNode<uint[]>(AttributeKey, values, BooleanOperationConditionNodeType.In);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> that represents an "In" operator.
        /// </summary>
        /// <param name="values">Params of several ulong values.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public ValueConditionNode In(params ulong[] values)
        {
            return new BooleanOperationValueConditionNode<ulong[]>(AttributeKey, values, BooleanOperationConditionNodeType.In);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> that represents an "In" operator.
        /// </summary>
        /// <param name="values">Params of several float values.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public ValueConditionNode In(params float[] values)
        {
            return new BooleanOperationValueConditionNode<float[]>(AttributeKey, values, BooleanOperationConditionNodeType.In);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> that represents an "In" operator.
        /// </summary>
        /// <param name="values">Params of several double values.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public ValueConditionNode In(params double[] values)
        {
            // Unsuffixed real literals such as In(1.5, 2) resolve here. The int literal is widened
            // to double.
            return new BooleanOperationValueConditionNode<double[]>(AttributeKey, values, BooleanOperationConditionNodeType.In);
        }

        /// <summary>
        /// Creates a <see cref="ValueConditionNode"/> that represents an "In" operator.
        /// </summary>
        /// <param name="values">Params of several decimal values.</param>
        /// <returns>A <see cref="ValueConditionNode"/>.</returns>
        public ValueConditionNode In(params decimal[] values)
        {
            return new BooleanOperationValueConditionNode<decimal[]>(AttributeKey, values, BooleanOperationConditionNodeType.In);
        }

        /// <summary>
        /// Every scalar numeric operator lands here, with T inferred from the argument's static
        /// type. That gives one distinct node type per numeric type, and the DTO conversion later
        /// recovers it through reflection.
        /// </summary>
        private static ValueConditionNode CreateNode<T>(NumericValueConditionBuilder builder, T value, BooleanOperationConditionNodeType operationType)
        {
            return new BooleanOperationValueConditionNode<T>(builder.AttributeKey, value, operationType);
        }

        #endregion
    }
}
