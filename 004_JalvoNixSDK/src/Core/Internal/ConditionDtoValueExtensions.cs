using System;
using System.Linq;
using System.Reflection;
using JalvoNix.Infrastructure.Expressions;
using JalvoNix.SDK.Core.Conditions;

namespace JalvoNix.SDK.Core.Internal
{
    /// <summary>
    /// Creates a <see cref="ConditionDto"/> from a <see cref="ValueConditionNode"/>.
    /// </summary>
    public static class ConditionDtoValueExtensions
    {
        #region " Methods "

        /// <summary>
        /// Creates a <see cref="ConditionDto"/> based on the given <see cref="ValueConditionNode"/> and returns it.
        /// </summary>
        /// <param name="conditionNode">A <see cref="ValueConditionNode"/>.</param>
        /// <exception cref="NotSupportedException">When the given node depth is invalid to build a condition DTO.</exception>
        /// <returns>A <see cref="ConditionDto"/>.</returns>
        public static ConditionDto ToConditionDto(this ValueConditionNode conditionNode)
        {
            // The tree is converted recursively, so the call depth grows with the nesting depth of
            // the condition. A null node fails at GetType with a NullReferenceException.
            return CreateConditionDtoInternal(conditionNode);
        }

        /// <summary>
        /// Creates a <see cref="ConditionDto"/> from a generic <see cref="ValueConditionNode"/> and returns it.
        /// </summary>
        /// <typeparam name="T">The type of the value in the condition node.</typeparam>
        /// <param name="conditionNode">A <see cref="ValueConditionNode"/>.</param>
        /// <exception cref="NotSupportedException">When the given condition node is not a supported one.</exception>
        /// <returns>A <see cref="ConditionDto"/>.</returns>
        public static ConditionDto CreateConditionDtoFromGenericNode<T>(this ValueConditionNode conditionNode)
        {
            // The cast only succeeds when T is exactly the node's type argument. This holds when T
            // comes from CreateConditionDtoInternal, which reads it from the runtime type.
            var booleanOperatorNode = conditionNode as BooleanOperationValueConditionNode<T>;
            if (booleanOperatorNode != null)
            {
                return ToConditionDto(booleanOperatorNode);
            }

            // This exception is raised when a caller supplies a T that does not match the node.
            // When this method is reached through reflection, Invoke wraps the exception in a
            // TargetInvocationException.
            throw new NotSupportedException("Type of condition node is not supported");
        }

        private static ConditionDto CreateConditionDtoInternal(ValueConditionNode conditionNode)
        {
            // needed to find out the real generic types arguments, because the generic type is a ValueConditionNode
            Type conditionNodeType = conditionNode.GetType();
            // The only generic node types handled are BooleanOperationValueConditionNode<T>, which
            // have a single type argument. Unary and binary nodes are non-generic and return an
            // empty array here.
            Type[] genericTypes = conditionNodeType.GetGenericArguments();

            if (genericTypes.Any())
            {
                // we need to pass the right generic argument with the parameter NODE_TYPE
                // thats is important, because we need to deal with all classes nature
                // but when we call the CreateConditionDtoFromGenericNode<EXPRESSION_TYPE> with the ValueConditionNode.
                // Thats means, we lost the generic type that is needed for the dynamic generic method invocation to work.
                Type genericType = genericTypes.First();
                // The method is looked up by name, so renaming CreateConditionDtoFromGenericNode
                // or making it non-public makes GetMethod return null and the next line fail.
                MethodInfo conditionDtoMethod = typeof(ConditionDtoValueExtensions).GetMethod("CreateConditionDtoFromGenericNode", BindingFlags.Static | BindingFlags.Public);
                // For an In node the type argument is an array type, for example int[] from In(1,
                // 2, 3). The method is closed over int[], not int.
                MethodInfo conditionDtoGenericMethod = conditionDtoMethod.MakeGenericMethod((Type)genericType);

                // Any exception thrown inside the invoked method arrives wrapped in a
                // TargetInvocationException rather than as itself.
                object dto = conditionDtoGenericMethod.Invoke(null, new object[] { conditionNode });

                return (ConditionDto)dto;
            }
            // Non-generic nodes are the And/Or/Not combinators, which are handled by recursing
            // into their children.
            return CreateConditionDtoFromNonGenericNode(conditionNode);
        }

        private static ConditionDto CreateConditionDtoFromNonGenericNode(ValueConditionNode conditionNode)
        {
            var unaryConditionNode = conditionNode as UnaryValueConditionNode;
            if (unaryConditionNode != null)
            {
                // This is tested before the binary case, but the two types are distinct, so the
                // order does not change the result.
                return ToConditionDto(unaryConditionNode);
            }

            var binaryConditionNode = conditionNode as BinaryValueConditionNode;
            if (binaryConditionNode != null)
            {
                return ToConditionDto(binaryConditionNode);
            }

            // Any other ValueConditionNode subclass without a type argument ends up here.
            throw new NotSupportedException("Type of condition node is not supported");
        }

        private static ConditionDto ToConditionDto(UnaryValueConditionNode conditionNode)
        {
            var unaryCondition = new UnaryConditionDto
            {
                Type = ConvertConditionNodeType(conditionNode.Type),
                Child = CreateConditionDtoInternal(conditionNode.Child)
            };
            return unaryCondition;
        }

        private static ConditionDto ToConditionDto(BinaryValueConditionNode conditionNode)
        {
            var binaryCondition = new BinaryConditionDto
            {
                Type = ConvertConditionNodeType(conditionNode.Type),
                Left = CreateConditionDtoInternal(conditionNode.Left),
                Right = CreateConditionDtoInternal(conditionNode.Right)
            };
            return binaryCondition;
        }

        private static ConditionDto ToConditionDto<T>(BooleanOperationValueConditionNode<T> conditionNode)
        {
            var booleanOperationCondition = new BooleanOperationConditionDto
            {
                AttributeKey = conditionNode.AttributeKey,
                Type = ConvertConditionNodeType(conditionNode.Type),
                Value = conditionNode.Value
            };

            return booleanOperationCondition;
        }

        private static BooleanOperationConditionType ConvertConditionNodeType(BooleanOperationConditionNodeType nodeType)
        {
            // The node operations map one to one onto the DTO operations. A new node operation
            // needs a case here, or converting it throws NotSupportedException.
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
            // Not is the only unary operation, and any other value is rejected.
            if (nodeType == UnaryConditionNodeType.Not)
            {
                return UnaryConditionType.Not;
            }

            throw new NotSupportedException("Unknown node type");
        }

        private static BinaryConditionType ConvertConditionNodeType(BinaryConditionNodeType nodeType)
        {
            // Only And and Or are mapped, and any other value is rejected.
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

        #endregion
    }
}
