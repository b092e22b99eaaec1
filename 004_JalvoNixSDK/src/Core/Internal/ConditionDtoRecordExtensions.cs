/*
 * Converts a tree of RecordConditionNode objects into a matching tree of ConditionDto objects.
 * CreateConditionDtoInternal dispatches on each node's runtime type: generic node types go through
 * reflection to CreateConditionDtoFromGenericNode<T>, which turns
 * BooleanOperationRecordConditionNode<T> leaves into BooleanOperationConditionDto. Non-generic
 * unary and binary nodes become DTOs whose children are converted by recursing back into
 * CreateConditionDtoInternal. Three ConvertConditionNodeType overloads map each node-type enum to
 * its DTO enum by matching name, and throw NotSupportedException for any value without a case.
 */
using System;
using System.Linq;
using System.Reflection;
using JalvoNix.Infrastructure.Expressions;
using JalvoNix.SDK.Core.Conditions;

namespace JalvoNix.SDK.Core.Internal
{
    public static class ConditionDtoRecordExtensions
    {
        /// <summary>
        /// Entry point for a whole tree: the returned DTO has the same shape as the input, one DTO
        /// per node.
        /// </summary>
        public static ConditionDto ToConditionDto(this RecordConditionNode conditionNode)
        {
            return CreateConditionDtoInternal(conditionNode);
        }

        /// <summary>
        /// Must stay public and static, because the reflection lookup in CreateConditionDtoInternal
        /// searches only public static methods. It succeeds only when the node is a
        /// BooleanOperationRecordConditionNode&lt;T&gt; for this exact T; any other node throws.
        /// </summary>
        public static ConditionDto CreateConditionDtoFromGenericNode<T>(this RecordConditionNode conditionNode)
        {
            var guardedCondition = conditionNode as BooleanOperationRecordConditionNode<T>;

            if (guardedCondition != null)
            {
                // Overload resolution picks the generic leaf overload ToConditionDto<T>.
                return ToConditionDto(guardedCondition);
            }

            throw new NotSupportedException("Type of condition node is not supported");
        }

        private static ConditionDto CreateConditionDtoInternal(RecordConditionNode conditionNode)
        {
            var conditionType = conditionNode.GetType();
            var typeArguments = conditionType.GetGenericArguments();

            // Any node whose runtime type is generic takes this path, not only boolean operations.
            // A non-generic class deriving from a generic one reports no generic arguments and
            // falls through to the non-generic path.
            if (typeArguments.Any())
            {
                // Only the first type argument is used: for
                // BooleanOperationRecordConditionNode<int> it is int, so
                // CreateConditionDtoFromGenericNode<int> is invoked.
                var typeArgument = typeArguments.First();
                var method = typeof (ConditionDtoRecordExtensions)
                                 .GetMethod("CreateConditionDtoFromGenericNode", BindingFlags.Public | BindingFlags.Static);
                var genericMethod = method.MakeGenericMethod(new[] {typeArgument});
                // The target is null because the method is static; an exception thrown inside
                // arrives wrapped in TargetInvocationException rather than as the original
                // NotSupportedException.
                var result = genericMethod.Invoke(null, new object[] {conditionNode});

                return (ConditionDto) result;
            }

            return CreateConditionDtoFromNonGenericNode(conditionNode);
        }

        /// <summary>
        /// Unary is tested before binary; a node that is neither throws.
        /// </summary>
        private static ConditionDto CreateConditionDtoFromNonGenericNode(RecordConditionNode conditionNode)
        {
            var unaryCondition = conditionNode as UnaryRecordConditionNode;
            if (unaryCondition != null)
            {
                return ToConditionDto(unaryCondition);
            }

            var binaryCondition = conditionNode as BinaryRecordConditionNode;
            if (binaryCondition != null)
            {
                return ToConditionDto(binaryCondition);
            }

            throw new NotSupportedException("Type of condition node is not supported");
        }

        private static ConditionDto ToConditionDto(UnaryRecordConditionNode conditionNode)
        {
            // The child is converted recursively, so recursion depth equals the depth of the
            // condition tree.
            var result = new UnaryConditionDto
                             {
                                 Type = ConvertConditionNodeType(conditionNode.Type),
                                 Child = CreateConditionDtoInternal(conditionNode.Child)
                             };

            return result;
        }

        private static ConditionDto ToConditionDto(BinaryRecordConditionNode conditionNode)
        {
            // Left is converted fully before Right.
            var result = new BinaryConditionDto
                             {
                                 Type = ConvertConditionNodeType(conditionNode.Type),
                                 Left = CreateConditionDtoInternal(conditionNode.Left),
                                 Right = CreateConditionDtoInternal(conditionNode.Right),
                             };

            return result;
        }

        private static ConditionDto ToConditionDto<T>(BooleanOperationRecordConditionNode<T> conditionNode)
        {
            // A leaf: nothing below it is converted, so recursion stops here.
            var result = new BooleanOperationConditionDto
                             {
                                 AttributeKey = conditionNode.AttributeKey,
                                 Type = ConvertConditionNodeType(conditionNode.Type),
                                 Value = conditionNode.Value
                             };

            return result;
        }

        private static BooleanOperationConditionType ConvertConditionNodeType(BooleanOperationConditionNodeType nodeType)
        {
            // Each case maps to the same-named DTO value; a new node member without a case here
            // makes conversion throw at runtime.
            switch (nodeType)
            {
                case BooleanOperationConditionNodeType.Equals:
                    return BooleanOperationConditionType.Equals;

                case BooleanOperationConditionNodeType.NotEquals:
                    return BooleanOperationConditionType.NotEquals;

                case BooleanOperationConditionNodeType.LessThan:
                    return BooleanOperationConditionType.LessThan;

                case BooleanOperationConditionNodeType.LessThanOrEqual:
                    return BooleanOperationConditionType.LessThanOrEqual;

                case BooleanOperationConditionNodeType.GreaterThan:
                    return BooleanOperationConditionType.GreaterThan;

                case BooleanOperationConditionNodeType.GreaterThanOrEqual:
                    return BooleanOperationConditionType.GreaterThanOrEqual;

                case BooleanOperationConditionNodeType.Contains:
                    return BooleanOperationConditionType.Contains;

                case BooleanOperationConditionNodeType.StartsWith:
                    return BooleanOperationConditionType.StartsWith;

                case BooleanOperationConditionNodeType.EndsWith:
                    return BooleanOperationConditionType.EndsWith;

                case BooleanOperationConditionNodeType.In:
                    return BooleanOperationConditionType.In;

                default:
                    throw new NotSupportedException("Unknown node type");
            }
        }

        private static UnaryConditionType ConvertConditionNodeType(UnaryConditionNodeType nodeType)
        {
            // Not is the only unary type mapped; every other value throws.
            switch (nodeType)
            {
                case UnaryConditionNodeType.Not:
                    return UnaryConditionType.Not;

                default:
                    throw new NotSupportedException("Unknown node type");
            }
        }

        private static BinaryConditionType ConvertConditionNodeType(BinaryConditionNodeType nodeType)
        {
            // Only And and Or are mapped; any other value throws.
            switch (nodeType)
            {
                case BinaryConditionNodeType.And:
                    return BinaryConditionType.And;

                case BinaryConditionNodeType.Or:
                    return BinaryConditionType.Or;

                default:
                    throw new NotSupportedException("Unknown node type");
            }
        }
    }
}
