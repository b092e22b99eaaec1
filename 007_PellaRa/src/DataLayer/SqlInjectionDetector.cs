/*
 * Checks SQL text and user filter values before use: keyword detection runs regular expressions
 * over the lowercased text, and filter checks scan characters allowed for a column's data type.
 * IsValidFilter dispatches to the per-type checks. Every method is static and stateless, and each
 * regex is built fresh on each call.
 */
using PrinoNex;
using System;
using System.Linq;

namespace PellaRa.DataLayer
{
    public static class SqlInjectionDetector
    {
        /// <summary>
        /// Both patterns are matched against lowercased input, so keywords are found in any letter
        /// case; the \b boundaries mean "updated" or "drops" do not match, while "update" standing
        /// alone anywhere in a statement does.
        /// </summary>
        internal static string s_strRegExNonQuerySqlStatement = @"\b(insert|update|delete|drop|create|alter|replace|exec|revoke|call|rename|declare|grant|truncate|if)\b";
        internal static string s_strRegExSqlStatementContainsSelect = @"\b(select)\b";

        public static bool IsNonQuerySqlStatement(string _strSql)
        {
            System.Text.RegularExpressions.Regex regexSearchForNonQueryOperationsWithWordBoundaries = new System.Text.RegularExpressions.Regex(s_strRegExNonQuerySqlStatement);

            return regexSearchForNonQueryOperationsWithWordBoundaries.IsMatch(_strSql.ToLower());
        }

        public static bool SqlStatementContainsSelect(string _strSql)
        {
            System.Text.RegularExpressions.Regex regexSearchForSelectWithWordBoundaries = new System.Text.RegularExpressions.Regex(s_strRegExSqlStatementContainsSelect);

            return regexSearchForSelectWithWordBoundaries.IsMatch(_strSql.ToLower());
        }

        /// <summary>
        /// Returns false on the first forbidden character found, and true for an empty string; a
        /// null value throws when IndexOf is called on it.
        /// </summary>
        public static bool IsValidAliasName(string _strValue)
        {
            char[] aForbiddenChars = { '\'', '"', ';', '(', ')', '[', ']', ',', '`', '#', '$', '|', '&', '-', '{', '}', '<', '>', '*', '/', '.', ':', '\\', '`', '´', '=', '%', '!', '+', '~', '?', '@' };

            foreach(char c in aForbiddenChars)
            {
                if (_strValue.IndexOf(c) >= 0)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The sense is inverted compared with IsValidAliasName: true means a listed character was
        /// found. The list has no comma or dot, so "a.b" or "1,5" return false here, while
        /// IsValidAliasName rejects both.
        /// </summary>
        public static bool CheckForInvalidChars(string _strValue)
        {
            char[] aInvalidChars = { '\'', '"', ';', '(', ')', '[', ']', '`', '#', '$', '|', '&', '-', '{', '}', '<', '>', '*', '/', ':', '\\', '`', '´', '=', '%', '!', '+', '~', '?', '@' };

            foreach (char c in aInvalidChars)
            {
                if (_strValue.IndexOf(c) >= 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Only the character set is checked, not the order, so "1e5" and "--" both pass; an empty
        /// string passes because All is true on an empty sequence.
        /// </summary>
        public static bool IsValidNumericFilter(string s)
        {
            string validChars = ".,+-eE";
            return s.All(x => Char.IsDigit(x) || Char.IsWhiteSpace(x) || validChars.Contains(x));
        }

        /// <summary>
        /// The pattern is anchored, so only a whole value of 0, 1, true or false passes, in any
        /// letter case.
        /// </summary>
        public static bool IsValidBooleanFilter(string s)
        {
            System.Text.RegularExpressions.Regex regexSearchForValidBooleanChars = new System.Text.RegularExpressions.Regex("^(0|1|true|false)$", 
                System.Text.RegularExpressions.RegexOptions.IgnoreCase
            );

            return regexSearchForValidBooleanChars.IsMatch(s);
        }

        /// <summary>
        /// Date and time values get only the quote check of IsValidTextFilter.
        /// </summary>
        public static bool IsValidDateTimeFilter(string s)
        {
            return IsValidTextFilter(s);
        }

        public static bool IsValidTextFilter(string s)
        {
            // Rejects only single and double quotes; every other character is accepted.
            string invalidChars = "'\"";
            return s.All(x => !invalidChars.Contains(x));
        }

        /// <summary>
        /// Byte array, object and DBNull columns can never take a filter. An enum value not listed
        /// here throws.
        /// </summary>
        internal static bool IsValidFilter(ColumnDataType datatype, string value)
        {
            // Example: an Int32 column with "12; drop" goes to IsValidNumericFilter, where ';' and
            // the letters fail the character test, so the result is false.
            switch (datatype)
            {
                case ColumnDataType.Int8:
                case ColumnDataType.Int16:
                case ColumnDataType.Int64:
                case ColumnDataType.Int32:
                case ColumnDataType.Decimal:
                    return SqlInjectionDetector.IsValidNumericFilter(value);

                case ColumnDataType.String:
                case ColumnDataType.Float:
                case ColumnDataType.Double:
                    return SqlInjectionDetector.IsValidTextFilter(value);

                case ColumnDataType.DateTime:
                case ColumnDataType.Time:
                case ColumnDataType.Date:
                    return SqlInjectionDetector.IsValidTextFilter(value);

                case ColumnDataType.Boolean:
                    return SqlInjectionDetector.IsValidBooleanFilter(value);

                case ColumnDataType.ByteArray:
                case ColumnDataType.Object:
                case ColumnDataType.DBNull:
                    return false;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
