/*
 * Builds conditions with the numeric, string, date-time, time-span and boolean value condition
 * builders and checks the ConditionDto each becomes. A comparison, StartsWith or In turns into a
 * BooleanOperationConditionDto carrying the attribute key, the operation type and the value in its
 * own CLR type. The !, & and | operators nest such leaves in unary and binary nodes.
 */
using System;
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.Expressions;
using JalvoNix.SDK.Core.Conditions;
using JalvoNix.SDK.Core.Internal;
using Xunit;

namespace JalvoNix.SDK.Tests
{
    /// <summary>
    /// The condition a caller builds with a value condition builder becomes the ConditionDto tree
    /// that select and zoom send to the server.
    /// </summary>
    public class ConditionBuilderTests
    {
        /// <summary>
        /// xUnit creates a new instance of the class for each test, so every test gets its own key
        /// from a fresh Guid.
        /// </summary>
        private readonly AttributeKey _key = new AttributeKey(Guid.NewGuid());

        /// <summary>
        /// Asserts that the DTO is a leaf comparison and returns it typed, failing the test for any
        /// other node.
        /// </summary>
        private static BooleanOperationConditionDto Leaf(ConditionDto dto)
        {
            return Assert.IsType<BooleanOperationConditionDto>(dto);
        }

        [Fact]
        public void NumericConditionsKeepTheirValueType()
        {
            var builder = new NumericValueConditionBuilder(_key);

            // The comparison keeps 2.5m as a decimal and In keeps its arguments as an int array,
            // with no conversion to a common numeric type.
            var comparison = Leaf((builder > 2.5m).ToConditionDto());
            var set = Leaf(builder.In(1, 2, 3).ToConditionDto());

            Assert.Equal(_key, comparison.AttributeKey);
            Assert.Equal(BooleanOperationConditionType.GreaterThan, comparison.Type);
            Assert.Equal(2.5m, Assert.IsType<decimal>(comparison.Value));
            Assert.Equal(BooleanOperationConditionType.In, set.Type);
            Assert.Equal(new[] { 1, 2, 3 }, Assert.IsType<int[]>(set.Value));
        }

        [Fact]
        public void StringConditionStartsWith()
        {
            var dto = Leaf(new StringValueConditionBuilder(_key).StartsWith("Ab").ToConditionDto());

            Assert.Equal(_key, dto.AttributeKey);
            Assert.Equal(BooleanOperationConditionType.StartsWith, dto.Type);
            Assert.Equal("Ab", dto.Value);
        }

        [Fact]
        public void DateTimeConditionLessThanOrEqual()
        {
            var date = new DateTime(2020, 1, 31, 12, 0, 0);

            var dto = Leaf((new DateTimeValueConditionBuilder(_key) <= date).ToConditionDto());

            Assert.Equal(_key, dto.AttributeKey);
            Assert.Equal(BooleanOperationConditionType.LessThanOrEqual, dto.Type);
            Assert.Equal(date, Assert.IsType<DateTime>(dto.Value));
        }

        [Fact]
        public void TimeSpanConditionIn()
        {
            var values = new[] { TimeSpan.FromMinutes(30), TimeSpan.FromHours(2) };

            var dto = Leaf(new TimeSpanValueConditionBuilder(_key).In(values).ToConditionDto());

            Assert.Equal(_key, dto.AttributeKey);
            Assert.Equal(BooleanOperationConditionType.In, dto.Type);
            Assert.Equal(values, Assert.IsType<TimeSpan[]>(dto.Value));
        }

        [Fact]
        public void BooleanConditionNotEquals()
        {
            // Applying != to a boolean builder gives a NotEquals leaf whose value is the operand
            // true, not its negation.
            var dto = Leaf((new BooleanValueConditionBuilder(_key) != true).ToConditionDto());

            Assert.Equal(_key, dto.AttributeKey);
            Assert.Equal(BooleanOperationConditionType.NotEquals, dto.Type);
            Assert.True(Assert.IsType<bool>(dto.Value));
        }

        [Fact]
        public void AndOrNotCombineIntoTheTree()
        {
            var numberKey = new AttributeKey(Guid.NewGuid());
            var textKey = new AttributeKey(Guid.NewGuid());
            var number = new NumericValueConditionBuilder(numberKey);
            var text = new StringValueConditionBuilder(textKey);
            var flag = new BooleanValueConditionBuilder(_key);

            // C# binds == before & and & before |, so this reads as (!((number == 1) | (text ==
            // "x"))) & (flag == false): an And whose left is a Not over an Or of the two leaves,
            // and whose right is the flag leaf.
            var dto = (!(number == 1 | text == "x") & flag == false).ToConditionDto();

            var and = Assert.IsType<BinaryConditionDto>(dto);
            Assert.Equal(BinaryConditionType.And, and.Type);
            var not = Assert.IsType<UnaryConditionDto>(and.Left);
            Assert.Equal(UnaryConditionType.Not, not.Type);
            var or = Assert.IsType<BinaryConditionDto>(not.Child);
            Assert.Equal(BinaryConditionType.Or, or.Type);
            Assert.Equal(numberKey, Leaf(or.Left).AttributeKey);
            Assert.Equal(1, Leaf(or.Left).Value);
            Assert.Equal(textKey, Leaf(or.Right).AttributeKey);
            Assert.Equal("x", Leaf(or.Right).Value);
            Assert.Equal(_key, Leaf(and.Right).AttributeKey);
            Assert.False(Assert.IsType<bool>(Leaf(and.Right).Value));
        }
    }
}
