/*
 * Converts values to and from invariant-culture strings, and builds expression-tree calls to those
 * converters for a type chosen at run time. The two directions pair up for several types: empty
 * text stands for NaN, bool is written in lower case, and integers, dates and time spans use fixed
 * invariant formats that the parse side reads back.
 */
using System;
using System.Globalization;
using System.Linq.Expressions;
using System.Numerics;
using System.Reflection;

namespace JalvoNix.SDK.Core.Internal
{
    public static class ConvertExpression
    {
        public static Expression CreateStringToValueExpression(Expression value, Type conversionType)
        {
            MethodInfo mInfo = typeof (ConvertExpression).GetMethod("ConvertStringToValue", BindingFlags.Public | BindingFlags.Static);
            // The method is closed over conversionType at run time, so the value expression must
            // be a string and the call returns conversionType.
            MethodInfo mInfoWithType = mInfo.MakeGenericMethod(conversionType);
            return Expression.Call(null, mInfoWithType, value);
        }
        public static Expression CreateValueToStringExpression(Expression value, Type conversionType)
        {
            MethodInfo mInfo = typeof(ConvertExpression).GetMethod("ConvertValueToString", BindingFlags.Public | BindingFlags.Static);
            // Here the value expression must already be of conversionType, and the call yields a
            // string.
            MethodInfo mInfoWithType = mInfo.MakeGenericMethod(conversionType);
            return Expression.Call(null, mInfoWithType, value);
        }

        public static TValue ConvertStringToValue<TValue>(string value)
        {
            if (typeof(TValue) == typeof(TimeSpan))
            {
                TimeSpan result;
                if (TimeSpan.TryParse(value, CultureInfo.InvariantCulture, out result)) return (TValue)(object)result;
                // Unparsable text yields TimeSpan.Zero instead of throwing; a failed DateTime
                // parse likewise falls back to a fixed date.
                return (TValue)(object)TimeSpan.Zero;
            }
            if (typeof(TValue) == typeof(DateTime))
            {
                DateTime result;
                if (DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out result)) return (TValue)(object)result;
                return (TValue)(object)new DateTime(2000, 1, 1);
            }
            if (typeof(TValue) == typeof(double) && value == "") return (TValue)(object)double.NaN;
            if (typeof(TValue) == typeof(float) && value == "") return (TValue)(object)float.NaN;
            // Unlike the branches above, invalid BigInteger text throws, as does
            // Convert.ChangeType below for text it cannot parse.
            if (typeof(TValue) == typeof(BigInteger)) return (TValue)(object)BigInteger.Parse(value, CultureInfo.InvariantCulture);
            return (TValue)Convert.ChangeType(value, typeof(TValue), CultureInfo.InvariantCulture);
        }

        public static string ConvertValueToString<TValue>(TValue value)
        {
            if (value == null) return string.Empty;
            if (value is string) return value.ToString();
            // Written in lower case because bool's own ToString gives True or False.
            if (value is bool) return (value as bool?).Value ? "true" : "false";
            IFormattable formattable = value as IFormattable;
            if (formattable != null)
            {
                // D gives plain digits with a leading minus and no group separators: -1234 becomes
                // "-1234".
                if (value is byte || value is sbyte ||
                    value is short || value is ushort ||
                    value is int || value is uint ||
                    value is long || value is ulong ||
                    value is BigInteger) return formattable.ToString("D", CultureInfo.InvariantCulture);
                if (value is double)
                {
                    // NaN becomes an empty string, which ConvertStringToValue turns back into NaN.
                    if (double.IsNaN((double)(object)formattable)) return "";
                    return formattable.ToString("g", CultureInfo.InvariantCulture);
                }
                if (value is float)
                {
                    if (float.IsNaN((float)(object)formattable)) return "";
                    return formattable.ToString("g", CultureInfo.InvariantCulture);
                }
                if (value is decimal) return formattable.ToString("g", CultureInfo.InvariantCulture);
                if (value is DateTime) return formattable.ToString("G", CultureInfo.InvariantCulture);
                if (value is TimeSpan) return formattable.ToString("g", CultureInfo.InvariantCulture);
                // Other formattable values, such as enums, use their default format; an enum gives
                // its member name.
                return formattable.ToString(null, CultureInfo.InvariantCulture);
            }
            return value.ToString();
        }
    }
}
