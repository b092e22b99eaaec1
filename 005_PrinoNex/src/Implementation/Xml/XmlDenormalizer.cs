/*
 * Flattens a DataSet read from nested XML into its root table, so that fields of nested elements
 * become root columns. Each relation is tagged 1:1 or 1:N through the ExtendedProperties entry
 * "Is1To1". Tags come from the data when detection is on, and a missing tag counts as 1:N.
 * DenormalizeDataSet first gives every column a unique name, then merges child tables into their
 * parents depth first. A 1:1 child fills its parent row from the first child row, while a 1:N
 * child adds copies of the parent row for extra child rows. Each relation is merged at most once
 * per instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using IxroTo;

namespace PrinoNex.Implementation.Xml
{
    public class XmlDenormalizer
    {
        private readonly DataSet _dataSet;
        private XDocument _xmlSchema;
        private List<DataRelation> _visitedDataRelations = new List<DataRelation>();

        /// <summary>
        /// EnforceConstraints is turned off so parent rows can be added and changed without key or
        /// relation checks throwing. With identify1To1Relations set, the tags are computed from the
        /// data here, before any merging.
        /// </summary>
        public XmlDenormalizer(DataSet dataSet, bool identify1To1Relations = false)
        {
            _dataSet = dataSet;
            dataSet.EnforceConstraints = false;
            var schema = _dataSet.GetXmlSchema();
            _xmlSchema = XDocument.Parse(schema);
            Identify1To1Relations = identify1To1Relations;
            if (Identify1To1Relations)
            {
                MarkIs1To1RelationByData(_dataSet.Relations);
            }
        }

        public bool Identify1To1Relations { get; }
        public bool CleanTablesAfterDenormalization { get; set; }

        /// <summary>
        /// Column names are made unique in every case, but rows are merged only when there is
        /// exactly one root table; zero or several root tables leave the rows as they are.
        /// </summary>
        public void DenormalizeDataSet()
        {
            var tables = _dataSet.GetRootTables().ToList();
            MakeColumnsUnique(_dataSet);
            if (tables.Count == 0)
            {
                return;
            }

            if (tables.Count == 1)
            {
                DenormalizeTable(tables[0]);
            }
        }

        /// <summary>
        /// Renames every column to its key from GetUniqueColumns, so same-named columns from
        /// different tables do not clash when copied into the root.
        /// </summary>
        private void MakeColumnsUnique(DataSet ds)
        {
            foreach (var col in GetUniqueColumns(ds))
            {
                // Set column names to avoid duplicated column names
                col.Value.ColumnName = col.Key;
            }
        }

        /// <summary>
        /// Walks from the root table through its child relations and returns each column under a
        /// unique key.
        /// </summary>
        public static Dictionary<string, DataColumn> GetUniqueColumns(DataSet ds, bool identify1To1Releations = false)
        {
            var uniqueColumns = new Dictionary<string, DataColumn>();
            if (identify1To1Releations)
            {
                MarkIs1To1RelationByData(ds.Relations);
            }

            GetColumnsUniqueRecursive(ds.GetRootTable(), uniqueColumns);
            return uniqueColumns;
        }
        public static Dictionary<string, DataColumn> GetUniqueVisibleColumns(DataSet ds, bool identify1To1Releations = false)
        {
            var uniqueColumns = GetUniqueColumns(ds, identify1To1Releations);
            var visibleColumns = uniqueColumns.Where(x => x.Value.ColumnMapping != MappingType.Hidden).ToDictionary(x => x.Key, y => y.Value);
            return visibleColumns;
        }

        /// <summary>
        /// Keys each column by its XML-decoded name. On a clash the table name is added as a
        /// prefix, repeatedly, so "id" in table "item" becomes "item_id" and then "item_item_id".
        /// The relation's child key columns are skipped. 1:1 children are visited before 1:N
        /// children, so their columns get the plain names first.
        /// </summary>
        private static void GetColumnsUniqueRecursive(
            DataTable table,
            IDictionary<string, DataColumn> allColumns,
            DataRelation relation = null)
        {
            foreach (DataColumn column in table.Columns)
            {
                if (relation != null && relation.ChildColumns.Contains(column))
                {
                    continue;
                }

                var columnName = XmlConvert.DecodeName(column.ColumnName);
                while (allColumns.ContainsKey(columnName))
                {
                    columnName = table.TableName + "_" + columnName;
                }

                allColumns.Add(columnName, column);
            }


            var childRelations = table.ChildRelations.OfType<DataRelation>().ToList();
            var relations1To1 = childRelations.Where(x => Is1To1Relation(x)).ToList();
            var relations1ToN = childRelations.Except(relations1To1).ToList();

            foreach (var relation1To1 in relations1To1)
            {
                GetColumnsUniqueRecursive(relation1To1.ChildTable, allColumns, relation1To1);
            }

            foreach (var relation1ToN in relations1ToN)
            {
                GetColumnsUniqueRecursive(relation1ToN.ChildTable, allColumns, relation1ToN);
            }
        }

        /// <summary>
        /// Child key columns are left out so the parent does not gain a second copy of the link.
        /// </summary>
        private void CopyColumns(DataRelation relation, DataTable parentTable, DataTable childTable)
        {
            // Copy all columns to the parent table from the child table.
            foreach (DataColumn childColumn in childTable.Columns)
            {
                if (relation.ChildColumns.Contains(childColumn))
                {
                    continue;
                }

                var columnName = childColumn.ColumnName;
                // Names already on the parent are not added again. The new column takes the
                // child's type and mapping, except SimpleContent, where it keeps the default
                // mapping of a newly added column.
                if (!parentTable.Columns.Contains(columnName))
                {
                    var column = parentTable.Columns.Add(columnName, childColumn.DataType);
                    if (childColumn.ColumnMapping != MappingType.SimpleContent)
                    {
                        column.ColumnMapping = childColumn.ColumnMapping;
                    }
                }
            }
        }

        /// <summary>
        /// Lists the root table's columns, in column order, whose mapping is not Hidden.
        /// </summary>
        public IList<DataColumn> GetVisibleColumns()
        {
            var root = _dataSet.GetRootTable();
            var visibleColumns = root.Columns.OfType<DataColumn>().Where(x => x.ColumnMapping != MappingType.Hidden).ToList();

            return visibleColumns;
        }

        /// <summary>
        /// Gives null when there is no root table; otherwise the first root table's rows are
        /// converted with ToRecords.
        /// </summary>
        public IEnumerable<Record> GetRecords()
        {
            var root = _dataSet.GetRootTables().FirstOrDefault();
            if (root == null)
            {
                return null;
            }

            return root.Rows.ToRecords();
        }

        /// <summary>
        /// Flattens depth first, so a child table is flattened into its own columns before being
        /// copied up and grandchildren reach the root. 1:1 relations run before 1:N ones, so copied
        /// parent rows already carry the 1:1 values. BeginLoadData and EndLoadData suspend
        /// notifications, index maintenance and constraints while rows change.
        /// </summary>
        private void DenormalizeTable(DataTable table)
        {
            if (table.ChildRelations.Count == 0) return;

            var childRelations = table.ChildRelations.OfType<DataRelation>().ToList();
            var relations1To1 = childRelations.Where(x => Is1To1Relation(x)).ToList();
            var relations1ToN = childRelations.Except(relations1To1).ToList();

            table.BeginLoadData();

            Process1To1Relations(table, relations1To1);
            Process1ToNRelations(table, relations1ToN);

            table.EndLoadData();
        }

        private void Process1ToNRelations(DataTable table, IList<DataRelation> relations1ToN)
        {
            // The row list is taken once, so rows added as copies for one relation are not visited
            // for later relations.
            var rows = table.Rows.OfType<DataRow>().ToList();
            for (var index = 0; index < relations1ToN.Count; index++)
            {
                var childRelation = relations1ToN[index];
                if (VisitDatRelation(childRelation))
                {
                    continue;
                }

                // The child must be flattened before CopyColumns so that its nested columns exist
                // to be copied. The columns must exist on the parent before DenormalizeRow writes
                // values into them.
                DenormalizeTable(childRelation.ChildTable);

                CopyColumns(childRelation, table, childRelation.ChildTable);

                // Process all rows after columns are created
                for (var i = 0; i < rows.Count; i++)
                {
                    var row = rows[i];
                    // The relation's index is passed so that only the first 1:N relation reuses
                    // the original row for its first child.
                    DenormalizeRow(row, childRelation, index);
                }

                if (CleanTablesAfterDenormalization)
                {
                    // Once their values are copied, the child rows are removed, so the data set
                    // has to be reloaded before it is flattened again.
                    childRelation.ChildTable.Clear();
                }
            }
        }


        /// <summary>
        /// Copies the first matching child row into each parent row. Parents with no child row keep
        /// DBNull in the new columns.
        /// </summary>
        private void Process1To1Relations(DataTable table, List<DataRelation> relations1To1)
        {
            foreach (var childRelation in relations1To1)
            {
                if (VisitDatRelation(childRelation))
                {
                    continue;
                }
                DenormalizeTable(childRelation.ChildTable);
                CopyColumns(childRelation, table, childRelation.ChildTable);

                foreach (DataRow row in table.Rows)
                {
                    var childRow = row.GetChildRows(childRelation);
                    if (childRow.Length == 0)
                    {
                        continue;
                    }

                    SetColumns(row, childRow[0], childRelation);
                    // Makes the merged values the row's Original version, which SetOriginal reads
                    // when 1:N relations copy this row.
                    row.AcceptChanges();
                }

                if (CleanTablesAfterDenormalization)
                {
                    childRelation.ChildTable.Clear();
                }
            }
        }

        /// <summary>
        /// The action depends on the number of child rows. With none, the row gets null columns;
        /// with one, the child's values are copied into the row. With several under relation 0, the
        /// row takes child 0 and one copy is added for each further child. Under a later relation
        /// the row keeps its values and a copy is added for every child. So 3 children give the row
        /// plus 2 copies under relation 0, and the row plus 3 copies under relation 1.
        /// </summary>
        private void DenormalizeRow(DataRow row, DataRelation relation, int relationPosition)
        {
            var childRows = row.GetChildRows(relation);
            var childsCount = childRows.Length;
            if (childsCount == 0)
            {
                SetNullColumns(row, relation);
                row.AcceptChanges();
                return;
            }
           
            if (childsCount == 1)
            {
                // Accepting changes before SetColumns makes the Original version hold the row
                // without this child's values, and that version is what SetOriginal copies.
                row.AcceptChanges();
                SetColumns(row, childRows[0], relation);
                return;
            }
            
            var indexChild = 0;
            var isFirstRelation = relationPosition == 0;
            if (isFirstRelation)
            {
                row.AcceptChanges();
                SetColumns(row, childRows[indexChild], relation);
                indexChild = 1;
            }

            for (var i = indexChild; i < childsCount; i++)
            {
                // Appends an empty row, fills it from the parent's Original values, then writes
                // this child's columns over it.
                var duplicatedRow = row.Table.Rows.Add();
                SetOriginal(duplicatedRow, row);
                SetColumns(duplicatedRow, childRows[i], relation);
            }
        }

        /// <summary>
        /// Reading DataRowVersion.Original throws if the source row has no Original version, as
        /// happens with a newly added row that was never accepted.
        /// </summary>
        private void SetOriginal(DataRow newRow, DataRow row)
        {
            newRow.BeginEdit();
            foreach (DataColumn column in row.Table.Columns)
            {
                var val = row[column, DataRowVersion.Original];
                newRow[column] = val;
            }

            newRow.EndEdit();
        }

        /// <summary>
        /// Copies values by column name, so the target row's table must already have every non-key
        /// column of the child. CopyColumns provides those columns. Key columns are skipped so the
        /// parent's own key stays unchanged.
        /// </summary>
        private void SetColumns(DataRow row, DataRow childRow, DataRelation relation = null)
        {
            row.BeginEdit();
            foreach (DataColumn childColumn in childRow.Table.Columns)
            {
                if (relation != null && relation.ChildColumns.Contains(childColumn))
                {
                    continue;
                }

                var columnName = childColumn.ColumnName;
                row[columnName] = childRow[columnName];
            }

            row.EndEdit();
        }

        private void SetNullColumns(DataRow row, DataRelation relation)
        {
            foreach (DataColumn childColumn in relation.ChildTable.Columns)
            {
                if (relation.ChildColumns.Contains(childColumn))
                {
                    continue;
                }

                var columnName = childColumn.ColumnName;
                if (row.Table.Columns.Contains(columnName))
                {
                    continue;
                }

                row[columnName] = DBNull.Value;
            }
        }

        /// <summary>
        /// Returns true for a relation seen before and records it otherwise, so a relation reached
        /// twice is merged only once.
        /// </summary>
        private bool VisitDatRelation(DataRelation relation)
        {
            if (_visitedDataRelations.Contains(relation))
            {
                return true;
            }

            _visitedDataRelations.Add(relation);
            return false;
        }

        private static bool Is1To1Relation(DataRelation dataRelation)
        {
            if (!dataRelation.ExtendedProperties.Contains("Is1To1"))
            {
                return false;
            }

            return (bool)dataRelation.ExtendedProperties["Is1To1"];
        }

        /// <summary>
        /// Tags every relation in the collection from the data. Relations below a child table are
        /// also tagged by the recursion, so some are computed more than once.
        /// </summary>
        public static void MarkIs1To1RelationByData(DataRelationCollection relations)
        {
            foreach (DataRelation rel in relations)
            {
                var is1To1Relation = Is1To1ReleationByDataRecursive(rel);
                SetIs1To1(rel, is1To1Relation);
            }
        }

        /// <summary>
        /// A relation is 1:1 only when no relation below its child table is 1:N and the child's key
        /// values never repeat. If items share order key 5, order→item is 1:N, and so is every
        /// relation above it.
        /// </summary>
        public static bool Is1To1ReleationByDataRecursive(DataRelation rel)
        {
            bool haveChilds = false;
            var relation = rel;
            foreach (DataRelation childRelation in relation.ChildTable.ChildRelations)
            {
                var relationIs1To1 = Is1To1ReleationByDataRecursive(childRelation);
                SetIs1To1(childRelation, relationIs1To1);
                if (!relationIs1To1)
                {
                    haveChilds = true;
                }
            }

            if (haveChilds)
            {
                SetIs1To1(rel, false);
                return false;
            }

            var is1To1 = IsTableUnique(relation);
            SetIs1To1(relation, is1To1);
            return is1To1;
        }

        private static void SetIs1To1(DataRelation rel, bool is1To1)
        {
            rel.ExtendedProperties["Is1To1"] = is1To1;
        }

        /// <summary>
        /// Compares only the first child key column, as text. An empty child table counts as
        /// unique, and two DBNull keys both become "" and count as a repeat. Keys 1, 2, 1 return
        /// false at the third row.
        /// </summary>
        private static bool IsTableUnique(DataRelation rel)
        {
            var uniqueValues = new HashSet<string>();
            foreach (DataRow row in rel.ChildTable.Rows)
            {
                var childColumn = rel.ChildColumns[0];
                var idKey = row[childColumn].ToString();
                //Not repeated keys in child table
                if (!uniqueValues.Add(idKey))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
