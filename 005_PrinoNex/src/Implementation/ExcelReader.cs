/*
 * Reads an Excel workbook as a source of tables. SpreadsheetGear loads the workbook in the
 * constructor and resolves defined names, sheets and cell addresses to ranges, which GetDataTable
 * turns into DataTables of formatted cell text, keeping only the requested column positions. Sheet
 * names are instead listed with Open XML, which opens the file again by its stored name on each
 * enumeration. A separate list of RangeInformation entries filled by callers decides what IsRange
 * accepts once it holds any entry. With an empty file name or a failed load, the workbook and
 * worksheet stay unset, so most members that use them throw; GetSheetNames returns an empty list
 * and GetRange returns null instead.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using SpreadsheetGear;
using SpreadsheetGear.Data;
using Sheet = DocumentFormat.OpenXml.Spreadsheet.Sheet;

namespace PrinoNex.Implementation
{
    public class ExcelReader
    {
        /// <summary>
        /// Kept only so that GetSheets can reopen the file through Open XML, apart from the
        /// SpreadsheetGear workbook.
        /// </summary>
        private readonly string _fileName;
        /// <summary>
        /// The active worksheet at construction; GetRange searches only this sheet, even after
        /// GetRangeString loads another workbook into _workbook.
        /// </summary>
        private readonly IWorksheet worksheet;
        private IWorkbook _workbook;
        /// <summary>
        /// Filled by AddRange; as soon as it holds an entry, IsRange matches against these display
        /// names instead of trying a cell lookup.
        /// </summary>
        private readonly List<RangeInformation> _ranges = new List<RangeInformation>();

        public ExcelReader(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return;
            }
            _fileName = fileName;
            try
            {
                _workbook = Factory.GetWorkbook(fileName);
                worksheet = _workbook.ActiveWorksheet;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// After this, members that reach _workbook find it null until GetRangeString loads a
        /// workbook again.
        /// </summary>
        public void Close()
        {
            _workbook.Close();
            _workbook = null;
        }

        /// <summary>
        /// Names whose RefersToRange is null, such as names holding a constant, are left out,
        /// matching the filter in GetDefinedName.
        /// </summary>
        public IList<string> GetDefinedNames()
        {
            return _workbook.Names.OfType<IName>().Where(x => x.RefersToRange != null).Select(x => x.Name).ToList();
        }

        /// <summary>
        /// The match on the name is exact and case-sensitive, and the first match with a range
        /// wins, so IsDefinedName is false for names without a range.
        /// </summary>
        internal IName GetDefinedName(string definedName)
        {
            return
                _workbook.Names
                    .OfType<IName>().Where(name => name.Name == definedName)
                    .Where(name => name.RefersToRange != null)
                    .FirstOrDefault();
        }

        public bool IsDefinedName(string definedName)
        {
            return GetDefinedName(definedName) != null;
        }

        public IList<string> GetSheetNames()
        {
            try
            {
                return GetSheets()
                    .Select(x => x.Name.Value)
                    .ToList();
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception);
                return new List<string>();
            }
        }

        /// <summary>
        /// An iterator: the document is opened on the first MoveNext and closed in the finally
        /// block once enumeration ends or the enumerator is disposed, which FirstOrDefault and Any
        /// do when they stop early.
        /// </summary>
        public IEnumerable<Sheet> GetSheets()
        {
            var doc = SpreadsheetDocument.Open(_fileName, false);
            try
            {
                foreach (WorksheetPart worksheetPart in doc.WorkbookPart.WorksheetParts)
                {
                    Sheet sheet;
                    var rId = doc.WorkbookPart.GetIdOfPart(worksheetPart);

                    // Each worksheet part is tied to its Sheet entry through the relationship id,
                    // because the sheet's name is stored in the workbook's Sheets list, not in the
                    // part.
                    sheet = doc.WorkbookPart.Workbook.Sheets.Elements<Sheet>()
                        .FirstOrDefault(s => s.Id.HasValue && s.Id.Value == rId);

                    yield return sheet;
                }
            }
            finally
            {
                doc.Close();
            }
        }

        internal Sheet GetSheet(string name)
        {
            return GetSheets()
                .FirstOrDefault(s => s.Name == name);
        }

        public bool IsSheet(string name)
        {
            return GetSheets().Any(x => x.Name == name);
        }


        /// <summary>
        /// An unknown name throws KeyNotFoundException, with the literal text "definedName" as its
        /// message.
        /// </summary>
        public DataTable GetDataTableFromDefinedName(string definedName, List<int> visibleColumnIndexes)
        {
            var name = GetDefinedName(definedName);
            if (name == null)
            {
                throw new KeyNotFoundException("definedName");
            }
            var range = name.RefersToRange ?? _workbook.ActiveSheet.EvaluateRange(name.RefersTo);
            return GetDataTable(range, visibleColumnIndexes);
        }

        /// <summary>
        /// The table name is treated as a sheet name, and the whole used range of that sheet
        /// becomes the table.
        /// </summary>
        public DataTable GetDataTableFromTable(string tableName, List<int> visibleColumnIndexes)
        {
            var worksheet = GetSheet(tableName);
            if (worksheet == null)
            {
                throw new KeyNotFoundException("tableName");
            }


            var sheet = _workbook.Worksheets[worksheet.Name];
            return GetDataTable(sheet.UsedRange, visibleColumnIndexes);
        }

        /// <summary>
        /// The indexes in visibleColumnIndexes are positions in the full table built from the
        /// range, counted from 0.
        /// </summary>
        public DataTable GetDataTable(IRange range, List<int> visibleColumnIndexes)
        {
            var table = range.GetDataTable(GetDataFlags.FormattedText);
            // Walking backwards keeps positions still to be checked from shifting. With columns 0
            // to 3 and visible indexes [0, 2], column 3 and then column 1 are removed, leaving the
            // original columns 0 and 2.
            for (var i = table.Columns.Count - 1; i >= 0; i--)
            {
                if (!visibleColumnIndexes.Contains(i))
                {
                    table.Columns.RemoveAt(i);
                }
            }
            return table;
        }

        public IList<DataColumn> GetColumnsFromDefinedName(string definedName)
        {
            var name = GetDefinedName(definedName);
            if (name == null)
            {
                return new List<DataColumn>();
            }
            var range = name.RefersToRange ?? _workbook.ActiveSheet.EvaluateRange(name.RefersTo);
            return GetColumns(range);
        }

        public IList<DataColumn> GetColumnsFromSheet(string tableName)
        {
            var worksheet = GetSheet(tableName);
            if (worksheet == null)
            {
                return new List<DataColumn>();
            }

            var sheet = _workbook.Worksheets[worksheet.Name];
            return GetColumns(sheet.UsedRange);
        }

        /// <summary>
        /// Returns null for a null range or a failed conversion, while the GetColumnsFrom methods
        /// return an empty list for an unknown name; IsRange relies on the null.
        /// </summary>
        public IList<DataColumn> GetColumns(IRange range)
        {
            if (range == null)
            {
                return null;
            }
            try
            {
                return range.GetDataTable(GetDataFlags.FormattedText).Columns.OfType<DataColumn>().ToList();
            }
            catch
            {
                return null;
            }
        }

        public IList<DataColumn> GetColumnsFromRange(string tableName)
        {
            return GetColumns(GetRange(tableName));
        }

        /// <summary>
        /// With no registered ranges, the name counts as a range when GetRange finds it on the
        /// stored worksheet and its columns can be read.
        /// </summary>
        public bool IsRange(string tableName)
        {
            return _ranges != null && _ranges.Any() ? _ranges.Any(r => r.DisplayName == tableName) : GetColumnsFromRange(tableName) != null;
        }

        public List<RangeInformation> GetRanges()
        {
            return _ranges;
        }

        /// <summary>
        /// Any exception in the lookup yields null, as does a name that matches neither the sheet
        /// name nor a cell address.
        /// </summary>
        public IRange GetRange(string tableName)
        {
            try
            {
                // Only the worksheet captured in the constructor is searched: a match on its name
                // returns the whole sheet, a valid cell address returns those cells.
                if (worksheet.Name == tableName)
                {
                    return worksheet.Range;
                }
                if (worksheet.Cells[tableName] != null)
                {
                    return worksheet.Cells[tableName];
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Loads the given file into _workbook, replacing the workbook opened by the constructor,
        /// then returns the address of a sheet's used range or of a defined name, without sheet
        /// prefix or dollar signs.
        /// </summary>
        public string GetRangeString(string filename, string selectedSheet)
        {
            _workbook = Factory.GetWorkbook(filename);
            var sheet = _workbook.Worksheets[selectedSheet];
            if (sheet == null)
            {
                sheet = IsDefinedName(selectedSheet) ? _workbook.Worksheets[GetDefinedName(selectedSheet).ToString()] : null;

                if (IsDefinedName(selectedSheet))
                {
                    var name = GetDefinedName(selectedSheet);
                    var range = name.RefersToRange ?? sheet.EvaluateRange(name.RefersTo);
                    // A text such as "Sheet1!$A$1:$C$10" is cut at the last "!", giving
                    // "!$A$1:$C$10", then trimmed and stripped of "$" to give "A1:C10".
                    return range.ToString().Substring(range.ToString().LastIndexOf("!", StringComparison.InvariantCulture)).TrimStart('!').Replace("$", "");
                }
            }
            if (sheet?.UsedRange != null)
            {
                var s = sheet.UsedRange.ToString();
                return s.Substring(s.LastIndexOf("!", StringComparison.InvariantCulture)).TrimStart('!').Replace("$", "");
            }
            // Only reached when no sheet is found or the sheet's UsedRange is null.
            return IsRange(selectedSheet) ? selectedSheet : null;
        }

        /// <summary>
        /// RangeInformation does not override Equals, so Contains matches only the same instance
        /// that was passed to AddRange.
        /// </summary>
        public bool IsInRange(RangeInformation range)
        {
            return _ranges != null && _ranges.Contains(range);
        }

        public void AddRange(RangeInformation stringRange)
        {
            _ranges.Add(stringRange);
        }

        public void ClearRanges()
        {
            _ranges?.Clear();
        }
    }
}
