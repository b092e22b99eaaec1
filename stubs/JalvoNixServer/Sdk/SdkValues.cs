// Part of the stand-in for the analysis server: the values of the SDK services. Rows travel as
// invariant text (as the SDK's ConvertExpression writes them); here they are read by the
// attribute's FormatDataType, compared with the typed values of a condition, and written back.
using System;
using System.Data;
using System.Globalization;
using System.Numerics;
using JalvoNix.Infrastructure.Common;

namespace JalvoNixServer.Sdk
{
    internal static class SdkValues
    {
        private static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

        /// <summary>
        /// The typed value of a text: null for an empty text (a string stays a string); a text the
        /// type cannot read throws a FormatException.
        /// </summary>
        public static object Parse(FormatDataType type, string text)
        {
            if (type == FormatDataType.String)
                return text ?? string.Empty;
            if (string.IsNullOrEmpty(text))
                return null;
            switch (type)
            {
                case FormatDataType.Boolean: return bool.Parse(text);
                case FormatDataType.Byte: return byte.Parse(text, NumberStyles.Integer, Invariant);
                case FormatDataType.Sbyte: return sbyte.Parse(text, NumberStyles.Integer, Invariant);
                case FormatDataType.Short: return short.Parse(text, NumberStyles.Integer, Invariant);
                case FormatDataType.Ushort: return ushort.Parse(text, NumberStyles.Integer, Invariant);
                case FormatDataType.Integer: return int.Parse(text, NumberStyles.Integer, Invariant);
                case FormatDataType.Uinteger: return uint.Parse(text, NumberStyles.Integer, Invariant);
                case FormatDataType.Long: return long.Parse(text, NumberStyles.Integer, Invariant);
                case FormatDataType.Ulong: return ulong.Parse(text, NumberStyles.Integer, Invariant);
                case FormatDataType.BigInteger: return BigInteger.Parse(text, NumberStyles.Integer, Invariant);
                case FormatDataType.Single: return float.Parse(text, NumberStyles.Float, Invariant);
                case FormatDataType.Double: return double.Parse(text, NumberStyles.Float, Invariant);
                case FormatDataType.Decimal: return decimal.Parse(text, NumberStyles.Float, Invariant);
                case FormatDataType.Date:
                case FormatDataType.Time:
                case FormatDataType.DateAndTime: return DateTime.Parse(text, Invariant);
                case FormatDataType.TimeSpan: return TimeSpan.Parse(text, Invariant);
                default: throw new NotSupportedException("Unknown data type " + type + ".");
            }
        }

        public static bool CanParse(FormatDataType type, string text)
        {
            try
            {
                Parse(type, text);
                return true;
            }
            catch (FormatException)
            {
                return false;
            }
            catch (OverflowException)
            {
                return false;
            }
        }

        /// <summary>
        /// The value as a client reads it from an object row: a big integer, which no serializer
        /// of the channel knows, goes as its text.
        /// </summary>
        public static object ToObject(FormatDataType type, string text)
        {
            object value = Parse(type, text);
            return value is BigInteger ? text : value;
        }

        /// <summary>The invariant text of a value, as the SDK writes it.</summary>
        public static string ToText(object value)
        {
            if (value == null)
                return string.Empty;
            if (value is bool)
                return (bool)value ? "true" : "false";
            if (value is double && double.IsNaN((double)value) || value is float && float.IsNaN((float)value))
                return string.Empty;
            if (value is DateTime)
                return ((DateTime)value).ToString("G", Invariant);
            if (value is TimeSpan)
                return ((TimeSpan)value).ToString("g", Invariant);
            if (value is double || value is float || value is decimal)
                return ((IFormattable)value).ToString("g", Invariant);
            var formattable = value as IFormattable;
            return formattable != null ? formattable.ToString(null, Invariant) : value.ToString();
        }

        /// <summary>
        /// The text a user sees: the value written with the attribute's pattern and culture, or
        /// the stored text when the attribute has no pattern.
        /// </summary>
        public static string Display(FormatDataType type, string pattern, string cultureName, string text)
        {
            if (string.IsNullOrEmpty(pattern))
                return text;
            var formattable = Parse(type, text) as IFormattable;
            if (formattable == null)
                return text;
            CultureInfo culture = string.IsNullOrEmpty(cultureName) ? Invariant : CultureInfo.GetCultureInfo(cultureName);
            return formattable.ToString(pattern, culture);
        }

        /// <summary>
        /// The value in the domain it is compared in: whole numbers as decimal, floating point as
        /// double, dates as DateTime, time spans, booleans, everything else as invariant text.
        /// </summary>
        public static IComparable Comparable(FormatDataType type, object value)
        {
            if (value == null)
                return null;
            switch (type)
            {
                case FormatDataType.String:
                    return Convert.ToString(value, Invariant);
                case FormatDataType.Boolean:
                    return Convert.ToBoolean(value, Invariant);
                case FormatDataType.Single:
                case FormatDataType.Double:
                    return Convert.ToDouble(value, Invariant);
                case FormatDataType.Date:
                case FormatDataType.Time:
                case FormatDataType.DateAndTime:
                    return value is string ? DateTime.Parse((string)value, Invariant) : Convert.ToDateTime(value, Invariant);
                case FormatDataType.TimeSpan:
                    return value is string ? TimeSpan.Parse((string)value, Invariant) : (TimeSpan)value;
                case FormatDataType.BigInteger:
                    return value is BigInteger ? (BigInteger)value : BigInteger.Parse(Convert.ToString(value, Invariant), Invariant);
                default:
                    return Convert.ToDecimal(value, Invariant);
            }
        }

        public static int Compare(IComparable left, IComparable right)
        {
            var text = left as string;
            return text != null ? string.CompareOrdinal(text, (string)right) : left.CompareTo(right);
        }

        /// <summary>A literal of a formula: numbers invariant, text quoted, dates between #.</summary>
        public static string FormulaLiteral(FormatDataType type, string text)
        {
            object value = Parse(type, text);
            if (value == null)
                return "NULL";
            if (value is string)
                return "'" + ((string)value).Replace("'", "''") + "'";
            if (value is DateTime)
                return "#" + ((DateTime)value).ToString("MM/dd/yyyy HH:mm:ss", Invariant) + "#";
            return ToText(value);
        }

        /// <summary>Evaluates a formula whose attribute references are already replaced by literals.</summary>
        public static string Compute(string expression)
        {
            using (var table = new DataTable { Locale = Invariant })
            {
                object value = table.Compute(expression, null);
                return value == DBNull.Value ? string.Empty : ToText(value);
            }
        }
    }
}
