/*
 * Turns DataSet rows into Record values and finds root tables. Row conversion reads only columns
 * whose ColumnMapping is not Hidden, in column order, and turns DBNull into null. GetRootTable
 * takes the first of GetRootTables, which rests on IsRelationRecursive.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace PrinoNex.Implementation.Xml
{
    public static class DataSetExtensions
    {
        /// <summary>
        /// Casts the rows to DataRow and converts them lazily, one Record per row, when the result
        /// is iterated.
        /// </summary>
        public static IEnumerable<Record> ToRecords(this DataRowCollection rows)
        {
            return rows.OfType<DataRow>().ToRecords();
        }

        public static IEnumerable<Record> ToRecords(this IEnumerable<DataRow> rows)
        {
            foreach (DataRow row in rows)
            {
                var record = new Record();
                record.AddRange(row.GetVisibleItemArray());
                yield return record;
            }
        }

        public static Record ToRecord(this DataRow row)
        {
            var record = new Record();
            record.AddRange(row.GetVisibleItemArray());                
            return record;
        }

        /// <summary>
        /// The list holds one entry per visible column, so its positions match GetVisibleColumns,
        /// not the table's full column order.
        /// </summary>
        public static List<object> GetVisibleItemArray(this DataRow row)
        {
            var dataVaues = new List<object>();
            foreach (var col in row.Table.GetVisibleColumns())
            {
                var val = row[col];

                if (val == DBNull.Value)
                {
                    dataVaues.Add(null);
                }
                else
                {
                    dataVaues.Add(val);
                }
            }
            return dataVaues;
        }

        public static IEnumerable<DataColumn> GetVisibleColumns(this DataTable table)
        {
            foreach (DataColumn column in table.Columns)
            {
                if (column.ColumnMapping != MappingType.Hidden)
                {
                    yield return column;
                }
            }
        }

        /// <summary>
        /// Gets the root tables of a DataSet. A data table is treated as root table when it has recursive relations or no relation at all.
        /// </summary>
        public static IEnumerable<DataTable> GetRootTables(this DataSet dataSet)
        {
            foreach (DataTable table in dataSet.Tables)
            {
                // A self-relation also counts among the table's ParentRelations. Without this
                // first test, a table related to itself would never count as a root.
                if (table.ChildRelations.OfType<DataRelation>().Any(IsRelationRecursive))
                {
                    yield return table;
                }
                if (table.ParentRelations.Count == 0)
                {
                    yield return table;
                }
            }
        }

        /// <summary>
        /// Whether a relation is recursive. This is true when the parent table and the child table are the same.
        /// </summary>
        public static bool IsRelationRecursive(this DataRelation rel)
        {
            return rel.ParentTable == rel.ChildTable;
        }

        public static IEnumerable<DataRelation> GetRecursiveRelations(this DataSet ds)
        {
            return ds.Relations.OfType<DataRelation>().Where(IsRelationRecursive);
        }

        /// <summary>
        /// Returns the first root in DataSet.Tables order, or null when no table qualifies.
        /// </summary>
        public static DataTable GetRootTable(this DataSet ds)
        {
            var roots = ds.GetRootTables();
            return roots.FirstOrDefault();
        }
    }
}
