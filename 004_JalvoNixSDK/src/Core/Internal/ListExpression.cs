/*
 * Builds expression-tree calls that read or write one element of a non-generic list as text. The
 * index is fixed as a constant when the expression is built, and the element type is chosen at run
 * time.
 */
using System;
using System.Collections;
using System.Linq.Expressions;
using System.Reflection;


namespace JalvoNix.SDK.Core.Internal
{
    public static class ListExpression
    {
        public static Expression CreateGetItemExpression(Expression list, int index, Type itemType)
        {
            MethodInfo mi = typeof(ListExpression).GetMethod("GetItem", BindingFlags.Public | BindingFlags.Static);
            MethodInfo generic = mi.MakeGenericMethod(itemType);

            return Expression.Call(null, generic, list, Expression.Constant(index));
        }
        public static Expression CreateSetItemExpression(Expression list, int index, Expression value, Type itemType)
        {
            MethodInfo mi = typeof(ListExpression).GetMethod("SetItem", BindingFlags.Public | BindingFlags.Static);
            MethodInfo generic = mi.MakeGenericMethod(itemType);

            return Expression.Call(null, generic, list, Expression.Constant(index), value);
        }

        public static string GetItem<T>(IList list, int index)
        {
            object value = list[index];
            // The cast unboxes, so the stored element must be exactly T, or InvalidCastException
            // is thrown.
            T typedValue = (T)value;
            return ConvertExpression.ConvertValueToString(typedValue);
        }

        public static void SetItem<T>(IList list, int index, string stringValue)
        {
            // The text is parsed as T first, so the list receives a boxed T, and any parse
            // exception is thrown before the list changes.
            object value = ConvertExpression.ConvertStringToValue<T>(stringValue);
            list[index] = value;
        }
    }
}
