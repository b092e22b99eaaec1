/*
 * Builds an expression-tree call to AssignTo closed over the left operand's type; left is passed
 * by ref and receives right, so left must be assignable and right of the same type.
 */
using System.Linq.Expressions;
using System.Reflection;

namespace JalvoNix.SDK.Core.Internal
{
    public static class AssignmentExpression
    {
        public static Expression Create(Expression left, Expression right)
        {
            MethodInfo mi = typeof(AssignmentExpression).GetMethod("AssignTo", BindingFlags.Public | BindingFlags.Static);
            MethodInfo generic = mi.MakeGenericMethod(left.Type);

            return Expression.Call(null, generic, left, right);
        }

        public static void AssignTo<T>(ref T left, T right)
        {
            left = right;
        }
    }
}
