/*
 * Translates .NET column types into the generic ColumnDataType values and builds ColumnInfo lists
 * from DataColumn collections. Both CreateColumnInfos overloads pass each column's DataType
 * through MapDotnetTypeToColumnDataType, so that method alone decides the type they record. The
 * lists are appended to, never cleared, so new entries follow whatever the caller's list already
 * holds.
 */
namespace PrinoNex.Implementation
{
    using System;
    using System.Collections.Generic;
    using System.Data;

    using Newtonsoft.Json;

    /// <summary>
    /// Helper for mapping data types etc.
    /// </summary>
    public static class Helper
    {
        /// <summary>
        /// Maps Dotnet types to generic column data types.
        /// </summary>
        /// <param name="dotnetType">That dotnet type.</param>
        public static ColumnDataType MapDotnetTypeToColumnDataType(Type dotnetType)
        {
            // Exact Type equality is used, so nullable forms such as int? and any unlisted type
            // match no branch and fall through to Object. A null argument also matches nothing and
            // gives Object.
            if (dotnetType == typeof(int))
            {
                return ColumnDataType.Int32;                
            }
            else if (dotnetType == typeof(long))
            {
                return ColumnDataType.Int64;
            }
            else if (dotnetType == typeof(short))
            {
                return ColumnDataType.Int16;
            }
            else if (dotnetType == typeof(byte))
            {
                return ColumnDataType.Int8;
            }
            else if (dotnetType == typeof(uint))
            {
                // Unsigned types go to a wider signed kind: uint to Int64 and ushort to Int32, so
                // their full ranges fit. ulong also maps to Int64.
                return ColumnDataType.Int64;
            }
            else if (dotnetType == typeof(ulong))
            {
                return ColumnDataType.Int64;
            }
            else if (dotnetType == typeof(ushort))
            {
                return ColumnDataType.Int32;
            }
            else if (dotnetType == typeof(char))
            {
                // A single char is treated as a string column.
                return ColumnDataType.String;
            }
            else if (dotnetType == typeof(string))
            {
                return ColumnDataType.String;
            }
            else if (dotnetType == typeof(Guid))
            {
                return ColumnDataType.Guid;
            }
            else if (dotnetType == typeof(DateTime))
            {
                return ColumnDataType.DateTime;
            }
            else if (dotnetType == typeof(TimeSpan))
            {
                return ColumnDataType.Time;
            }
            else if (dotnetType == typeof(double))
            {
                return ColumnDataType.Double;
            }
            else if (dotnetType == typeof(float))
            {
                return ColumnDataType.Float;
            }
            else if (dotnetType == typeof(decimal))
            {
                return ColumnDataType.Decimal;
            }
            else if (dotnetType == typeof(bool))
            {
                return ColumnDataType.Boolean;
            }
            else if (dotnetType == typeof(DBNull))
            {
                return ColumnDataType.DBNull;
            }
            else if (dotnetType == typeof(byte[]))
            {
                return ColumnDataType.ByteArray;
            }

            var defaultType = ColumnDataType.Object;

            return defaultType;
        }

        /// <summary>
        /// Appends one ColumnInfo per column in list order, named from the DataColumn's own
        /// ColumnName.
        /// </summary>
        internal static void CreateColumnInfos(List<ColumnInfo> columnInfos, List<DataColumn> dataColumns)
        {
            foreach (DataColumn dataColumn in dataColumns)
            {
                var columnInfo = new ColumnInfo();
                columnInfo.ColumnName = dataColumn.ColumnName;
                columnInfo.DataType = Helper.MapDotnetTypeToColumnDataType(dataColumn.DataType);
                columnInfos.Add(columnInfo);
            }
        }

        /// <summary>
        /// In this overload the dictionary key becomes the column name, not the DataColumn's
        /// ColumnName, and entries follow the dictionary's enumeration order.
        /// </summary>
        internal static void CreateColumnInfos(List<ColumnInfo> columnInfos, Dictionary<string, DataColumn> dataColumns)
        {
            foreach (var kv in dataColumns)
            {
                var columnInfo = new ColumnInfo();
                columnInfo.ColumnName = kv.Key;
                columnInfo.DataType = Helper.MapDotnetTypeToColumnDataType(kv.Value.DataType);
                columnInfos.Add(columnInfo);
            }
        }
    }
}
