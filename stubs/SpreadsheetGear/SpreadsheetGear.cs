// Stand-in for the SpreadsheetGear spreadsheet library: the workbook, worksheet, range and name
// members that PrinoNex's ExcelReader calls, reading .xlsx workbooks through ClosedXML.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Globalization;
using ClosedXML.Excel;
using ExcelNumberFormat;
using SpreadsheetGear.Data;

namespace SpreadsheetGear
{
    /// <summary>
    /// Opens workbooks.
    /// </summary>
    public static class Factory
    {
        public static IWorkbook GetWorkbook(string fileName)
        {
            return new Workbook(new XLWorkbook(fileName));
        }
    }

    public interface IWorkbook
    {
        /// <summary>The worksheet that is active in the file (the first one when none is marked).</summary>
        IWorksheet ActiveWorksheet { get; }

        ISheet ActiveSheet { get; }

        /// <summary>The workbook's defined names, each an IName.</summary>
        IEnumerable Names { get; }

        IWorksheets Worksheets { get; }

        void Close();
    }

    public interface IWorksheets
    {
        /// <summary>The worksheet of this name, or null.</summary>
        IWorksheet this[string name] { get; }
    }

    public interface ISheet
    {
        string Name { get; }

        /// <summary>The range a reference such as "Sheet1!$A$1:$C$4" or "B2:D9" (on this sheet) names.</summary>
        IRange EvaluateRange(string reference);
    }

    public interface IWorksheet : ISheet
    {
        /// <summary>All cells of the sheet.</summary>
        IRange Range { get; }

        /// <summary>All cells of the sheet.</summary>
        IRange Cells { get; }

        /// <summary>The cells from the first to the last one in use (A1 on an empty sheet).</summary>
        IRange UsedRange { get; }
    }

    public interface IRange
    {
        /// <summary>The absolute A1 address, e.g. "$A$1:$C$4".</summary>
        string Address { get; }

        /// <summary>The range at an address relative to the sheet.</summary>
        IRange this[string address] { get; }

        /// <summary>The range's cells as a table: the first row gives the column names, the others the rows.</summary>
        DataTable GetDataTable(GetDataFlags flags);
    }

    public interface IName
    {
        string Name { get; }

        /// <summary>The formula the name stands for, e.g. "=Sheet1!$A$1:$C$4".</summary>
        string RefersTo { get; }

        /// <summary>The range the name refers to, or null if it is no single range.</summary>
        IRange RefersToRange { get; }
    }

    internal class Workbook : IWorkbook, IWorksheets
    {
        private XLWorkbook m_workbook;

        internal Workbook(XLWorkbook workbook)
        {
            m_workbook = workbook;
        }

        public IWorksheet ActiveWorksheet
        {
            get
            {
                IXLWorksheet ws = m_workbook.Worksheets.FirstOrDefault(w => w.TabActive) ?? m_workbook.Worksheets.FirstOrDefault();
                return ws == null ? null : new Worksheet(this, ws);
            }
        }

        public ISheet ActiveSheet
        {
            get { return ActiveWorksheet; }
        }

        public IEnumerable Names
        {
            get { return m_workbook.NamedRanges.Select(n => (IName)new Name(this, n)).ToList(); }
        }

        public IWorksheets Worksheets
        {
            get { return this; }
        }

        IWorksheet IWorksheets.this[string name]
        {
            get
            {
                IXLWorksheet ws;
                return name != null && m_workbook.TryGetWorksheet(name, out ws) ? new Worksheet(this, ws) : null;
            }
        }

        public void Close()
        {
            if (m_workbook != null)
            {
                m_workbook.Dispose();
                m_workbook = null;
            }
        }

        /// <summary>
        /// Resolves "Sheet!A1:B2" (optionally with '=', quotes and '$'); without a sheet part the
        /// default sheet is used. Returns null for anything else.
        /// </summary>
        internal IRange Evaluate(string reference, IXLWorksheet defaultSheet)
        {
            if (string.IsNullOrEmpty(reference))
                return null;
            string str = reference.Trim().TrimStart('=');
            IXLWorksheet ws = defaultSheet;
            int iExclamation = str.LastIndexOf('!');
            if (iExclamation >= 0)
            {
                string strSheet = str.Substring(0, iExclamation).Trim('\'');
                if (!m_workbook.TryGetWorksheet(strSheet, out ws))
                    return null;
                str = str.Substring(iExclamation + 1);
            }
            if (ws == null || str.IndexOfAny(new[] { ',', '(', ' ' }) >= 0)
                return null;
            try
            {
                IXLRange range = ws.Range(str.Replace("$", ""));
                return range == null ? null : new Range(ws, range);
            }
            catch (ArgumentException)
            {
                return null;
            }
        }
    }

    internal class Worksheet : IWorksheet
    {
        private readonly Workbook m_workbook;
        private readonly IXLWorksheet m_sheet;

        internal Worksheet(Workbook workbook, IXLWorksheet sheet)
        {
            m_workbook = workbook;
            m_sheet = sheet;
        }

        public string Name
        {
            get { return m_sheet.Name; }
        }

        public IRange Range
        {
            get { return new Range(m_sheet, m_sheet.Range(1, 1, XLHelper.MaxRowNumber, XLHelper.MaxColumnNumber)); }
        }

        public IRange Cells
        {
            get { return Range; }
        }

        public IRange UsedRange
        {
            get
            {
                IXLRange used = m_sheet.RangeUsed();
                return new Range(m_sheet, used ?? m_sheet.Range(1, 1, 1, 1));
            }
        }

        public IRange EvaluateRange(string reference)
        {
            return m_workbook.Evaluate(reference, m_sheet);
        }
    }

    internal class Range : IRange
    {
        private readonly IXLWorksheet m_sheet;
        private readonly IXLRange m_range;

        internal Range(IXLWorksheet sheet, IXLRange range)
        {
            m_sheet = sheet;
            m_range = range;
        }

        public string Address
        {
            get { return m_range.RangeAddress.ToStringFixed(XLReferenceStyle.A1); }
        }

        public IRange this[string address]
        {
            get { return new Range(m_sheet, m_sheet.Range(address.Replace("$", ""))); }
        }

        public DataTable GetDataTable(GetDataFlags flags)
        {
            bool fText = (flags & GetDataFlags.FormattedText) == GetDataFlags.FormattedText;
            DataTable dt = new DataTable();

            // Only the part of the range holding cells in use is read.
            IXLRange used = m_sheet.RangeUsed();
            if (used == null)
                return dt;
            int nFirstRow = m_range.RangeAddress.FirstAddress.RowNumber;
            int nFirstColumn = m_range.RangeAddress.FirstAddress.ColumnNumber;
            int nLastRow = Math.Min(m_range.RangeAddress.LastAddress.RowNumber, used.RangeAddress.LastAddress.RowNumber);
            int nLastColumn = Math.Min(m_range.RangeAddress.LastAddress.ColumnNumber, used.RangeAddress.LastAddress.ColumnNumber);
            if (nFirstRow > nLastRow || nFirstColumn > nLastColumn)
                return dt;

            for (int iColumn = nFirstColumn; iColumn <= nLastColumn; iColumn++)
            {
                string strName = m_sheet.Cell(nFirstRow, iColumn).GetFormattedString().Trim();
                if (strName.Length == 0)
                    strName = "Column" + (iColumn - nFirstColumn + 1);
                string strUnique = strName;
                for (int n = 2; dt.Columns.Contains(strUnique); n++)
                    strUnique = strName + "_" + n;
                dt.Columns.Add(strUnique, fText ? typeof(string) : typeof(object));
            }

            for (int iRow = nFirstRow + 1; iRow <= nLastRow; iRow++)
            {
                DataRow row = dt.NewRow();
                for (int iColumn = nFirstColumn; iColumn <= nLastColumn; iColumn++)
                {
                    IXLCell cell = m_sheet.Cell(iRow, iColumn);
                    if (!cell.IsEmpty())
                        row[iColumn - nFirstColumn] = fText ? (object)GetText(cell) : cell.Value;
                }
                dt.Rows.Add(row);
            }
            return dt;
        }

        /// <summary>
        /// The text a cell displays: a value with a number format of its own is formatted by it.
        /// </summary>
        private static string GetText(IXLCell cell)
        {
            string strFormat = cell.Style.NumberFormat.Format;
            if ((cell.DataType == XLDataType.Number || cell.DataType == XLDataType.DateTime) && !string.IsNullOrEmpty(strFormat))
            {
                NumberFormat format = new NumberFormat(strFormat);
                if (format.IsValid)
                    return format.Format(cell.Value, CultureInfo.CurrentCulture);
            }
            return cell.GetFormattedString();
        }

        /// <summary>
        /// The sheet-qualified address, e.g. "Sheet1!$A$1:$C$4".
        /// </summary>
        public override string ToString()
        {
            return m_sheet.Name + "!" + Address;
        }
    }

    internal class Name : IName
    {
        private readonly Workbook m_workbook;
        private readonly IXLNamedRange m_name;

        internal Name(Workbook workbook, IXLNamedRange name)
        {
            m_workbook = workbook;
            m_name = name;
        }

        string IName.Name
        {
            get { return m_name.Name; }
        }

        public string RefersTo
        {
            get { return "=" + m_name.RefersTo; }
        }

        public IRange RefersToRange
        {
            get { return m_workbook.Evaluate(m_name.RefersTo, null); }
        }
    }
}

namespace SpreadsheetGear.Data
{
    /// <summary>
    /// How IRange.GetDataTable reads the cells.
    /// </summary>
    [Flags]
    public enum GetDataFlags
    {
        /// <summary>Values as the cells display them, all columns of type string.</summary>
        FormattedText = 1
    }
}
