/*
 * Builds expression-tree calls that read or write one entry of a non-generic dictionary as text.
 * The key is fixed as an object constant when the expression is built, and the item type is chosen
 * at run time.
 */
using System;
using System.Collections;
using System.Linq.Expressions;
using System.Reflection;

namespace JalvoNix.SDK.Core.Internal
{
    public static class DictionaryExpression
    {
        public static Expression CreateGetItemExpression(Expression dictionary, object key, Type itemType)
        {
            MethodInfo mi = typeof(DictionaryExpression).GetMethod("GetItem", BindingFlags.Public | BindingFlags.Static);
            MethodInfo generic = mi.MakeGenericMethod(itemType);

            return Expression.Call(null, generic, dictionary, Expression.Constant(key, typeof(object)));
        }
        public static Expression CreateSetItemExpression(Expression dictionary, object key, Expression value, Type itemType)
        {
            MethodInfo mi = typeof(DictionaryExpression).GetMethod("SetItem", BindingFlags.Public | BindingFlags.Static);
            MethodInfo generic = mi.MakeGenericMethod(itemType);

            return Expression.Call(null, generic, dictionary, Expression.Constant(key, typeof(object)), value);
        }

        public static string GetItem<T>(IDictionary dictionary, object key)
        {
            object value = dictionary[key];
            // The cast unboxes, so the stored object must be exactly T or the call throws
            // InvalidCastException.
            T typedValue = (T)value;
            return ConvertExpression.ConvertValueToString(typedValue);
        }

        public static void SetItem<T>(IDictionary dictionary, object key, string stringValue)
        {
            // The text is parsed as T before storing, so the entry holds a boxed T rather than the
            // string.
            object value = ConvertExpression.ConvertStringToValue<T>(stringValue);
            dictionary[key] = value;
        }
    }
}
