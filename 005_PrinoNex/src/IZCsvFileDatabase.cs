/*
 * Exposes one delimited or fixed-width text file through IPrinoNex, so callers can read its
 * columns and rows as if it were a single table. Each read creates a CsvParser on Filename,
 * configures it through InitParser from the settings held here, reads, and closes it again. Paged
 * reads follow three steps: PreExecuteSqlStatement stores an open parser, a schema and the
 * visible-column list under a new integer handle in static tables; ExecuteSqlStatement with that
 * handle pulls the next batch; PostExecuteSqlStatement ends reading and clears the entries.
 * Catalog, table and server calls either throw or do nothing, and read failures are logged and
 * kept for GetLastError.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Data.Common;
using System.Text;
using PrinoNex.Model;
using IZLocalization;

namespace PrinoNex
{
	/// <summary>
	/// Every parse setting is a plain property so InitParser can copy it onto each new parser; the
	/// static handle tables further down are shared by all instances in the process.
	/// </summary>
	public class IZCsvFileDatabase : IPrinoNex
	{
		/// <summary>
		/// Only the filename is set here, so every other setting keeps its field initializer:
		/// MaxRows -1, quote '"', header expected, and CsvDelimiterChar still holding its
		/// placeholder 'x' until it is assigned.
		/// </summary>
		public IZCsvFileDatabase(String _strFilename)
		{
			m_strFilename = _strFilename;
		}

		/// <summary>
		/// This overload switches UseSpecificSkipHeaderRows off and sets SkipHeaderRows to 0, so
		/// InitParser never passes a header skip count and the parser keeps its own default;
		/// _fFirstRowHasHeader feeds SpecificRowHasHeader.
		/// </summary>
		public IZCsvFileDatabase(String _strFilename,
													 SqlCreationFlags _flagsSqlCreation,
													 String _strTableBeginQuoteChar,
													 String _strTableEndQuoteChar,
													 String _strColumnBeginQuoteChar,
													 String _strColumnEndQuoteChar,
													 Encoding _encoding,
													 Boolean _fDetectEncodingFromByteOrderMarks,
													 Char _chCsvDelimiter,
													 Char _chCsvQuote,
													 Boolean _fFirstRowHasHeader,
													 Int32 _nSkipDataRows,
													 Int32 _nMaxRows,
													 Boolean _fFixedWidthColumns,
													 List< Int32 > _lstnFixedColumnWidths)
		{
			m_strFilename = _strFilename;
			SqlCreationFlags = _flagsSqlCreation;
			TableBeginQuoteChar = _strTableBeginQuoteChar;
			TableEndQuoteChar = _strTableEndQuoteChar;
			ColumnBeginQuoteChar = _strColumnBeginQuoteChar;
			ColumnEndQuoteChar = _strColumnEndQuoteChar;
			Encoding = _encoding;
			DetectEncodingFromByteOrderMarks = _fDetectEncodingFromByteOrderMarks;
			CsvDelimiterChar = _chCsvDelimiter;
			CsvQuoteChar = _chCsvQuote;
			SpecificRowHasHeader = _fFirstRowHasHeader;
			SkipDataRows = _nSkipDataRows;
			MaxRows = _nMaxRows;
			FixedWidthColumns = _fFixedWidthColumns;
			FixedColumnWidths = _lstnFixedColumnWidths;
			UseSpecificSkipHeaderRows = false;
			SkipHeaderRows = 0;
		}

		/// <summary>
		/// Takes the same settings as the overload above but turns UseSpecificSkipHeaderRows on, so
		/// InitParser hands _nSkipHeaderRows to the parser whenever _fSpecificRowHasHeader is also
		/// true.
		/// </summary>
		public IZCsvFileDatabase(String _strFilename,
													 SqlCreationFlags _flagsSqlCreation,
													 String _strTableBeginQuoteChar,
													 String _strTableEndQuoteChar,
													 String _strColumnBeginQuoteChar,
													 String _strColumnEndQuoteChar,
													 Encoding _encoding,
													 Boolean _fDetectEncodingFromByteOrderMarks,
													 Char _chCsvDelimiter,
													 Char _chCsvQuote,
													 Boolean _fSpecificRowHasHeader,
													 Int32 _nSkipHeaderRows,
													 Int32 _nSkipDataRows,
													 Int32 _nMaxRows,
													 Boolean _fFixedWidthColumns,
													 List< Int32 > _lstnFixedColumnWidths)
		{
			m_strFilename = _strFilename;
			SqlCreationFlags = _flagsSqlCreation;
			TableBeginQuoteChar = _strTableBeginQuoteChar;
			TableEndQuoteChar = _strTableEndQuoteChar;
			ColumnBeginQuoteChar = _strColumnBeginQuoteChar;
			ColumnEndQuoteChar = _strColumnEndQuoteChar;
			Encoding = _encoding;
			DetectEncodingFromByteOrderMarks = _fDetectEncodingFromByteOrderMarks;
			CsvDelimiterChar = _chCsvDelimiter;
			CsvQuoteChar = _chCsvQuote;
			SkipDataRows = _nSkipDataRows;
			MaxRows = _nMaxRows;
			FixedWidthColumns = _fFixedWidthColumns;
			FixedColumnWidths = _lstnFixedColumnWidths;
			UseSpecificSkipHeaderRows = true;
			SpecificRowHasHeader = _fSpecificRowHasHeader;
			SkipHeaderRows = _nSkipHeaderRows;
		}

		/// <summary>
		/// Flattens the settings into name/value pairs: Encoding is stored by its WebName (or
		/// null), SpecificRowHasHeader goes under the key "FirstRowHasHeader", and
		/// _fIncludePassword has no effect. Fixed widths become a count plus one numbered key per
		/// width, e.g. widths {5, 10} give NumFixedColumnWidths=2, FixedColumnWidths0=5,
		/// FixedColumnWidths1=10.
		/// </summary>
		public Hashtable GetConnectInfo(Boolean _fIncludePassword)
		{
			Hashtable result = new Hashtable();
			result.Add("Filename", Filename);
			result.Add("SqlCreationFlags", SqlCreationFlags);
			result.Add("TableBeginQuoteChar", TableBeginQuoteChar);
			result.Add("TableEndQuoteChar", TableEndQuoteChar);
			result.Add("ColumnBeginQuoteChar", ColumnBeginQuoteChar);
			result.Add("ColumnEndQuoteChar", ColumnEndQuoteChar);
			result.Add("Encoding", Encoding == null ? null : Encoding.WebName);
			result.Add("DetectEncodingFromByteOrderMarks", DetectEncodingFromByteOrderMarks);
			result.Add("CsvDelimiterChar", CsvDelimiterChar);
			result.Add("CsvQuoteChar", CsvQuoteChar);
			result.Add("FirstRowHasHeader", SpecificRowHasHeader);
			result.Add("UseSpecificSkipHeaderRows", UseSpecificSkipHeaderRows);
			result.Add("SkipHeaderRows", SkipHeaderRows);
			result.Add("SkipDataRows", SkipDataRows);
			result.Add("MaxRows", MaxRows);
			result.Add("FixedWidthColumns", FixedWidthColumns);
			if (FixedWidthColumns)
			{
				result.Add("NumFixedColumnWidths", FixedColumnWidths.Count);
				for (Int32 i=0; i<FixedColumnWidths.Count; i++)
				{
					result.Add("FixedColumnWidths" + i.ToString(), FixedColumnWidths[i]);
				}
			}

			return result;
		}

		/// <summary>
		/// Both arguments are ignored; the text depends only on Filename.
		/// </summary>
		public String GetDisplayInfo(String _strCatalog, Boolean _fShortInfoOnly)
		{
			return "CSV ('" + Filename + "')";
		}

		public IList<DataRelationInfo> GetRelations(String catalog)
		{
			// Csv files do not have relations:
			return new List<DataRelationInfo>();
		}

		public void SetHost(String strDatabaseSource) 
		{
			// Shouldn't be called, but in case it is: Ignore it.
		}

		public void SetTimeout(Int32 timeout)
		{
			// Shouldn't be called, but in case it is: Ignore it.
		}

		public Boolean NeedPassword()
		{
			// Shouldn't be called, but in case it is: Ignore it.
			return false;
		}

		public void SetCredentials(String _strUserId, String _strPassword)
		{
			// Shouldn't be called, but in case it is: Ignore it.
		}

		public void RemovePasswords()
		{
			// Shouldn't be called, but in case it is: Ignore it.
		}

		public String Filename
		{
			set {	m_strFilename = value; }
			get {	return m_strFilename;	}
		}

		public Char CsvDelimiterChar
		{
			get { return m_chCsvDelimiter; }
			set { m_chCsvDelimiter = value; }
		}

		public Char CsvQuoteChar
		{
			get { return m_chCsvQuote; }
			set { m_chCsvQuote = value; }
		}

		public Char CsvEscapeChar
		{
			get	{ return m_chCsvEscape;	}
			set	{	m_chCsvEscape = value; }
		}

		public Char CsvCommentChar
		{
			get	{ return m_chCsvComment;	}
			set	{	m_chCsvComment = value; }
		}

		public Boolean SpecificRowHasHeader
		{
			set	{ m_fSpecificRowHasHeader = value; }
			get { return m_fSpecificRowHasHeader; }
		}
		public Boolean UseSpecificSkipHeaderRows
		{
			set	{ m_fUseSpecificSkipHeaderRows = value; }
			get { return m_fUseSpecificSkipHeaderRows; }
		}

		public Int32 SkipHeaderRows
		{
			set	{ m_nSkipHeaderRows = value; }
			get { return m_nSkipHeaderRows; }
		}

		public Int32 SkipDataRows
		{
			set	{ m_nSkipDataRows = value; }
			get { return m_nSkipDataRows; }
		}

		public Int32 MaxRows
		{
			set	{ m_nMaxRows = value; }
			get { return m_nMaxRows; }
		}

		public Boolean FixedWidthColumns
		{
			set { m_fFixedWidthColumns = value; }
			get { return m_fFixedWidthColumns; }
		}

		public List<Int32> FixedColumnWidths
		{
			set { m_lstnFixedColumnWidths = value; }
			get { return m_lstnFixedColumnWidths; }
		}

		public Encoding Encoding
		{
			set { m_encoding = value; }
			get { return m_encoding; }
		}

		public Boolean DetectEncodingFromByteOrderMarks
		{
			set { m_fDetectEncodingFromByteOrderMarks = value; }
			get { return m_fDetectEncodingFromByteOrderMarks; }
		}


		/// <summary>
		/// Passes when the file opens with default StreamReader settings and one line can be read;
		/// the configured Encoding, delimiter and widths play no part. An empty file also passes,
		/// because ReadLine returns null there instead of throwing. On failure the message is
		/// stored with a "[CSV] " prefix and false is returned.
		/// </summary>
		public Boolean TestConnection()
		{
			Boolean fResult = true;
			System.IO.TextReader reader = null;
			try
			{
				reader = new System.IO.StreamReader(Filename);
				reader.ReadLine();
			}
			catch (Exception ex)
			{
				IZDumpManager.DumpException(ex);
				m_strLastError = "[CSV] ";
				m_strLastError += ex.Message;
				fResult = false;
			}
			finally
			{
				if (reader != null)
					reader.Close();
			}

			return fResult;
		}

    public Boolean ReadCatalogs(ref StringCollection _collstrDatabases)
    {
      // Not a valid call for CSV Data Source: Just return with an exception
      throw new Exception("The method or operation is not implemented.");
    }


    public Boolean ReadDataTables(String _strDatabase, ref List<TableInfo> _lstTables, Boolean _fIncludeSystemTables)
    {
      // Not a valid call for CSV Data Source: Just return with an exception
      throw new Exception("The method or operation is not implemented.");
    }

    public Boolean ReadDataViews(String _strDatabase, ref List<TableInfo> _lstViews, Boolean _fIncludeSystemViews)
    {
      // Not a valid call for CSV Data Source: Just return with an exception
      throw new Exception("The method or operation is not implemented.");
    }

    public DataTable ReadTableContents(String _strDatabase, String _strTable)
    {
      // Not a valid call for CSV Data Source: Just return with an exception
      throw new Exception("The method or operation is not implemented.");
    }

    /// <summary>
    /// Builds one ColumnInfo per column of a parse capped at 100 rows: names come from the parsed
    /// table, and each DataType is guessed by the parser from those sample rows with SkipDataRows
    /// passed along. The database, table and schema arguments are ignored. The list is replaced
    /// before parsing, so a failure returns false with an empty or partly filled list.
    /// </summary>
    public Boolean ReadDataColumns(ref List<ColumnInfo> _lstColumnInfo, String _strDatabase, String _strTableName, String _strSchemaName)
    {
      Boolean fResult = true;
      _lstColumnInfo = new List<ColumnInfo>();

      CsvParser parser = null;
      try
      {
        parser = new CsvParser(Filename);

				InitParser(parser);

        // We only need the first few lines to work out the schema,
        // so use a small MaxRows to speed this function up considerably:

        parser.MaxRows = 100;

        // A null table from the parser leaves the list empty while the method still returns true.
        DataTable datatable = parser.GetDataTable();
        if (datatable != null)
        {
          for (Int32 i = 0; i < datatable.Columns.Count; i++)
          {
            ColumnInfo ci = new ColumnInfo();

            ci.ColumnName = datatable.Columns[i].ColumnName;
            ci.DBTypeName = String.Empty;
            ci.DataType = parser.GuessColumnDataType(datatable, i, this.SkipDataRows);
            ci.Remarks = String.Empty;
            _lstColumnInfo.Add(ci);
          }
        }
      }
      catch (Exception ex)
      {
        IZDumpManager.DumpException(ex);
        m_strLastError = "[CSV]: ";
        m_strLastError += ex.Message;
        fResult = false;
      }
      finally
      {
        if (parser != null)
          parser.Close();
      }

      return fResult;
    }

    public DataTable ReadTableSchema(String _strDatabase, String _strTable)
    {
      // Not a valid call for CSV Data Source: Just return with an exception
      throw new Exception("The method or operation is not implemented.");
    }

    public Int32 ReadTableNumberOfRows(String _strDatabase, String _strTable)
    {
      // Not a valid call for CSV Data Source: Just return with an exception
      throw new Exception("The method or operation is not implemented.");
    }

    /// <summary>
    /// Looks at the SQL for only two things: a "SELECT COUNT(*)" prefix is answered by CalcNumRows,
    /// and otherwise the whole file is parsed and the select list is used only to drop columns. If
    /// parsing fails, the error is recorded and the table returned is whatever had been built,
    /// usually null.
    /// </summary>
    public DataTable ExecuteSqlStatement(String _strSql, String _strCatalogNotUsed)
    {
			#region Process Aggregates in CSV.
			// StartsWith here is case-sensitive, so "select count(*)" falls through to a full read
			// of the rows.
			if (_strSql.StartsWith("SELECT COUNT(*)"))
			{
				return CalcNumRows();
			}
			#endregion
      DataTable dataTable = null;
      CsvParser parser = null;
      try
      {
        parser = new CsvParser(Filename);

				InitParser(parser);

        dataTable = parser.GetDataTable();

				#region Give option for non-idempotent columns
				try
				{
					// Finding the visible columns this way is far from ideal but
					// avoids changing the entire framework for this problem:
					Int32 nFirstSquare = _strSql.IndexOf('[');
					// LastIndexOf takes the final "FROM ", so the select list runs from the first
					// '[' up to it. Both positions must be above 0 for any filtering to happen;
					// otherwise every parsed column is returned.
					Int32 nFrom = _strSql.LastIndexOf("FROM ");
					if (nFirstSquare > 0 && nFrom > 0)
					{
						// This splits the statement into a select list like
						// "[Products].[{ID*Name}], [Products].[Name]".
						string strSelectList = _strSql.Substring(nFirstSquare, nFrom - nFirstSquare);
						List<string> lstVisibleColumns = new List<string>();
						Int32 nLeftSquare = strSelectList.IndexOf('[');
						// Every bracketed name is collected, table names included:
						// "[Products].[Name], [Products].[ID]" yields PRODUCTS, NAME, PRODUCTS,
						// ID, so a column named like the table is kept as well.
						while (nLeftSquare >= 0)
						{
							Int32 nRightSquare = strSelectList.IndexOf(']', nLeftSquare);
							if (nRightSquare > 0)
							{
								// Got a column without any table / schema part:
								string strCol = strSelectList.Substring(nLeftSquare + 1, nRightSquare - nLeftSquare - 1);
								lstVisibleColumns.Add(strCol.ToUpper());
							}
							// With an unmatched '[' nRightSquare is -1, and searching from -1
							// throws; the empty catch below then leaves all columns in place.
							nLeftSquare = strSelectList.IndexOf('[', nRightSquare);
						}

						// Now remove fat ugly columns like {ID*Name}:
						for (Int32 i = dataTable.Columns.Count - 1; i >= 0; i--)
						{
							DataColumn dc = dataTable.Columns[i];
							// Both sides are upper-cased, so matching ignores case. The loop runs
							// backwards so that RemoveAt does not shift columns that are still to
							// be checked.
							if (!lstVisibleColumns.Contains(dc.ColumnName.ToUpper()))
							{
								dataTable.Columns.RemoveAt(i);
							}
						}
					}
				}
				catch { }
				#endregion
			}
      catch (Exception ex)
      {
        // The SQL text is logged with the exception, and the error gets the "[CSV]: " prefix used
        // by the other read paths.
        IZDumpManager.DumpException(ex, "ExecuteSqlStatement _strSql='" + _strSql + "'");
        m_strLastError = "[CSV]: ";
        m_strLastError += ex.Message;
      }
      finally
      {
        if (parser != null)
          parser.Close();
      }

      return dataTable;
    }

		/// <summary>
		/// Parses the whole file after InitParser has applied MaxRows and the skip settings, and
		/// returns a table with one Int32 column "CalculatedNumRows" and one row, e.g. 250 parsed
		/// rows give a single cell 250. Any failure, including a null table from the parser,
		/// returns null.
		/// </summary>
		private DataTable CalcNumRows()
		{
			DataTable dataTable = null;
			DataTable dtResult = null;
			CsvParser parser = null;
			Int32? nCountRows = null;
			try
			{
				parser = new CsvParser(Filename);

				InitParser(parser);

				dataTable = parser.GetDataTable();
				// A null table from GetDataTable throws here, and the catch turns that into a null
				// result.
				nCountRows = dataTable.Rows.Count;

				#region Build up result table.
				dtResult = new DataTable();
				dtResult.Columns.Add("CalculatedNumRows", typeof(Int32));
				DataRow row = dtResult.NewRow();
				row[0] = nCountRows;
				dtResult.Rows.Add(row);
				#endregion
			}
			catch (Exception ex)
			{
				IZDumpManager.DumpException(ex);
				m_strLastError = "[CSV]: ";
				m_strLastError += ex.Message;
				dtResult = null;
			}
			finally
			{
				if (parser != null)
					parser.Close();
			}

			return dtResult;
		}

    /// <summary>
    /// Parses up to 10 rows to derive a schema containing only the visible columns, then opens a
    /// second parser that stays open and registers it, together with the schema and the column
    /// list, under a new handle. The returned handle starts at 1, and 0 means registration failed.
    /// query and _strCatalogNotUsed are unused, and _strSql only appears in log messages. If the
    /// schema step fails, the handle is still registered with a null schema, and
    /// ExecuteSqlStatement then returns null for it.
    /// </summary>
    public Int32 PreExecuteSqlStatement(PellaRa.DataLayer.IDataQueryInfo query, 
                                        String _strSql, 
                                        String _strCatalogNotUsed,  
                                        List<Int32> _anVisibleColumns, 
                                        out DataTable _dtSchema)
    {
      Int32 nResult = 0;
      _dtSchema = null;
      CsvParser parser = null;
      try 
      {
				parser = new CsvParser(Filename);

				InitParser(parser);

				// We only need the first few lines to work out the schema, so
        // use a small MaxRows to speed this function up considerably:
				parser.MaxRows = 10;

        DataTable datatable = parser.GetDataTable();
				
				#region Remove invisible columns from datatable
				// When a table was parsed, the schema is read from a DataTableReader over the
				// filtered table, so it has one row per visible column; ExecuteSqlStatement sizes
				// its record table from that row count.
				if (datatable != null)
				{
					try
					{
            // _anVisibleColumns holds positions in the parsed table, and walking from the end
            // keeps the remaining positions valid: with 4 columns and visible {0, 2}, column 3 is
            // removed first, then column 1. A null list throws on Contains, and the empty catch
            // then leaves every column.
            for (Int32 i = datatable.Columns.Count - 1; i >= 0; i--)
						{
              DataColumn column = datatable.Columns[i];
              if (!_anVisibleColumns.Contains(i))
              {
                datatable.Columns.RemoveAt(i);
              }
            }
          }
					catch {}

          // Adjust _dtSchema accordingly:
          _dtSchema = datatable.CreateDataReader().GetSchemaTable();
				}
				#endregion
      } 
      catch (Exception ex)
      {
        IZDumpManager.DumpException(ex, "ExecuteSqlStatement _strSql='" + _strSql + "'");
        m_strLastError = "[CSV]: ";
        m_strLastError += ex.Message;
      } 
      finally
      {
        if (parser != null)
          parser.Close();
      }

      #region Shared, per execution handle
      try
      {
        // The first parser is already closed. This second one stays open and belongs to the handle
        // until PostExecuteSqlStatement, and its MaxRows is not reduced to 10.
        parser = new CsvParser(Filename);
        
				InitParser(parser);

        // The counter is static, so handles are unique across all instances; the three static
        // tables are all keyed by it.
        ++s_nExecuteHandle;
        s_htExecuteSchema.Add(s_nExecuteHandle, _dtSchema);
        s_htExecuteParser.Add(s_nExecuteHandle, parser);
        // Service shares one parser across many processes.
        // Thus, parser columns get messed up. Easy to retrieve here
        // when processing PreExecute for specific query:
        s_htExecuteColumns.Add(s_nExecuteHandle, _anVisibleColumns);
        nResult = s_nExecuteHandle;
      }
      catch (Exception ex)
      {
        IZDumpManager.DumpException(ex, "PreExecuteSqlStatement _strSql='" + _strSql + "'");
        // Unlike the other paths, no "[CSV]" prefix is added here, and nResult stays 0.
        m_strLastError = ex.Message;
      }
      #endregion

      return nResult;
    }

    
    /// <summary>
    /// Map each handle to its open CsvParser and its schema table. PostExecuteSqlStatement sets the
    /// values to null but leaves the keys.
    /// </summary>
    private static Hashtable s_htExecuteParser = new Hashtable();
    private static Hashtable s_htExecuteSchema = new Hashtable();

    // Service shares one parser across many processes.
    // Thus, parser columns get messed up. Easy to retrieve here
    // when processing PreExecute for specific query:
    private static Hashtable s_htExecuteColumns = new Hashtable();

    /// <summary>
    /// Holds the last handle issued; it is incremented before use, so the first handle is 1.
    /// </summary>
    private static Int32 s_nExecuteHandle = 0;

    /// <summary>
    /// Reads the next batch for a handle from PreExecuteSqlStatement: the stored parser continues
    /// where the previous call stopped and adds up to _nMaxRecords rows, limited to the stored
    /// visible columns, to a new DataRecordTable. _nStartRecord and query do not position the read,
    /// so batches come back in file order.
    /// </summary>
    public DataRecordTable ExecuteSqlStatement(Int32 _nExecuteHandle, 
                                               PellaRa.DataLayer.IDataQueryInfo query, 
                                               Int32 _nStartRecord, 
                                               Int32 _nMaxRecords, 
                                               Int32 numCompositeKeys = 0)
    {
      // We do not use the insert statement, we just reset the same
      // parser and read subsequent records. This uses less memory and
      // is quicker:

      DataRecordTable dataTable = null;
      CsvParser parser = null;
      List<int> anVisibleColumns = null;
      try
      {
        #region Grab parser, schema and execution info from Pre row processing.
        DataTable dtSchema = s_htExecuteSchema[_nExecuteHandle] as DataTable;
        parser = s_htExecuteParser[_nExecuteHandle] as CsvParser;
        anVisibleColumns = s_htExecuteColumns[_nExecuteHandle] as List<int>;
        #endregion

        #region Create data table from schema and Read input data.
        // The width is the number of schema rows (one per visible column) plus numCompositeKeys,
        // e.g. 3 visible columns and 2 composite keys give 5. An unknown or released handle gives
        // null lookups, so this line throws and the method returns null.
        dataTable = new DataRecordTable(dtSchema.Rows.Count + numCompositeKeys);
        parser.GetDataRows(_nMaxRecords, dataTable, anVisibleColumns);
        #endregion

        // Each successful call overwrites the flag, which is true when the parser's list of rows
        // with a wrong number of columns is not empty.
        m_bDataDoesNotMatchSchema = parser.m_lstnRowsWithWrongNumberOfColumns.Count > 0;

      }
      catch (Exception ex)
      {
        IZDumpManager.DumpException(ex, "ExecuteSqlStatement _nExecuteHandle=" + _nExecuteHandle + ", _nStartRecord=" + _nStartRecord + ", _nMaxRecords='" + _nMaxRecords + "'");
        m_strLastError = ex.Message;
        dataTable = null;
      }

      return dataTable;
    }

	  public Boolean DataDoesNotMatchSchema
	  {
      get { return m_bDataDoesNotMatchSchema; }
	  }

    /// <summary>
    /// Ends reading on the handle's parser and then nulls all three entries even if that step
    /// failed, so a later ExecuteSqlStatement with the same handle returns null.
    /// </summary>
    public void PostExecuteSqlStatement(Int32 _nExecuteHandle, PellaRa.DataLayer.IDataQueryInfo query)
    {
      // Here, we just need to release the parser and invalidate the schema 
      // to make sure this handle is not used again:
      try
      {
        CsvParser parser = (s_htExecuteParser[_nExecuteHandle] as CsvParser);
				parser.EndGetDataRows(); // Frees stream reader.
      }
      catch (Exception ex)
      {
        IZDumpManager.DumpException(ex, "PostExecuteSqlStatement _nExecuteHandle=" + _nExecuteHandle);
        m_strLastError = ex.Message;
      }
      s_htExecuteSchema[_nExecuteHandle] = null;
      s_htExecuteParser[_nExecuteHandle] = null;
      s_htExecuteColumns[_nExecuteHandle] = null;
    }

    /// <summary>
    /// Joins the names with ", " and appends the table name, quoting neither, e.g. {"A", "B"} and
    /// "T" give "SELECT A, B FROM T"; a null collection gives "SELECT * FROM T".
    /// </summary>
    public String GetSelectStatement(String _strTableName, StringCollection _collstrColumnNames)
    {
      String strSql = "SELECT ";
      if (_collstrColumnNames == null)
      {
        strSql += "*";
      }
      else
      {
        for (Int32 i=0; i<_collstrColumnNames.Count; i++)
        {
          strSql += _collstrColumnNames[i];
          if (i != _collstrColumnNames.Count-1)
          {
            strSql += ", ";
          }
        }
      }
      strSql += " FROM ";
      strSql += _strTableName;

      return strSql;
    }

    public String GetLastError()
    {
      return m_strLastError;
    }

    /// <summary>
    /// Each read path calls this right after constructing a parser and before reading. The parser
    /// guesses its own row delimiter. Fixed-width mode copies FixedColumnWidths, so that list has
    /// to be set, and ignores delimiter and quote; otherwise a single-character delimiter is used.
    /// MaxRows is passed only when positive, so the default -1 keeps the parser's own limit, and
    /// callers that set parser.MaxRows afterwards override it. Encoding is copied even when null.
    /// </summary>
    protected void InitParser(CsvParser _parser)
    {
      _parser.RowDelimiter = _parser.GuessRowDelimiter();

      if (FixedWidthColumns)
      {
        _parser.ColumnWidths = FixedColumnWidths.ToArray();
        _parser.FixedWidth = true;
      }
      else
      {
        _parser.FixedWidth = false;
        _parser.ColumnDelimiter = new Char[] { CsvDelimiterChar };
        // A space quote character means no text qualifier at all; any other character, such as the
        // default '"', is passed as the qualifier.
        if (CsvQuoteChar == ' ')
        {
          _parser.UseTextQualifier = false;
        }
        else
        {
          _parser.UseTextQualifier = true;
          _parser.TextQualifier = CsvQuoteChar;
        }
      }

      _parser.SpecificRowHasHeader = SpecificRowHasHeader;
      // SkipHeaderRows is passed only when a specific skip count is enabled and a header row is
      // expected. Otherwise the parser keeps its own default.
      if (UseSpecificSkipHeaderRows && SpecificRowHasHeader)
      {
        _parser.SkipHeaderRows = SkipHeaderRows;
      }
      _parser.SkipDataRows = SkipDataRows;
      if (MaxRows > 0)
      {
        _parser.MaxRows = MaxRows;
      }

      _parser.DetectEncodingFromByteOrderMarks = DetectEncodingFromByteOrderMarks;
      _parser.Encoding = Encoding;
    }

    /// <summary>
    /// SQL and filters are not evaluated by this source, and MustSpecifyDataTypes and
    /// MustSpecifyDataFormats return true because the file carries no types or formats of its own.
    /// </summary>
    public Boolean CanUnderstandSql
    {
      get { return false; }
    }

    public Boolean HasMultipleCatalogs
    {
      get { return false; }
    }

		public Boolean CanPerformFilter
		{
			get { return false; }
		}

    public DateTimeFilterSyntaxMode DateTimeFilterSyntaxMode
    {
      get { return DateTimeFilterSyntaxMode.MSAccessLike; }
    }

    public Boolean MustSpecifyDataTypes
    { 
      get { return true; }
    }

    public Boolean MustSpecifyDataFormats
    { 
      get { return true; }
    }

    public Boolean IsFileDatabase
    { 
      get { return true; }
    }

    /// <summary>
    /// Returns true, in line with PreExecuteSqlStatement, which filters columns by position in
    /// _anVisibleColumns.
    /// </summary>
    public Boolean NeedVisibleColumnInfo
    { 
      get { return true; }
    }

		public String QuoteChar
		{
			get { return "'"; }
		}

		public String QuoteReplaceChar
		{
			get { return "''"; }
		}

    public SqlCreationFlags SqlCreationFlags
    {
      get { return m_flSqlCreation; }
      set { m_flSqlCreation = value; }
    }

    public SelectMaxRowsMode SelectMaxRowsMode
    {
      get { return m_selectMaxRowsMode; }
      set { m_selectMaxRowsMode = value; }
    }

    public SupportedJoinOperators SupportedJoinOperators
    {
      get { return m_joinSupport; }
      set { m_joinSupport = value; }
    }

    public String TableBeginQuoteChar
    {
      get { return m_strTableBeginQuoteChar; }
      set { m_strTableBeginQuoteChar = value; }
    }

    public String TableEndQuoteChar
    {
      get { return m_strTableEndQuoteChar; }
      set { m_strTableEndQuoteChar = value; }
    }

    public String ColumnBeginQuoteChar
    {
      get { return m_strColumnBeginQuoteChar; }
      set { m_strColumnBeginQuoteChar = value; }
    }

    public String ColumnEndQuoteChar
    {
      get { return m_strColumnEndQuoteChar; }
      set { m_strColumnEndQuoteChar = value; }
    }

    public String AliasQuoteChar
    {
      get { return m_strAliasQuoteChar; }
      set { m_strAliasQuoteChar = value; }
    }

    /// <summary>
    /// Wraps the text in single quotes and doubles each inner single quote, e.g. O'Neil becomes
    /// 'O''Neil'; a null argument throws.
    /// </summary>
    public String FormatString(String _str)
    {
			return QuoteChar + _str.Replace(QuoteChar, QuoteReplaceChar) + QuoteChar;
    }
    /// <summary>
    /// Writes #yyyy-MM-dd# with en-US digits and drops the time of day, so two values on the same
    /// day format identically.
    /// </summary>
    public String FormatDateTime(DateTime _dtm)
    {
      System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("en-US");
      return "#" + _dtm.ToString("yyyy-MM-dd", ci) + "#";
    }
    public String FormatDouble(Double _r)
    {
      // Always en-US: Use dot as decimal separator.
      System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("en-US");
      return _r.ToString(ci);
    }
    public String FormatDecimal(Decimal _dec)
    {
      // Always en-US: Use dot as decimal separator.
      System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("en-US");
      return _dec.ToString(ci);
    }
    /// <summary>
    /// Booleans become the digits 1 and 0.
    /// </summary>
    public String FormatBool(Boolean _f)
    {
      return _f ? "1" : "0";
    }



    // Source file (database name):
    private String m_strFilename = String.Empty;

    // Input data settings
		private Char m_chCsvDelimiter = 'x'; // Illegal value.
		private char m_chCsvQuote = '"';
		private char m_chCsvEscape;
		private char m_chCsvComment = '#';
		private Boolean m_fSpecificRowHasHeader = true;
		private Boolean m_fUseSpecificSkipHeaderRows = false;
		private Int32 m_nSkipHeaderRows;
		private int m_nSkipDataRows;
		/// <summary>
		/// -1 means no limit of our own, because InitParser forwards only positive values.
		/// </summary>
		private int m_nMaxRows = -1;
		private Boolean m_fDetectEncodingFromByteOrderMarks = true;
		private Boolean m_fFixedWidthColumns;
		private List<Int32> m_lstnFixedColumnWidths;
		private Encoding m_encoding;

		/// <summary>
		/// Set by the paged ExecuteSqlStatement and exposed through DataDoesNotMatchSchema.
		/// </summary>
		private Boolean m_bDataDoesNotMatchSchema = false;

    // Last error (formatted)
    protected String m_strLastError = String.Empty;

    // SQL creation features:
    private SqlCreationFlags m_flSqlCreation = PrinoNex.SqlCreationFlags.SpecifyTableCatalogName | PrinoNex.SqlCreationFlags.SpecifyTableSchemaName
                                               | PrinoNex.SqlCreationFlags.SpecifyColumnTableName
                                               | PrinoNex.SqlCreationFlags.SpecifyAliasQuoteChar;

    // How to fetch rows?
    private SelectMaxRowsMode m_selectMaxRowsMode;

    // How are joins supported?
    private System.Data.Common.SupportedJoinOperators m_joinSupport;

    // Quote strings
    private String m_strTableBeginQuoteChar = "[";
    private String m_strTableEndQuoteChar = "]";
    /// <summary>
    /// The column filter in ExecuteSqlStatement searches for the literal characters '[' and ']',
    /// which match these defaults.
    /// </summary>
    private String m_strColumnBeginQuoteChar = "[";
    private String m_strColumnEndQuoteChar = "]";
    private String m_strAliasQuoteChar = "\"";
	}
}
