using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;

namespace PrinoNex
{
	/// <summary>
	/// Reads a delimited or fixed-width text file into rows of string fields.
	/// </summary>
	/// <remarks>
	/// Rows are counted from 1. With SpecificRowHasHeader the row SkipHeaderRows (0 or 1 meaning
	/// the first row) holds the column names and the rows above it are left out. SkipDataRows is
	/// the number of the first data row; 0 means the row after the header. Empty rows are left
	/// out and not counted. MaxRows above zero limits the number of rows returned.
	/// </remarks>
	public class CsvParser
	{
		public CsvParser(String _strFilename)
		{
			m_strFilename = _strFilename;
		}

		#region Settings

		public String RowDelimiter
		{
			get { return m_strRowDelimiter; }
			set { m_strRowDelimiter = value; }
		}

		public Char[] ColumnDelimiter
		{
			get { return m_archColumnDelimiter; }
			set { m_archColumnDelimiter = value; }
		}

		public Boolean UseTextQualifier
		{
			get { return m_fUseTextQualifier; }
			set { m_fUseTextQualifier = value; }
		}

		public Char TextQualifier
		{
			get { return m_chTextQualifier; }
			set { m_chTextQualifier = value; }
		}

		public Boolean FixedWidth
		{
			get { return m_fFixedWidth; }
			set { m_fFixedWidth = value; }
		}

		public Int32[] ColumnWidths
		{
			get { return m_arnColumnWidths; }
			set { m_arnColumnWidths = value; }
		}

		public Boolean SpecificRowHasHeader
		{
			get { return m_fSpecificRowHasHeader; }
			set { m_fSpecificRowHasHeader = value; }
		}

		public Int32 SkipHeaderRows
		{
			get { return m_nSkipHeaderRows; }
			set { m_nSkipHeaderRows = value; }
		}

		public Int32 SkipDataRows
		{
			get { return m_nSkipDataRows; }
			set { m_nSkipDataRows = value; }
		}

		public Int32 MaxRows
		{
			get { return m_nMaxRows; }
			set { m_nMaxRows = value; }
		}

		/// <summary>
		/// Gets/sets the number of columns of a delimited file; 0 takes it from the header or the first data row.
		/// </summary>
		public Int32 ExpectedColumnCount
		{
			get { return m_nExpectedColumnCount; }
			set { m_nExpectedColumnCount = value; }
		}

		public Boolean DetectEncodingFromByteOrderMarks
		{
			get { return m_fDetectEncodingFromByteOrderMarks; }
			set { m_fDetectEncodingFromByteOrderMarks = value; }
		}

		/// <summary>
		/// Gets/sets the encoding of the file; null reads it with the system's default encoding.
		/// </summary>
		public Encoding Encoding
		{
			get { return m_encoding; }
			set { m_encoding = value; }
		}

		#endregion

		#region Reading

		/// <summary>
		/// Reads the file from its start into a table of string columns.
		/// </summary>
		public DataTable GetDataTable()
		{
			DataTable dt = new DataTable();
			m_lstnRowsWithWrongNumberOfColumns.Clear();
			using (TextReader reader = OpenReader())
			{
				Int32 nRowNumber;
				List<String> lstHeader = ReadUpToFirstDataRow(reader, out nRowNumber);
				Int32 cnExpected = GetExpectedColumnCount(lstHeader);
				if (cnExpected >= 0)
					AddColumns(dt, lstHeader, cnExpected);

				List<String> lstFields;
				while ((m_nMaxRows <= 0 || dt.Rows.Count < m_nMaxRows) &&
					(lstFields = ReadRow(reader, ref nRowNumber)) != null)
				{
					if (cnExpected < 0)
					{
						cnExpected = lstFields.Count;
						AddColumns(dt, null, cnExpected);
					}
					CheckColumnCount(lstFields, cnExpected, nRowNumber);
					// Rows longer than the header get columns of their own.
					if (lstFields.Count > dt.Columns.Count)
						AddColumns(dt, null, lstFields.Count);

					DataRow row = dt.NewRow();
					for (Int32 i = 0; i < lstFields.Count; i++)
						row[i] = lstFields[i];
					dt.Rows.Add(row);
				}
			}
			return dt;
		}

		/// <summary>
		/// Reads the next data rows into the record table, continuing where the previous call stopped.
		/// </summary>
		/// <param name="_nMaxRecords">Maximum number of rows to read in this call</param>
		/// <param name="_dataTable">The table receiving the records</param>
		/// <param name="_anVisibleColumns">Indexes of the file columns to take, null for all</param>
		/// <returns>The number of rows read</returns>
		public Int32 GetDataRows(Int32 _nMaxRecords, DataRecordTable _dataTable, List<Int32> _anVisibleColumns)
		{
			if (m_readerRows == null)
			{
				m_lstnRowsWithWrongNumberOfColumns.Clear();
				m_readerRows = OpenReader();
				List<String> lstHeader = ReadUpToFirstDataRow(m_readerRows, out m_nRowNumber);
				m_cnRowsColumns = GetExpectedColumnCount(lstHeader);
				m_cnRowsRead = 0;
			}

			// The record columns follow the file's column order.
			List<Int32> anColumns = null;
			if (_anVisibleColumns != null)
			{
				anColumns = new List<Int32>(_anVisibleColumns);
				anColumns.Sort();
			}

			Int32 cnRead = 0;
			List<String> lstFields;
			while (cnRead < _nMaxRecords &&
				(m_nMaxRows <= 0 || m_cnRowsRead < m_nMaxRows) &&
				(lstFields = ReadRow(m_readerRows, ref m_nRowNumber)) != null)
			{
				if (m_cnRowsColumns < 0)
					m_cnRowsColumns = lstFields.Count;
				CheckColumnCount(lstFields, m_cnRowsColumns, m_nRowNumber);

				Object[] arRecord = _dataTable.NewRecord();
				Int32 cnValues = anColumns == null ? lstFields.Count : anColumns.Count;
				for (Int32 i = 0; i < cnValues && i < arRecord.Length; i++)
				{
					Int32 iField = anColumns == null ? i : anColumns[i];
					arRecord[i] = iField < lstFields.Count ? (Object)lstFields[iField] : DBNull.Value;
				}
				_dataTable.Add(arRecord);
				cnRead++;
				m_cnRowsRead++;
			}
			return cnRead;
		}

		/// <summary>
		/// Ends the reading of GetDataRows and frees the file.
		/// </summary>
		public void EndGetDataRows()
		{
			if (m_readerRows != null)
			{
				m_readerRows.Close();
				m_readerRows = null;
			}
		}

		/// <summary>
		/// Starts over: the next read begins at the start of the file with the current settings.
		/// </summary>
		public void Reset()
		{
			EndGetDataRows();
			m_lstnRowsWithWrongNumberOfColumns.Clear();
		}

		public void Close()
		{
			EndGetDataRows();
		}

		/// <summary>
		/// Numbers of the rows whose number of fields differs from the columns.
		/// </summary>
		public List<Int32> m_lstnRowsWithWrongNumberOfColumns = new List<Int32>();

		#endregion

		#region Guessing

		/// <summary>
		/// Returns the row delimiter the file uses: "\r\n", "\n" or "\r" ("\r\n" when there is none).
		/// </summary>
		public String GuessRowDelimiter()
		{
			String strSample = ReadSample();
			Int32 i = strSample.IndexOfAny(new Char[] { '\r', '\n' });
			if (i < 0)
				return "\r\n";
			if (strSample[i] == '\n')
				return "\n";
			return i + 1 < strSample.Length && strSample[i + 1] == '\n' ? "\r\n" : "\r";
		}

		/// <summary>
		/// Returns the column delimiter found the same number of times in most of the first rows.
		/// </summary>
		public Char GuessDelimiter()
		{
			Char[] archCandidates = new Char[] { ',', ';', '\t', '|', ':', '#', ' ' };
			String[] astrLines = ReadSample().Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
			Int32 cnLines = Math.Min(astrLines.Length, 20);

			Char chBest = ',';
			Int32 nBestScore = 0;
			foreach (Char ch in archCandidates)
			{
				// Score: the rows sharing the most frequent non-zero count, weighted by that count.
				Dictionary<Int32, Int32> dictCounts = new Dictionary<Int32, Int32>();
				for (Int32 iLine = 0; iLine < cnLines; iLine++)
				{
					if (astrLines[iLine].Length == 0)
						continue;
					Int32 n = CountOutsideQualifier(astrLines[iLine], ch);
					if (n > 0)
						dictCounts[n] = dictCounts.ContainsKey(n) ? dictCounts[n] + 1 : 1;
				}
				foreach (KeyValuePair<Int32, Int32> kvp in dictCounts)
				{
					Int32 nScore = kvp.Value * 1000 + kvp.Key;
					if (nScore > nBestScore)
					{
						nBestScore = nScore;
						chBest = ch;
					}
				}
			}
			return chBest;
		}

		/// <summary>
		/// Returns the encoding of the file: by its byte order mark, UTF-8 when its bytes are valid
		/// UTF-8 beyond ASCII, otherwise Encoding.Default.
		/// </summary>
		public Encoding GuessEncoding()
		{
			Byte[] arBytes;
			using (FileStream fs = new FileStream(m_strFilename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
			{
				arBytes = new Byte[(Int32)Math.Min(fs.Length, 65536)];
				Int32 cnRead = 0;
				while (cnRead < arBytes.Length)
				{
					Int32 n = fs.Read(arBytes, cnRead, arBytes.Length - cnRead);
					if (n <= 0)
						break;
					cnRead += n;
				}
			}

			if (arBytes.Length >= 3 && arBytes[0] == 0xEF && arBytes[1] == 0xBB && arBytes[2] == 0xBF)
				return Encoding.UTF8;
			if (arBytes.Length >= 2 && arBytes[0] == 0xFF && arBytes[1] == 0xFE)
				return Encoding.Unicode;
			if (arBytes.Length >= 2 && arBytes[0] == 0xFE && arBytes[1] == 0xFF)
				return Encoding.BigEndianUnicode;

			Boolean fNonAscii = false;
			for (Int32 i = 0; i < arBytes.Length; i++)
			{
				if (arBytes[i] < 0x80)
					continue;
				fNonAscii = true;
				Int32 cnFollow = arBytes[i] >= 0xF0 ? 3 : arBytes[i] >= 0xE0 ? 2 : arBytes[i] >= 0xC0 ? 1 : -1;
				if (cnFollow < 0)
					return Encoding.Default;
				for (Int32 k = 1; k <= cnFollow; k++)
				{
					// A sequence cut by the end of the sample counts as valid.
					if (i + k >= arBytes.Length)
						break;
					if ((arBytes[i + k] & 0xC0) != 0x80)
						return Encoding.Default;
				}
				i += cnFollow;
			}
			return fNonAscii ? Encoding.UTF8 : Encoding.Default;
		}

		/// <summary>
		/// Returns the column widths of a fixed-width file, found from the character positions
		/// that are blank in every one of the first rows.
		/// </summary>
		/// <param name="_fRightAligned">True if the values are right aligned in their columns</param>
		public List<Int32> GuessColumns(Boolean _fRightAligned)
		{
			List<String> lstLines = new List<String>();
			using (TextReader reader = OpenReader())
			{
				String strLine;
				while (lstLines.Count < 100 && (strLine = ReadRecordText(reader, false)) != null)
				{
					if (strLine.Length > 0)
						lstLines.Add(strLine.Replace('\t', ' '));
				}
			}

			Int32 nLength = 0;
			foreach (String str in lstLines)
				nLength = Math.Max(nLength, str.Length);

			Boolean[] arfUsed = new Boolean[nLength];
			foreach (String str in lstLines)
				for (Int32 i = 0; i < str.Length; i++)
					if (str[i] != ' ')
						arfUsed[i] = true;

			// Each run of used positions is one column.
			List<Int32> lstnWidths = new List<Int32>();
			Int32 nColumnStart = 0;
			for (Int32 i = 0; i < nLength; i++)
			{
				Boolean fRunStart = arfUsed[i] && (i == 0 || !arfUsed[i - 1]);
				Boolean fRunEnd = arfUsed[i] && (i == nLength - 1 || !arfUsed[i + 1]);
				if (_fRightAligned)
				{
					// Blanks in front of a value belong to its column.
					if (fRunEnd)
					{
						lstnWidths.Add(i + 1 - nColumnStart);
						nColumnStart = i + 1;
					}
				}
				else if (fRunStart && i > 0)
				{
					// Blanks after a value belong to its column.
					lstnWidths.Add(i - nColumnStart);
					nColumnStart = i;
				}
			}
			if (!_fRightAligned && nLength > nColumnStart)
				lstnWidths.Add(nLength - nColumnStart);
			// A first column of blanks only is joined to the next one.
			if (!_fRightAligned && lstnWidths.Count > 1 && nLength > 0 && !arfUsed[0])
			{
				lstnWidths[1] += lstnWidths[0];
				lstnWidths.RemoveAt(0);
			}
			return lstnWidths;
		}

		/// <summary>
		/// Returns the data type all non-empty values of a column can be read as.
		/// </summary>
		/// <param name="_dt">A table read by GetDataTable</param>
		/// <param name="_iColumn">Index of the column</param>
		/// <param name="_nFirstDataRow">Number of the first data row in the file; table rows above it are left out</param>
		public ColumnDataType GuessColumnDataType(DataTable _dt, Int32 _iColumn, Int32 _nFirstDataRow)
		{
			// The table starts at the first row GetDataTable placed in it.
			Int32 iFirstRow = Math.Max(0, _nFirstDataRow - m_nFirstTableRowNumber);

			Boolean fInt32 = true, fInt64 = true, fDouble = true, fBoolean = true, fDate = true, fDateTime = true;
			Int32 cnValues = 0;
			for (Int32 iRow = iFirstRow; iRow < _dt.Rows.Count; iRow++)
			{
				Object obj = _dt.Rows[iRow][_iColumn];
				String str = obj == null || obj == DBNull.Value ? String.Empty : obj.ToString().Trim();
				if (str.Length == 0)
					continue;
				cnValues++;

				Int32 n;
				Int64 l;
				Double r;
				Boolean f;
				DateTime dtm;
				fInt32 = fInt32 && Int32.TryParse(str, NumberStyles.Integer, CultureInfo.InvariantCulture, out n);
				fInt64 = fInt64 && Int64.TryParse(str, NumberStyles.Integer, CultureInfo.InvariantCulture, out l);
				fDouble = fDouble && (Double.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out r) ||
				                      Double.TryParse(str, NumberStyles.Float, CultureInfo.CurrentCulture, out r));
				fBoolean = fBoolean && Boolean.TryParse(str, out f);
				Boolean fIsDateTime = DateTime.TryParse(str, CultureInfo.CurrentCulture, DateTimeStyles.None, out dtm) ||
				                      DateTime.TryParse(str, CultureInfo.InvariantCulture, DateTimeStyles.None, out dtm);
				fDateTime = fDateTime && fIsDateTime;
				fDate = fDate && fIsDateTime && dtm.TimeOfDay == TimeSpan.Zero && str.IndexOf(':') < 0;
			}

			if (cnValues == 0)
				return ColumnDataType.String;
			if (fInt32)
				return ColumnDataType.Int32;
			if (fInt64)
				return ColumnDataType.Int64;
			if (fDouble)
				return ColumnDataType.Double;
			if (fBoolean)
				return ColumnDataType.Boolean;
			if (fDate)
				return ColumnDataType.Date;
			if (fDateTime)
				return ColumnDataType.DateTime;
			return ColumnDataType.String;
		}

		#endregion

		#region Implementation

		private TextReader OpenReader()
		{
			Encoding encoding = m_encoding ?? Encoding.Default;
			return new StreamReader(new FileStream(m_strFilename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite),
			                        encoding, m_fDetectEncodingFromByteOrderMarks);
		}

		private String ReadSample()
		{
			using (TextReader reader = OpenReader())
			{
				Char[] archBuffer = new Char[65536];
				Int32 cnRead = reader.ReadBlock(archBuffer, 0, archBuffer.Length);
				return new String(archBuffer, 0, cnRead);
			}
		}

		/// <summary>
		/// Reads the rows up to the first data row. Returns the header fields, or null without a header row.
		/// </summary>
		private List<String> ReadUpToFirstDataRow(TextReader _reader, out Int32 _nRowNumber)
		{
			_nRowNumber = 0;
			Int32 nHeaderRow = m_fSpecificRowHasHeader ? Math.Max(m_nSkipHeaderRows, 1) : 0;
			Int32 nFirstDataRow = Math.Max(m_nSkipDataRows, nHeaderRow + 1);
			List<String> lstHeader = null;
			while (_nRowNumber < nFirstDataRow - 1)
			{
				List<String> lstFields = ReadRow(_reader, ref _nRowNumber);
				if (lstFields == null)
					break;
				if (_nRowNumber == nHeaderRow)
					lstHeader = lstFields;
			}
			m_nFirstTableRowNumber = nFirstDataRow;
			return lstHeader;
		}

		/// <summary>
		/// Returns the number of columns, or -1 when the first data row is to give it.
		/// </summary>
		private Int32 GetExpectedColumnCount(List<String> _lstHeader)
		{
			if (m_fFixedWidth)
				return m_arnColumnWidths == null ? 0 : m_arnColumnWidths.Length;
			if (m_nExpectedColumnCount > 0)
				return m_nExpectedColumnCount;
			if (_lstHeader != null)
				return _lstHeader.Count;
			return -1;
		}

		private void CheckColumnCount(List<String> _lstFields, Int32 _cnExpected, Int32 _nRowNumber)
		{
			if (!m_fFixedWidth && _lstFields.Count != _cnExpected)
				m_lstnRowsWithWrongNumberOfColumns.Add(_nRowNumber);
		}

		/// <summary>
		/// Adds columns up to the given count, named by the header where there is one.
		/// </summary>
		private static void AddColumns(DataTable _dt, List<String> _lstHeader, Int32 _cnColumns)
		{
			for (Int32 i = _dt.Columns.Count; i < _cnColumns; i++)
			{
				String strName = _lstHeader != null && i < _lstHeader.Count ? _lstHeader[i].Trim() : String.Empty;
				if (strName.Length == 0)
					strName = "Column" + (i + 1).ToString(CultureInfo.InvariantCulture);
				String strUnique = strName;
				for (Int32 n = 2; _dt.Columns.Contains(strUnique); n++)
					strUnique = strName + "_" + n.ToString(CultureInfo.InvariantCulture);
				_dt.Columns.Add(strUnique, typeof(String));
			}
		}

		/// <summary>
		/// Reads the fields of the next non-empty row, or null at the end of the file.
		/// </summary>
		private List<String> ReadRow(TextReader _reader, ref Int32 _nRowNumber)
		{
			Boolean fQualified = !m_fFixedWidth && m_fUseTextQualifier;
			String strRecord;
			do
			{
				strRecord = ReadRecordText(_reader, fQualified);
				if (strRecord == null)
					return null;
			}
			while (strRecord.Length == 0);

			_nRowNumber++;
			return m_fFixedWidth ? SplitFixedWidth(strRecord) : SplitDelimited(strRecord);
		}

		/// <summary>
		/// Reads the text of one row up to the row delimiter; inside a text qualifier the row
		/// delimiter is part of the value.
		/// </summary>
		private String ReadRecordText(TextReader _reader, Boolean _fQualified)
		{
			String strDelimiter = String.IsNullOrEmpty(m_strRowDelimiter) ? "\r\n" : m_strRowDelimiter;
			StringBuilder sb = new StringBuilder();
			Boolean fInQualifier = false;
			Int32 ch = _reader.Read();
			if (ch < 0)
				return null;
			while (ch >= 0)
			{
				if (_fQualified && ch == m_chTextQualifier)
					fInQualifier = !fInQualifier;
				sb.Append((Char)ch);
				if (!fInQualifier && EndsWith(sb, strDelimiter))
				{
					sb.Length -= strDelimiter.Length;
					break;
				}
				ch = _reader.Read();
			}
			return sb.ToString();
		}

		private static Boolean EndsWith(StringBuilder _sb, String _str)
		{
			if (_sb.Length < _str.Length)
				return false;
			for (Int32 i = 0; i < _str.Length; i++)
				if (_sb[_sb.Length - _str.Length + i] != _str[i])
					return false;
			return true;
		}

		private List<String> SplitDelimited(String _strRecord)
		{
			List<String> lstFields = new List<String>();
			Char[] archDelimiter = m_archColumnDelimiter ?? new Char[] { ',' };
			StringBuilder sb = new StringBuilder();
			Boolean fInQualifier = false;
			for (Int32 i = 0; i < _strRecord.Length; i++)
			{
				Char ch = _strRecord[i];
				if (m_fUseTextQualifier && ch == m_chTextQualifier)
				{
					// A doubled qualifier inside a qualified value stands for the qualifier itself.
					if (fInQualifier && i + 1 < _strRecord.Length && _strRecord[i + 1] == m_chTextQualifier)
					{
						sb.Append(ch);
						i++;
					}
					else
					{
						fInQualifier = !fInQualifier;
					}
				}
				else if (!fInQualifier && Array.IndexOf(archDelimiter, ch) >= 0)
				{
					lstFields.Add(sb.ToString());
					sb.Length = 0;
				}
				else
				{
					sb.Append(ch);
				}
			}
			lstFields.Add(sb.ToString());
			return lstFields;
		}

		private List<String> SplitFixedWidth(String _strRecord)
		{
			List<String> lstFields = new List<String>();
			Int32 nPos = 0;
			foreach (Int32 nWidth in m_arnColumnWidths ?? new Int32[0])
			{
				String str = nPos < _strRecord.Length ? _strRecord.Substring(nPos, Math.Min(nWidth, _strRecord.Length - nPos)) : String.Empty;
				lstFields.Add(str.Trim());
				nPos += nWidth;
			}
			return lstFields;
		}

		private Int32 CountOutsideQualifier(String _strLine, Char _ch)
		{
			Int32 n = 0;
			Boolean fInQualifier = false;
			foreach (Char ch in _strLine)
			{
				if (ch == '"')
					fInQualifier = !fInQualifier;
				else if (ch == _ch && !fInQualifier)
					n++;
			}
			return n;
		}

		#endregion

		#region Members

		private String m_strFilename;
		private String m_strRowDelimiter = "\r\n";
		private Char[] m_archColumnDelimiter = new Char[] { ',' };
		private Boolean m_fUseTextQualifier = true;
		private Char m_chTextQualifier = '"';
		private Boolean m_fFixedWidth;
		private Int32[] m_arnColumnWidths;
		private Boolean m_fSpecificRowHasHeader;
		private Int32 m_nSkipHeaderRows;
		private Int32 m_nSkipDataRows;
		private Int32 m_nMaxRows;
		private Int32 m_nExpectedColumnCount;
		private Boolean m_fDetectEncodingFromByteOrderMarks = true;
		private Encoding m_encoding;

		// Number of the file row the last table read starts with.
		private Int32 m_nFirstTableRowNumber = 1;

		// State of GetDataRows between its calls.
		private TextReader m_readerRows;
		private Int32 m_nRowNumber;
		private Int32 m_cnRowsColumns;
		private Int32 m_cnRowsRead;

		#endregion
	}
}
