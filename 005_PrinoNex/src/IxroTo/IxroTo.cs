/*
 * Turns an XML document into a DataSet of related tables: each element with children or attributes
 * becomes a row in a table named after it, and its attributes, leaf child elements and first text
 * node become string columns. Tables are reused by name, each has a hidden auto-increment key, and
 * a hidden foreign key plus a DataRelation tie each row to its parent's row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace IxroTo
{
    public static class DataSetXmlExtensions
    {
        public static void LoadXml(this DataSet ds, System.IO.Stream stream)
        {
            var xdo = XDocument.Load(stream);
            var xtl = new XmlTableLoader {
                UseDepth = true
            };
            xtl.LoadXml(ds, xdo);
        }
    }

    public class XmlTableLoader
    {
        /// <summary>
        /// When true, appends _depth to table names, so an item element at depth 0 and one at depth
        /// 1 load into item_0 and item_1 rather than one shared table.
        /// </summary>
        public bool UseDepth { get; set; }
        public DataTable RootTable { get; private set; }

        public void LoadXml(DataSet ds, XDocument xml)
        {
            ds.EnforceConstraints = false;
            
            RootTable = CreateOrGetTable(ds.Tables, xml.Root);
            // The root gets a single row holding only its key; its own attributes and text are not
            // stored, but it parents the top-level child rows.
            var rootRow = RootTable.Rows.Add();
            
            TraversElements(xml.Root, ds.Tables, ds.Relations, RootTable, rootRow);

            EndLoadData(ds.Tables);
        }

        private void EndLoadData(DataTableCollection tables)
        {
            // Lock down tables.
            foreach (var table in tables)
            {
                (table as DataTable).EndLoadData();
            }
        }

        private void TraversElements(XElement xml, DataTableCollection tables, DataRelationCollection releations, DataTable parentTable, DataRow parentRow, int depth = 0)
        {
            foreach(var e in xml.Elements())
            {
                // Leaf elements without attributes are skipped here because AddElements already
                // folded them into the parent's record, so each child element ends up in exactly
                // one place.
                if (e.HasElements || e.HasAttributes)
                {
                    var childTable = CreateOrGetTable(tables, e, depth);
                    var childRelation = GetOrAddRelation(releations, parentTable, childTable);

                    childTable.BeginLoadData();

                    var childRow = CreateAndAddRecord( childTable, childRelation, parentRow, e );

                    TraversElements(e, tables, releations, childTable, childRow, depth+1);
                }
            }
        }

        private DataTable CreateOrGetTable(DataTableCollection tables, XElement child, int depth = 0)
        {
            string name = (child.Name.LocalName ?? "");
            if (UseDepth)
            {
                name += string.Format("_{0}", depth);
            }

            if (tables.Contains(name))
            {
                return tables[name];
            }

            var table = new DataTable(name);
            tables.Add(table);
            AddPrimaryKeyColumn(table);

            return table;
        }

        private static void AddPrimaryKeyColumn(DataTable table)
        {
            // Key named tablename_PK; AutoIncrement numbers rows from the default seed 0 in steps
            // of 1, and Hidden mapping keeps it out of XML written from the DataSet.
            var pk = new DataColumn("" + table.TableName + "_PK", typeof(int));
            pk.AllowDBNull = false;
            pk.AutoIncrement = true;
            pk.ColumnMapping = MappingType.Hidden;
            pk.Unique = true;
            pk.ReadOnly = false;
            table.Columns.Add(pk);
            table.PrimaryKey = new DataColumn[] { pk };
        }

        private void AddForeignKeyColumn(DataTable parentTable, DataTable childTable)
        {
            var fk = new DataColumn("" + parentTable.TableName + "_FK", typeof(int));
            fk.ColumnMapping = MappingType.Hidden;
            childTable.Columns.Add(fk);
        }

        private DataRelation GetOrAddRelation(DataRelationCollection relations, DataTable parentTable, DataTable childTable)
        {
            // Names follow the parent table: for order_0 and line_1 the relation is
            // order_0_line_1, joining order_0_PK to the order_0_FK column in line_1.
            string relName = "" + parentTable.TableName + "_" + childTable.TableName;
            string pkName = "" + parentTable.TableName + "_PK";
            string fkName = "" + parentTable.TableName + "_FK";

            if (relations.Contains(relName))
            {
                return relations[relName];
            }
            else
            {
                AddForeignKeyColumn(parentTable, childTable);

                var relation = new DataRelation(relName, parentTable.Columns[pkName], childTable.Columns[fkName]);
                relations.Add(relation);

                return relation;
            }
        }

        private void AddMissingDataColumns(DataTable table, IEnumerable<string> columnNames)
        {
            foreach (var columnName in columnNames)
            {
                if (!table.Columns.Contains(columnName))
                {
                    // Columns are added lazily as string columns, so rows added before a column
                    // existed hold DBNull in it.
                    table.Columns.Add(columnName);
                }
            }
        }

        private DataRow CreateAndAddRecord(DataTable table, DataRelation relation, DataRow parentRow, XElement xml)
        {
            var record = new Dictionary<string, string>();

            // Order matters: keys are shared, so a leaf element overwrites an attribute of the
            // same name, and Text overwrites either.
            AddAttributes(xml, record);
            AddElements(xml, record);
            AddText(xml, record);

            AddMissingDataColumns(table, record.Keys);
            
            var row = table.NewRow();
            SetRows(row, record);
            // Copies the parent row's key into this row's FK column through the relation.
            row.SetParentRow(parentRow, relation);
            row.AcceptChanges();

            table.Rows.Add(row);

            return row;
        }

        private DataRow SetRows(DataRow row, Dictionary<string, string> record)
        {
            foreach (var kvp in record)
            {
                row[kvp.Key] = kvp.Value;
            }

            return row;
        }

        private void AddText(XElement xml, Dictionary<string, string> record)
        {
            // XCData derives from XText, so CDATA sections are found too; only the first text node
            // counts in mixed content.
            var textxml = xml.Nodes().OfType<XText>().FirstOrDefault();
            
            if (textxml != null)
            {
                if ( textxml.NodeType == XmlNodeType.Text )
                {
                    record["Text"] = textxml.Value;
                }
                else if( textxml.NodeType == XmlNodeType.CDATA)
                {
                    record["CDATA"] = textxml.Value;
                }
            }
        }

        private void AddAttributes(XElement xml, Dictionary<string, string> record)
        {
            // Namespace declarations are attributes to LINQ to XML, so they become columns as
            // well; names use LocalName only.
            foreach (var attributexml in xml.Attributes())
            {   
                var key = attributexml.Name.LocalName;
                record[key] = attributexml.Value;
            }
        }

        private void AddElements(XElement xml, Dictionary<string, string> record)
        {
            var seenKeys = new HashSet<string>();
            foreach (var node in xml.Elements())
            {
                if( !node.HasElements && !node.HasAttributes )
                {
                    var key = node.Name.LocalName;
                    var value = (node as XElement).Value;
                    // Repeated leaf names are joined: two leaf elements named tag with text a and
                    // b give "a, b"; seenKeys is local, so the first one replaces any attribute
                    // value of that name.
                    record[key] = seenKeys.Add(key) ? value : record[key] + ", " + value;
                }
            }
        }
    }
}
