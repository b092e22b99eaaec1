/*
 * Runs the SDK from the caller's side: each test opens an SdkServer in a using block, builds a
 * table through its Connection, defines attributes, imports rows and then checks the result by
 * exporting rows and comparing them as text. Every task goes through Wait, which yields its
 * result, and Fault yields the exception a failing task ends with. As the assertions show, the
 * Sales rows are Apple 3 at 0.5 on 2024-03-01, Pear 7 at 0.8 on 2024-03-02, Apple 12 at 0.45 on
 * 2024-04-05 and Plum 5 at 1.25 on 2024-04-09, and most expected values below are traced from
 * them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.Exceptions;
using JalvoNix.SDK.Core;
using JalvoNix.SDK.Core.Conditions;
using JalvoNix.SDK.Core.Formats;
using JalvoNix.SDK.Infrastructure;
using Xunit;
using static JalvoNix.SDK.Tests.SdkServer;

namespace JalvoNix.SDK.Tests
{
    /// <summary>
    /// The SDK jobs on a table's data, each from a caller through IJalvoNixConnection against the
    /// stand-in server: attributes and import, record edits, exports.
    /// </summary>
    public class DataJobTests
    {
        private static string Text(Sale sale)
        {
            // The invariant culture keeps the expected strings the same on any machine: the price
            // prints with a dot and the date as year-month-day, so the first sale reads "Apple 3
            // 0.5 2024-03-01".
            return string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} {3:yyyy-MM-dd}", sale.Product, sale.Quantity, sale.Price, sale.Date);
        }

        [Fact]
        public void DefinesAttributesOfEachKindAndImportsTypedAndStringArrayRecords()
        {
            using (var server = new SdkServer())
            {
                var table = Wait(server.Connection.CreateTable<Sale>("Sales"));
                var importer = table.CreateImporter();
                var progress = new List<int>();
                BaseAsyncCompletedEventArgs completed = null;
                // Each progress report is collected so the test can check how many reports one
                // import raises and with what percentages.
                importer.ImportProgressChanged += (s, e) => progress.Add(e.ProgressPercentage);
                importer.ImportCompleted += (s, e) => completed = e;

                // The group is created first so that Product and Quantity can be given it as their
                // parent.
                var group = Wait(importer.CreateAttributeGroup("Sale"));
                var product = Wait(importer.CreateAttribute(x => x.Product, parent: group));
                var quantity = Wait(importer.CreateAttribute(x => x.Quantity, parent: group));
                var price = Wait(importer.CreateAttribute(x => x.Price, "Price", new NumericFormat("0.00")));
                var date = Wait(importer.CreateAttribute(x => x.Date));
                // The linked attribute takes its values from Date and formats them with "yyyy-MM",
                // so 2024-03-01 shows as 2024-03.
                var month = Wait(importer.CreateLinkedAttribute(date, "Month", new DateTimeFormat("yyyy-MM")));
                // Sums Quantity for each Product: the two Apple rows give 3 + 12 = 15, Pear gives
                // 7 and Plum gives 5.
                var perProduct = Wait(importer.CreateSummaryAttribute<int>(
                    new SummaryParameters { SummaryFunction = SummaryFunction.Sum, SourceAttribute = quantity, PerAttribute = product }, "Per product", new NumericFormat("0")));
                // The formula names its inputs in brackets, and the next line links those same two
                // attributes to it as references.
                var amount = Wait(importer.CreateFormulaAttribute<double>("Amount", new FormulaParameters { Formula = "[Quantity] * [Price]" }, new NumericFormat("0.00")));
                Wait(importer.SetDerivedAttributeReferences(amount, new List<ILeafAttribute> { quantity, price }));
                Wait(importer.SetFormulaAlwaysToCompute(amount));
                Wait(importer.CreateCoupledGroup(new List<ILeafAttribute> { product, quantity }, false, false));
                // Imports all rows in one call, passing the row count along with the rows.
                Wait(importer.Import(Sales, Sales.Length));

                // The whole import produces exactly one progress report, at 100.
                Assert.Equal(new[] { 100 }, progress);
                Assert.Null(completed.Error);
                var listed = Wait(server.Connection.GetTable<Sale>(table.TableKey)).Attributes.ToList();
                // The group is listed first and every attribute follows in the order it was
                // created, whether it is plain, linked, summary or formula.
                Assert.Equal(new[] { "Sale", "Product", "Quantity", "Price", "Date", "Month", "Per product", "Amount" }, listed.Select(a => a.Name));
                Assert.Equal(group.AttributeKey, listed[1].Parent);
                // Index 5 is Month, whose link source must be the Date attribute.
                Assert.Equal(date.AttributeKey, ((LeafAttributeInfo)listed[5]).LinkSource);

                var rows = new List<string>();
                var exporter = Wait(table.CreateInfoscape()).CreateTableExporter();
                exporter.StringRecordExported += (s, e) => rows.Add(string.Join("|", e.Values));
                // Only the four listed attributes are exported, in the order the caller gives
                // them.
                Wait(exporter.ExportRecordsAsStringArray(new ILeafAttribute[] { product, month, perProduct, amount }, RecordChoiceType.All));
                // Each row is Product, Month, Per product, Amount; for example, for Pear 7 at 0.8
                // the amount is 7 × 0.8 = 5.6, and the Apple sum of 15 appears in both Apple rows.
                Assert.Equal(new[] { "Apple|2024-03|15|1.5", "Pear|2024-03|7|5.6", "Apple|2024-04|15|5.4", "Plum|2024-04|5|6.25" }, rows);

                // String array records: a list item per attribute, the second read as an integer.
                var raw = Wait(server.Connection.CreateTable("Raw"));
                var rawImporter = raw.CreateImporter();
                // Index 0 of each record's Data array feeds Name, and index 1 feeds Count.
                Wait(rawImporter.CreateAttribute(x => x.Data, 0, "Name"));
                // FormatDataType.Integer makes the server read the second string as a number.
                Wait(rawImporter.CreateAttribute(x => x.Data, 1, "Count", FormatDataType.Integer));
                Wait(rawImporter.Import(new[] { new StringArrayRecord { Data = new[] { "Anna", "5" } }, new StringArrayRecord { Data = new[] { "Ben", "8" } } }));
                var values = new List<object[]>();
                var rawExporter = Wait(raw.CreateInfoscape()).CreateObjectRecordExporter();
                rawExporter.RecordExported += (s, e) => values.Add(e.Values);
                Wait(rawExporter.ExportRecords());
                // Count comes back as the int 5, not the string "5", because of the Integer format
                // set above.
                Assert.Equal(new[] { new object[] { "Anna", 5 }, new object[] { "Ben", 8 } }, values);
            }
        }

        [Fact]
        public void InsertsUpdatesAndDeletesRecordsByCondition()
        {
            using (var server = new SdkServer())
            {
                ILeafAttribute<string> product;
                ILeafAttribute<int> quantity;
                ILeafAttribute<DateTime> date;
                var sales = server.CreateSales(out product, out quantity, out date);
                var records = sales.GetRecords();

                // After the insert there are five rows, the new Kiwi row with quantity 9 among
                // them.
                Wait(records.InsertRecords(new[] { new Sale { Product = "Kiwi", Quantity = 9, Price = 0.3, Date = new DateTime(2024, 5, 1) } }));
                var assignments = new AssignmentBuilder<Sale>(sales);
                assignments.Add(x => x.Quantity, 20);
                assignments.Add(x => x.Price, 0.4);
                // The condition is "not Pear AND quantity > 8". It matches Apple 12 and Kiwi 9;
                // Pear 7 fails both parts and Apple 3 fails the quantity test.
                Wait(records.UpdateRecords(new BinaryRecordConditionNode(
                    new UnaryRecordConditionNode(new BooleanOperationRecordConditionNode<string>(product.AttributeKey, "Pear", BooleanOperationConditionNodeType.Equals), UnaryConditionNodeType.Not),
                    new BooleanOperationRecordConditionNode<int>(quantity.AttributeKey, 8, BooleanOperationConditionNodeType.GreaterThan),
                    BinaryConditionNodeType.And), assignments.GetAssignments()));
                // The In operator removes every row whose product is in the list, so the Pear and
                // Plum rows go.
                Wait(records.DeleteRecords(new BooleanOperationRecordConditionNode<string[]>(product.AttributeKey, new[] { "Pear", "Plum" }, BooleanOperationConditionNodeType.In)));

                var exported = new List<string>();
                var exporter = Wait(sales.CreateInfoscape()).CreateExporter();
                exporter.RecordExported += (s, e) => exported.Add(Text(e.Record));
                Wait(exporter.ExportRecords());
                // What is left: Apple 3 unchanged, plus Apple 12 and Kiwi 9, both now at 20 and
                // 0.4 after the update.
                Assert.Equal(new[] { "Apple 3 0.5 2024-03-01", "Apple 20 0.4 2024-04-05", "Kiwi 20 0.4 2024-05-01" }, exported);
            }
        }

        [Fact]
        public void ExportsTypedRecordsAllSelectedAndQualifiedWithProjectionsAndValueLists()
        {
            using (var server = new SdkServer())
            {
                ILeafAttribute<string> product;
                ILeafAttribute<int> quantity;
                ILeafAttribute<DateTime> date;
                var sales = server.CreateSales(out product, out quantity, out date);
                var infoscape = Wait(sales.CreateInfoscape());
                // The selection keeps rows with quantity above 4: Pear 7, Apple 12 and Plum 5.
                Wait(infoscape.Select(quantity, q => q > 4));
                // The zoom narrows the qualified set to rows dated before April: Apple 3 and Pear
                // 7.
                Wait(infoscape.ZoomIn(date, d => d < new DateTime(2024, 4, 1)));
                var exporter = infoscape.CreateExporter();
                var exported = new List<string>();
                exporter.RecordExported += (s, e) => exported.Add("all " + Text(e.Record));
                exporter.SelectedRecordExported += (s, e) => exported.Add("selected " + Text(e.Record));
                exporter.QualifiedRecordExported += (s, e) => exported.Add("qualified " + Text(e.Record));

                // The three exports run one after another, so the expected list below follows the
                // order of these calls.
                Wait(exporter.ExportSelectedRecords());
                Wait(exporter.ExportQualifiedRecords());
                Wait(exporter.ExportObjectRecords());
                // Selected rows are those in both the selection and the zoom, so only Pear 7.
                // Qualified rows are the zoomed set, and the full export lists all four rows.
                Assert.Equal(new[]
                {
                    "selected Pear 7 0.8 2024-03-02",
                    "qualified Apple 3 0.5 2024-03-01", "qualified Pear 7 0.8 2024-03-02",
                    "all Apple 3 0.5 2024-03-01", "all Pear 7 0.8 2024-03-02", "all Apple 12 0.45 2024-04-05", "all Plum 5 1.25 2024-04-09",
                }, exported);
                // The projection covers the two qualified rows only.
                Assert.Equal(new[] { "Apple:3", "Pear:7" }, Wait(exporter.ProjectOn(product, quantity, (p, q) => p + ":" + q)));
                Assert.Equal(new[] { "Apple 1", "Pear 1" }, Wait(exporter.ExportValueList(x => x.Product)).Select(v => v.Value + " " + v.Frequency));
                Wait(infoscape.Reset());
                // After Reset all four rows count again; each quantity occurs once, and they are
                // listed in ascending order 3, 5, 7, 12.
                Assert.Equal(new[] { "3 1", "5 1", "7 1", "12 1" }, Wait(exporter.ExportValueList(quantity)).Select(v => v.Value + " " + v.Frequency));

                // The caller learns of an export the server refuses.
                Wait(sales.RemoveInfoscape(infoscape.InfoscapeKey));
                // Once the infoscape is removed, the export task fails, and its exception is of
                // the server's type.
                Assert.IsType<JalvoNixServerException>(Fault(exporter.ExportRecords()));
            }
        }

        [Fact]
        public void ProjectsSummaryAndFormulaAttributesInTheirDataType()
        {
            using (var server = new SdkServer())
            {
                var table = Wait(server.Connection.CreateTable<Sale>("Sales"));
                var importer = table.CreateImporter();
                var product = Wait(importer.CreateAttribute(x => x.Product));
                var quantity = Wait(importer.CreateAttribute(x => x.Quantity));
                var perProduct = Wait(importer.CreateSummaryAttribute<int>(
                    new SummaryParameters { SummaryFunction = SummaryFunction.Sum, SourceAttribute = quantity, PerAttribute = product }, "Per product", new NumericFormat("0")));
                var twice = Wait(importer.CreateFormulaAttribute<int>("Twice", new FormulaParameters { Formula = "[Quantity] * 2" }, new NumericFormat("0")));
                Wait(importer.Import(Sales));

                var exporter = Wait(table.CreateInfoscape()).CreateExporter();
                // For each row, the sum per product is followed by twice the quantity: Apple 3
                // gives 15/6, and Plum 5 gives 5/10.
                Assert.Equal(new[] { "15/6", "7/14", "15/24", "5/10" }, Wait(exporter.ProjectOn(perProduct, twice, (s, t) => s + "/" + t)));
                // Both values keep their declared int type rather than being turned into text or
                // another number type.
                Assert.Equal(new[] { typeof(int), typeof(int) }, Wait(exporter.ProjectOn(perProduct, twice)).First().Select(v => v.GetType()));
            }
        }

        [Fact]
        public void ExportsObjectAndStringArraysAllPartialAndProjected()
        {
            using (var server = new SdkServer())
            {
                ILeafAttribute<string> product;
                ILeafAttribute<int> quantity;
                ILeafAttribute<DateTime> date;
                var sales = server.CreateSales(out product, out quantity, out date);
                var infoscape = Wait(sales.CreateInfoscape());
                // The selection is the two Apple rows.
                Wait(infoscape.Select(product, p => p == "Apple"));
                // The exclusion drops Apple 3 from the qualified set, which leaves Pear 7, Apple
                // 12 and Plum 5.
                Wait(infoscape.ZoomExclude(quantity, q => q < 5));
                // The exporter is used through ITableExporter, so the row values arrive as arrays
                // and not as Sale objects.
                ITableExporter exporter = infoscape.CreateObjectRecordExporter();
                var rows = new List<string>();
                exporter.RecordExported += (s, e) => rows.Add("all " + string.Join("|", e.Values));
                exporter.SelectedRecordExported += (s, e) => rows.Add("selected " + e.Values[0] + e.Values[1]);
                exporter.QualifiedRecordExported += (s, e) => rows.Add("qualified " + e.Values[1].GetType().Name + e.Values[1]);
                // Index 2 is the price, which arrives as a Double; the user state passed to the
                // export is appended to the row text.
                exporter.ObjectRecordExported += (s, e) => rows.Add("objects " + e.Values[2].GetType().Name + e.UserState);
                exporter.StringRecordExported += (s, e) => rows.Add("strings " + string.Join("|", e.Values));
                exporter.ObjectRecordProjected += (s, e) => rows.Add("projected " + ((DateTime)e.Values[0]).ToString("yyyy-MM-dd"));
                exporter.StringRecordProjected += (s, e) => rows.Add("projected " + string.Join("|", e.Values));

                // Each call below raises a different event, and the order of the calls sets the
                // order of the expected rows.
                Wait(exporter.ExportSelectedRecords());
                Wait(exporter.ExportQualifiedRecords());
                Wait(exporter.ExportRecordsAsObjectArray(RecordChoiceType.Selected, "x"));
                Wait(exporter.ExportRecordsAsStringArray(new ILeafAttribute[] { quantity, product }, RecordChoiceType.Qualified));
                Wait(exporter.ProjectRecordsAsObjectArray(new ILeafAttribute[] { date }, RecordChoiceType.Selected));
                Wait(exporter.ProjectRecordsAsStringArray(new ILeafAttribute[] { product }, RecordChoiceType.All));

                // Selected is Apple 12, the only row both selected and qualified. The string
                // export follows the caller's order quantity, product (7|Pear). The date
                // projection uses the selected row. The product projection with All lists all four
                // rows, ignoring the zoom.
                Assert.Equal(new[]
                {
                    "selected Apple12",
                    "qualified Int327", "qualified Int3212", "qualified Int325",
                    "objects Doublex",
                    "strings 7|Pear", "strings 12|Apple", "strings 5|Plum",
                    "projected 2024-04-05",
                    "projected Apple", "projected Pear", "projected Apple", "projected Plum",
                }, rows);

                Wait(sales.RemoveInfoscape(infoscape.InfoscapeKey));
                // Without an attribute list the exporter uses every leaf attribute, yet the call
                // still fails once the infoscape is gone.
                Assert.IsType<JalvoNixServerException>(Fault(exporter.ExportRecordsAsStringArray(RecordChoiceType.All)));
            }
        }

        [Fact]
        public void ImportsTheAttributesDefinedSinceThePreviousImport()
        {
            using (var server = new SdkServer())
            {
                var table = Wait(server.Connection.CreateTable<Sale>("Sales"));
                var importer = table.CreateImporter();
                Wait(importer.CreateAttribute(x => x.Product));
                // Only Product exists for the first two rows, so those rows get no Quantity value.
                Wait(importer.Import(Sales.Take(2)));
                var quantity = Wait(importer.CreateAttribute(x => x.Quantity));

                // This second import sends Apple 12 and Plum 5, after Quantity has been defined.
                Wait(importer.Import(Sales.Skip(2)));

                var exporter = Wait(table.CreateInfoscape()).CreateExporter();
                // The two earlier rows form one entry with frequency 2 whose value prints as
                // nothing, followed by 5 and 12 once each.
                Assert.Equal(new[] { " 2", "5 1", "12 1" }, Wait(exporter.ExportValueList(quantity)).Select(v => v.Value + " " + v.Frequency));
            }
        }

        [Fact]
        public void ImportFailsOnARecordTheMappingsCannotFormat()
        {
            using (var server = new SdkServer())
            {
                var raw = Wait(server.Connection.CreateTable("Raw"));
                var importer = raw.CreateImporter();
                // Index 0 of Data is declared as an int, so a value that is not a number cannot be
                // converted.
                Wait(importer.CreateAttribute<int>(x => x.Data, 0, "Count"));
                BaseAsyncCompletedEventArgs completed = null;
                importer.ImportCompleted += (s, e) => completed = e;

                // "five" cannot become an int, so the import task fails.
                var failure = Fault(importer.Import(new[] { new StringArrayRecord { Data = new[] { "five" } } }));

                Assert.IsType<InvalidCastException>(failure);
                // The completion event reports the very same exception object that the failed task
                // carried.
                Assert.Same(failure, completed.Error);
                // The failed import leaves the table without any records.
                Assert.Equal(0, Wait(Wait(raw.CreateInfoscape()).GetRecordCount()));
            }
        }
    }
}
