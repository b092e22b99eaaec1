/*
 * Manages one native ODBC connection through calls into Odbc32Dll, keeping an environment handle
 * and a connection handle in fields; a non-zero connection handle alone marks the wrapper Open.
 * Open or OpenAndGetConnectionString allocates the environment, sets an attribute on it, allocates
 * the connection from it and connects, while Close disconnects and FreeHandles releases the
 * connection handle before the environment handle. The catalog readers allocate a statement on the
 * open connection, bind 256-byte native buffers to result columns, run SQLTables or SQLColumns and
 * copy each fetched row into managed lists before FreeStatement releases the statement and
 * buffers. An exception while opening or reading frees both connection handles and rethrows,
 * leaving the wrapper Closed. Static helpers read DSN names, the default file-DSN directory and
 * installed driver names.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Data;
using PrinoNex.Databases;

namespace PrinoNex
{
  public
    class OdbcWrapper
  {
    #region Members

    /// <summary>
    /// Holds either a string with a "dsn=" part, which Open parses for SQLConnect, or a driver
    /// connection string passed through whole.
    /// </summary>
    private	string						m_strConnection;
    private	int							m_nConnectionTimeout;
    /// <summary>
    /// Reset to false by each successful open so that Dispose closes again, and set to true once
    /// Dispose has run Close.
    /// </summary>
    private	bool						m_fDisposed;
    /// <summary>
    /// Connection handle. It is non-zero from its allocation in an open method until FreeHandles,
    /// and it is the only thing State tests.
    /// </summary>
    private	IntPtr						m_hdbc				=IntPtr.Zero;
    /// <summary>
    /// Environment handle that the connection handle is allocated from; FreeHandles releases it
    /// after the connection handle.
    /// </summary>
    private	IntPtr						m_henv				=IntPtr.Zero;

    #endregion
    #region Constructors

    /// <summary>
    /// Leaves the connection string null and the timeout 0 until the properties set them; Open then
    /// fails on the null string, and its catch frees the handles.
    /// </summary>
    public	OdbcWrapper()
    {
    }
	
    public	OdbcWrapper(string _strConnection)
    {
      Init (_strConnection);
    }

    void Init(string _strConnection)
    {
      // The default of 15 is set only through the string constructor.
      m_nConnectionTimeout	=15;
      m_strConnection	           =_strConnection;
    }

    public string ConnectionString
    {
      get {return m_strConnection;}
      set {m_strConnection = value;}
    }

    public int ConnectionTimeout
    {
      get	{return m_nConnectionTimeout;}
      set
      {
        // Zero is accepted; only negative values throw.
        if (value < 0){
          throw new ArgumentException("Timout should not be less than zero.");
        }
        m_nConnectionTimeout = value;
      }
    }

    public ConnectionState State
    {
      get {
        // In the open methods the handle is allocated before the connect call, but a failed
        // connect frees it again in their catch, so callers see Closed after a failure.
        if (m_hdbc !=IntPtr.Zero){
          return ConnectionState.Open;
        }
        else {
          return ConnectionState.Closed;
        }
      }
    }

    public	string DatabaseName
    {
      // Each of these four properties makes a fresh SQLGetInfo call through GetInfo and throws
      // InvalidOperationException while Closed.
      get 
      {return GetInfo(OdbcInfo.DatabaseName);}
    }
    public	string DataSourceName
    {
      get 
      {return GetInfo(OdbcInfo.DataSourceName);}
    }

    public	string DriverName
    {
      get {return GetInfo (OdbcInfo.DriverName);}
    }

    public	string ServerVersion
    {
      get {return GetInfo (OdbcInfo.DbmsVersion);}
    }
    #endregion
    #region Methods

    public void Open()
    {
      // Opening twice throws, so new handles never overwrite live ones.
      if (State == ConnectionState.Open){
        throw new InvalidOperationException();
      }
      OdbcReturn r = OdbcReturn.Error;
      try{
        // Each step needs the handle made by the one before: environment, then an attribute set on
        // it, then the connection handle allocated from it.
        r = Odbc32Dll.SQLAllocHandle (OdbcHandleType.Env, IntPtr.Zero, ref m_henv);
        if (r !=OdbcReturn.Success && r !=OdbcReturn.SuccessWithInfo){
          // No handle exists yet, so the error is built from the function name alone.
          throw(new OdbcException(new OdbcError ("SQLAllocHandle")));
        }
        r = Odbc32Dll.SQLSetEnvAttr (m_henv, (IntPtr)200, (IntPtr)3, (Int32)0);
        if (r !=OdbcReturn.Success && r !=OdbcReturn.SuccessWithInfo){
          throw(new OdbcException(new OdbcError ("SQLSetEnvAttr", OdbcHandleType.Env,m_henv)));
        }
        r = Odbc32Dll.SQLAllocHandle (OdbcHandleType.Dbc, m_henv, ref m_hdbc);
        if (r !=OdbcReturn.Success && r !=OdbcReturn.SuccessWithInfo){
          // The connection handle failed to allocate, so the error reads from the environment
          // handle.
          throw(new OdbcException(new OdbcError ("SQLAllocHandle", OdbcHandleType.Env,m_henv)));
        }
        // A part starting with "dsn=" (any case) picks SQLConnect. Otherwise the whole string,
        // a "filedsn=" one too, goes to SQLDriverConnect unchanged.
        if (Array.Exists(ConnectionString.ToLower().Split(';'), _str => _str.Trim().StartsWith("dsn="))){
          // Values keep their original case because the parts are split from the unlowered string.
          // For example, "DSN=Sales; Uid=bob ;PWD=pw" gives "Sales", "bob" and "pw". A repeated
          // key overwrites the earlier value, and keys other than dsn, uid and pwd are ignored.
          string strUid = "";
          string strPwd = "";
          string strDsn = "";
          foreach (string _str in ConnectionString.Split(';'))
          {
            // Only the text between the first and second '=' is used, so "pwd=a=b" gives the
            // password "a". A uid or pwd part with no '=' throws IndexOutOfRangeException, and the
            // catch then frees the handles.
            string [] _strArray = _str.Split('=');
            switch (_strArray[0].Trim().ToLower())
            {
              case "dsn":
                strDsn = _strArray[1].Trim();
                break;
              case "uid":
                strUid = _strArray[1].Trim();
                break;
              case "pwd":
                strPwd = _strArray[1].Trim();
                break;
            }
          }

          // A missing uid or pwd part is passed as an empty string.
          r = Odbc32Dll.SQLConnect(m_hdbc, strDsn, -3, strUid, -3, strPwd, -3);
          if (r !=OdbcReturn.Success && r !=OdbcReturn.SuccessWithInfo){
            throw(new OdbcException(new OdbcError ("SQLConnect", OdbcHandleType.Dbc,m_hdbc)));
          }
        }
        else {
          // Only its length, 1024, matters to the call as the output buffer size; afterwards it
          // receives the completed connection string, which Open does not return.
          string strByteStr	=new string(' ', 1024);
          short nByteRead		=0;
          // Passed as the completion mode; OpenAndGetConnectionString passes 1 together with a
          // window handle instead.
          ushort	wSourceType	=0;
          byte[] retConnStr	=new byte[1024];

          r = Odbc32Dll.SQLDriverConnect(m_hdbc, IntPtr.Zero, ConnectionString, -3, retConnStr, (short)strByteStr.Length, ref nByteRead, wSourceType);
          if (r !=OdbcReturn.Success && r !=OdbcReturn.SuccessWithInfo){
            throw(new OdbcException(new OdbcError ("SQLDriverConnect", OdbcHandleType.Dbc,m_hdbc)));
          }
          strByteStr = System.Text.Encoding.Default.GetString(retConnStr).Replace('\0', ' ').Trim();
        }
      }
      catch (Exception)
      {
        // Releases whatever was allocated so far, so a failed open leaves State Closed and a retry
        // allocates fresh handles.
        FreeHandles();
        throw;
      }
      // Set only after success, so a later Dispose will close this connection.
      m_fDisposed = false;
    }

    /// <summary>
    /// This function will open the connection and return the
    /// connection string.
    /// </summary>
    public string OpenAndGetConnectionString (IntPtr _hwnd)
    {
      string strConnect	= string.Empty;

      if (State == ConnectionState.Open){
        throw new InvalidOperationException();
      }
      OdbcReturn r = OdbcReturn.Error;
      try
      {
        r = Odbc32Dll.SQLAllocHandle (OdbcHandleType.Env, IntPtr.Zero, ref m_henv);
        if (r !=OdbcReturn.Success && r !=OdbcReturn.SuccessWithInfo){
          throw(new OdbcException(new OdbcError ("SQLAllocHandle")));
        }
        r = Odbc32Dll.SQLSetEnvAttr (m_henv, (IntPtr)200, (IntPtr)3, (Int32)0);
        if (r !=OdbcReturn.Success && r !=OdbcReturn.SuccessWithInfo){
          throw(new OdbcException(new OdbcError ("SQLSetEnvAttr", OdbcHandleType.Env,m_henv)));
        }
        r = Odbc32Dll.SQLAllocHandle (OdbcHandleType.Dbc, m_henv, ref m_hdbc);
        if (r !=OdbcReturn.Success && r !=OdbcReturn.SuccessWithInfo){
          throw(new OdbcException(new OdbcError ("SQLAllocHandle", OdbcHandleType.Env,m_henv)));
        }
        short nByteRead = 0;
        // Unlike Open, this uses mode value 1 and a parent window, and it treats the NoData return
        // as the user cancelling.
        ushort wSourceType = 1;
        byte[] retConnStr = new byte[1024];

        if (_hwnd == IntPtr.Zero)
        {
          // A zero handle is replaced with the desktop window, so the driver always receives a
          // parent window.
          _hwnd = IZLocalization.Win32APICalls.GetDesktopWindow();
        }
        r = Odbc32Dll.SQLDriverConnect (m_hdbc, _hwnd, ConnectionString, -3, retConnStr, 1024, ref nByteRead, wSourceType);
        // NoData is tested before the success check, so it throws a plain Exception with the
        // localized cancel text rather than an OdbcException; the catch still frees the handles.
        if (r == OdbcReturn.NoData)
        {
          throw new Exception (IZLocalization.IZResourceManager.GetString("Database.CanceledByUser"));
        }
        if (r !=OdbcReturn.Success && r !=OdbcReturn.SuccessWithInfo){
          throw(new OdbcException(new OdbcError ("SQLDriverConnect", OdbcHandleType.Dbc,m_hdbc)));
        }
        // The buffer is decoded with Encoding.Default and cut at the first NUL. If there is no
        // NUL, or the NUL is at index 0, the whole 1024-character text is kept.
        strConnect = System.Text.Encoding.Default.GetString (retConnStr);
        int nLength = strConnect.IndexOf ('\0');
        if (nLength > 0)
        {
          strConnect = strConnect.Substring(0, nLength);
        }
      }
      catch (Exception)
      {
        FreeHandles();
        throw;
      }
      m_fDisposed = false;
      return strConnect;
    }

    public void Close()
    {
      OdbcReturn	r	=OdbcReturn.Error;
      if (State == ConnectionState.Open){
        // Disconnect has to precede freeing the handles. If it fails, the throw leaves both
        // handles allocated and State stays Open.
        r = Odbc32Dll.SQLDisconnect (m_hdbc);
        if (r !=OdbcReturn.Success && r !=OdbcReturn.SuccessWithInfo){
          throw(new OdbcException(new OdbcError ("SQLDisconnect", OdbcHandleType.Dbc,m_hdbc)));
        }
        FreeHandles();
      }
    }

    protected void Dispose (bool	_fDisposing)
    {
      // Closes only on the first call after each successful open; when Close throws, the flag
      // stays false, so a later call tries again.
      if (!m_fDisposed){
        Close();
        m_fDisposed = true;
      }
    }

    private void FreeHandles()
    {
      OdbcReturn	r	=OdbcReturn.Error;
      // The connection handle is released before the environment it came from.
      if (m_hdbc !=IntPtr.Zero){
        r = Odbc32Dll.SQLFreeHandle (2, m_hdbc);
        // A failed free throws before the field is zeroed, so that handle is kept and the
        // environment handle is not freed.
        if (r !=OdbcReturn.Success && r !=OdbcReturn.SuccessWithInfo){
          throw(new OdbcException(new OdbcError ("SQLFreeHandle", OdbcHandleType.Dbc,m_hdbc)));
        }
      }
      m_hdbc = IntPtr.Zero;
      if (m_henv !=IntPtr.Zero){
        r = Odbc32Dll.SQLFreeHandle (1, m_henv);
        if (r !=OdbcReturn.Success && r !=OdbcReturn.SuccessWithInfo){
          throw(new OdbcException(new OdbcError ("SQLFreeHandle", OdbcHandleType.Env,m_henv)));
        }
      }
      m_henv = IntPtr.Zero;
    }

    internal	string GetInfo (OdbcInfo	_info)
    {
      if (State == ConnectionState.Closed){
        throw new System.InvalidOperationException ("The connection is closed.");
      }
      OdbcReturn r = OdbcReturn.Error;
      // The driver writes up to 256 bytes here. The returned length in nByteIndex is not used;
      // instead the whole buffer is decoded, NULs become spaces and the result is trimmed, so
      // "MyDb\0\0..." becomes "MyDb".
      byte[] retInfoStr = new byte[256];
      short nByteIndex = 0;

      r = Odbc32Dll.SQLGetInfo (m_hdbc, _info, retInfoStr, 256, ref nByteIndex);
      if (r !=OdbcReturn.Success && r !=OdbcReturn.SuccessWithInfo){
        throw(new OdbcException(new OdbcError ("SQLGetInfo", OdbcHandleType.Dbc,m_hdbc)));
      }
      string strRetStr = System.Text.Encoding.Default.GetString(retInfoStr);
      return strRetStr.Replace('\0', ' ').Trim();
    }

    /// <summary>
    /// Read catalog names from the odbc metadata as a list.
    /// </summary>
    public List<string> ReadCatalogNames()
    {
      List<string>	tableList	=new List<string>();
      List<string>	catalogList	=new List<string>();
      List<string>	schemaList	=new List<string>();

      // One 8-byte length indicator is shared by every bound column, while each column has its own
      // 256-byte text buffer.
      IntPtr	BytesFetched	=Marshal.AllocHGlobal (8);
      IntPtr	columnTableType	=Marshal.AllocHGlobal (256);
      IntPtr	columnTableCat	=Marshal.AllocHGlobal (256);
      IntPtr	columnTableSchem=Marshal.AllocHGlobal (256);
      IntPtr	columnTableName	=Marshal.AllocHGlobal (256);
      IntPtr	columnTableRemarks	=Marshal.AllocHGlobal(256);

      OdbcReturn	retTables	=OdbcReturn.Error;
      IntPtr	hstmtTables	=IntPtr.Zero;
      try
      {
        // Allocates the statement from the current connection handle, so the wrapper must be open
        // first.
        retTables	=Odbc32Dll.SQLAllocHandle (OdbcHandleType.Stmt, m_hdbc, ref hstmtTables);

        // Columns 1 to 5 of the SQLTables result are catalog, schema, name, type and remarks,
        // matching the buffer names.
        Odbc32Dll.SQLBindCol (hstmtTables, 1, SQL_C_TYPE.SQL_C_CHAR, columnTableCat,	 256, BytesFetched);
        Odbc32Dll.SQLBindCol (hstmtTables, 2, SQL_C_TYPE.SQL_C_CHAR, columnTableSchem, 256, BytesFetched);
        Odbc32Dll.SQLBindCol (hstmtTables, 3, SQL_C_TYPE.SQL_C_CHAR, columnTableName,	 256, BytesFetched);
        Odbc32Dll.SQLBindCol (hstmtTables, 4, SQL_C_TYPE.SQL_C_CHAR, columnTableType,	 256, BytesFetched);
        Odbc32Dll.SQLBindCol (hstmtTables, 5, SQL_C_TYPE.SQL_C_CHAR, columnTableRemarks,	256, BytesFetched);

        // Null catalog, schema and name patterns leave those open, so only the table type "TABLE"
        // restricts the rows.
        retTables = Odbc32Dll.SQLTables (hstmtTables,
          null, 0,
          null, 0,
          null, 0,
          "TABLE", -3);
        // A failed query returns an empty list; the finally block still frees the statement and
        // buffers.
        if (retTables !=OdbcReturn.Success && retTables !=OdbcReturn.SuccessWithInfo){
          return catalogList;
        }

        // Catalog, schema and remarks can be NULL, so Fetch clears those buffers before each row;
        // the name and type buffers are not cleared.
        while (Fetch (hstmtTables, columnTableCat, columnTableSchem, columnTableRemarks))
        {
          string strType    = Marshal.PtrToStringAnsi (columnTableType);
          string strCat     = Marshal.PtrToStringAnsi (columnTableCat);
          string strSchem   = Marshal.PtrToStringAnsi (columnTableSchem);
          string strName    = Marshal.PtrToStringAnsi (columnTableName);
          string strRemark  = Marshal.PtrToStringAnsi (columnTableRemarks);
          tableList.Add (strName);
          // Empty values are skipped and repeats are kept out, so each list holds distinct names
          // in the order first seen.
          if (!string.IsNullOrEmpty(strCat) && !catalogList.Contains(strCat))
          {
            catalogList.Add (strCat);
          }
          if (!string.IsNullOrEmpty(strSchem) && !schemaList.Contains(strSchem))
          {
            schemaList.Add (strSchem);
          }
        }
      }
      catch (Exception)
      {
        // An exception here also frees the connection and environment handles, which leaves the
        // wrapper Closed.
        FreeHandles();
        throw;
      }
      finally
      {
        FreeStatement (hstmtTables, BytesFetched, columnTableType, columnTableCat, columnTableSchem, columnTableName, columnTableRemarks);
      }
      // More than one distinct schema wins over catalogs: schemas {dbo, sales} are returned as
      // they are, but a single schema {dbo} with catalogs {A, B} returns {A, B}.
      if (schemaList.Count > 1)
      {
        return schemaList;
      }

      return catalogList;
    }

    /// <summary>
    /// Read the table names from the database and add them as a list.
    /// You may provide the table type to include, for example TABLE, SYNONYM or VIEW.
    /// Options are case insensitive.
    /// </summary>
    public List<string> ReadTableNames (string _strCatalog, string _strTableType)
    {
      List<string>	tableList	=new List<string>();

      IntPtr	columnTableType	=Marshal.AllocHGlobal (256);
      IntPtr	columnTableCat	=Marshal.AllocHGlobal (256);
      IntPtr	columnTableSchem=Marshal.AllocHGlobal (256);
      IntPtr	columnTableName	=Marshal.AllocHGlobal (256);
      IntPtr	columnTableRems	=Marshal.AllocHGlobal (256);

      IntPtr	BytesFetched	=Marshal.AllocHGlobal (8);
      IntPtr	hstmtTables		=IntPtr.Zero;

      OdbcReturn	retTables	=OdbcReturn.Error;
      try
      {
        retTables	=Odbc32Dll.SQLAllocHandle (OdbcHandleType.Stmt, m_hdbc, ref hstmtTables);

        Odbc32Dll.SQLBindCol (hstmtTables, 1, SQL_C_TYPE.SQL_C_CHAR, columnTableCat,	 256, BytesFetched);
        Odbc32Dll.SQLBindCol (hstmtTables, 2, SQL_C_TYPE.SQL_C_CHAR, columnTableSchem,256, BytesFetched);
        Odbc32Dll.SQLBindCol (hstmtTables, 3, SQL_C_TYPE.SQL_C_CHAR, columnTableName,  256, BytesFetched);
        Odbc32Dll.SQLBindCol (hstmtTables, 4, SQL_C_TYPE.SQL_C_CHAR, columnTableType,	 256, BytesFetched);
        Odbc32Dll.SQLBindCol (hstmtTables, 5, SQL_C_TYPE.SQL_C_CHAR, columnTableRems,	 256, BytesFetched);

        // The type filter goes to the driver as given, with catalog, schema and name left open;
        // the catalog filter is applied below in managed code.
        retTables=Odbc32Dll.SQLTables (hstmtTables,
          null, 0,
          null, 0,
          null, 0,
          _strTableType, -3);
        if (retTables !=OdbcReturn.Success && retTables !=OdbcReturn.SuccessWithInfo)
        {
          return tableList;
        }

        while (Fetch (hstmtTables, columnTableCat, columnTableSchem, columnTableRems))
        {
          string strName    = Marshal.PtrToStringAnsi (columnTableName);
          string strSchem   = Marshal.PtrToStringAnsi (columnTableSchem);
          string strCat     = Marshal.PtrToStringAnsi (columnTableCat);
          string strType    = Marshal.PtrToStringAnsi (columnTableType);
          string strRemark  = Marshal.PtrToStringAnsi (columnTableRems);
          // Compares case-sensitively against both schema and catalog, so "dbo" matches tables in
          // schema dbo whatever their catalog. A null or empty filter keeps every table, and
          // same-named tables from several schemas each add an entry.
          if (string.IsNullOrEmpty (_strCatalog) || _strCatalog == strSchem || _strCatalog == strCat)
          {
            tableList.Add (strName);
          }
        }
      }
      catch (Exception)
      {
        FreeHandles();
        throw;
      }
      finally
      {
        FreeStatement (hstmtTables, BytesFetched, columnTableType, columnTableCat, columnTableSchem, columnTableName, columnTableRems);
      }
      return tableList;
    }

    /// <summary>
    /// This method will start a new table query and read table column
    /// information.
    /// </summary>
    internal List<ColumnInfo> ReadDataColumns (string _strTableName)
    {
      List<ColumnInfo>	columnList	=new List<ColumnInfo>();

      // Twelve buffers, one for each SQLColumns result column from 1 to 12; the numeric ones hold
      // a short or an int at their start.
      IntPtr	columnTableCat	=Marshal.AllocHGlobal (256);
      IntPtr	columnTableSchem=Marshal.AllocHGlobal (256);
      IntPtr	columnTableName	=Marshal.AllocHGlobal (256);

      IntPtr	columnName		=Marshal.AllocHGlobal (256);
      IntPtr	columnheader	=Marshal.AllocHGlobal (256);
      IntPtr	columnDataType	=Marshal.AllocHGlobal (256);
      IntPtr	columnlen		=Marshal.AllocHGlobal (256);
      IntPtr	columnCharSize  =Marshal.AllocHGlobal (256);

      IntPtr	coldatatypepointer	=Marshal.AllocHGlobal (256);
      IntPtr	sqldatatypepointer  =Marshal.AllocHGlobal (256);
      IntPtr	ColumnRadix			=Marshal.AllocHGlobal (256);
      IntPtr	columnRemarks		=Marshal.AllocHGlobal (256);

      IntPtr	BytesFetched	=Marshal.AllocHGlobal (8);
      OdbcReturn	retColumns	=OdbcReturn.Error;
      IntPtr	hstmtColumns	=IntPtr.Zero;

      try
      {
        retColumns	=Odbc32Dll.SQLAllocHandle (OdbcHandleType.Stmt, m_hdbc, ref hstmtColumns);
        // Columns 5, 9, 10 and 11 are bound as shorts and 7 and 8 as ints, which matches the
        // ReadInt16 and ReadInt32 calls below.
        Odbc32Dll.SQLBindCol (hstmtColumns, 1, SQL_C_TYPE.SQL_C_CHAR, columnTableCat,	  256, BytesFetched);
        Odbc32Dll.SQLBindCol (hstmtColumns, 2, SQL_C_TYPE.SQL_C_CHAR, columnTableSchem, 256, BytesFetched);
        Odbc32Dll.SQLBindCol (hstmtColumns, 3, SQL_C_TYPE.SQL_C_CHAR, columnTableName,  256, BytesFetched);

        Odbc32Dll.SQLBindCol (hstmtColumns, 4, SQL_C_TYPE.SQL_C_CHAR, columnName,		 256, BytesFetched);
        Odbc32Dll.SQLBindCol (hstmtColumns, 5, SQL_C_TYPE.SQL_C_SHORT,columnheader,		 256, BytesFetched);
        Odbc32Dll.SQLBindCol (hstmtColumns, 6, SQL_C_TYPE.SQL_C_CHAR, columnDataType,	 256, BytesFetched);
        Odbc32Dll.SQLBindCol (hstmtColumns, 7, SQL_C_TYPE.SQL_C_LONG, columnlen,		 256, BytesFetched);
        Odbc32Dll.SQLBindCol (hstmtColumns, 8, SQL_C_TYPE.SQL_C_LONG, columnCharSize,	 256, BytesFetched);
        Odbc32Dll.SQLBindCol (hstmtColumns, 9, SQL_C_TYPE.SQL_C_SHORT,coldatatypepointer,256, BytesFetched);
        Odbc32Dll.SQLBindCol (hstmtColumns, 10, SQL_C_TYPE.SQL_C_SHORT,sqldatatypepointer,256, BytesFetched);
        Odbc32Dll.SQLBindCol (hstmtColumns, 11, SQL_C_TYPE.SQL_C_SHORT,ColumnRadix,		256, BytesFetched);
        Odbc32Dll.SQLBindCol (hstmtColumns, 12, SQL_C_TYPE.SQL_C_CHAR, columnRemarks,	256, BytesFetched);

        // Only the table name is given, so same-named tables in several schemas all add their
        // columns.
        retColumns = Odbc32Dll.SQLColumns(hstmtColumns,
          null, 0,
          null, 0,
          _strTableName, -3,
          null, 0);

        if (retColumns !=OdbcReturn.Success && retColumns !=OdbcReturn.SuccessWithInfo)
        {
          return columnList;
        }

        // Catalog, schema, decimal digits and remarks can be NULL, so they are cleared before each
        // row; a NULL decimal-digits value then reads as 0.
        while (Fetch (hstmtColumns, columnTableCat, columnTableSchem, coldatatypepointer, columnRemarks))
        {
          string strTableCat        = Marshal.PtrToStringAnsi (columnTableCat);
          string strTableSchem      = Marshal.PtrToStringAnsi (columnTableSchem);
          string strTableName       = Marshal.PtrToStringAnsi (columnTableName);
          string strColumnName      = Marshal.PtrToStringAnsi (columnName);
          short nColumnLen          = Marshal.ReadInt16 (columnheader);
          string strColumnType      = Marshal.PtrToStringAnsi (columnDataType);
          int nColumnSize           = Marshal.ReadInt32 (columnlen);
          int nCharSize             = Marshal.ReadInt32 (columnCharSize);
          short nColumnDecimalDigit = Marshal.ReadInt16 (coldatatypepointer);
          short nSqlColumnType      = Marshal.ReadInt16 (sqldatatypepointer);
          short nColumnRadix        = Marshal.ReadInt16 (ColumnRadix);
          string strColRemark       = Marshal.PtrToStringAnsi (columnRemarks);

          // Only the column name, type name, mapped type and remarks are stored on the new entry.
          ColumnInfo newInfo = new ColumnInfo();
          newInfo.ColumnName = strColumnName;
          newInfo.DBTypeName = strColumnType;
          newInfo.DataType   = MapOdbcTypeToColumnDataType (strColumnType);
          newInfo.Remarks    = strColRemark;
          // Consider a string.
          if (newInfo.DataType == ColumnDataType.ByteArray && strColumnType.ToLower().Contains("varchar") && strColumnType.ToLower().Contains("for bit data"))
          {
            // For example, "varchar () for bit data" maps to ByteArray in the default case and
            // then becomes String with BinaryIsStringValue set. "char () for bit data" stays
            // ByteArray because it does not contain "varchar".
            newInfo.DataType           = ColumnDataType.String;
            newInfo.BinaryIsStringValue = true;
          }
          columnList.Add (newInfo);
        }
      }
      catch (Exception)
      {
        FreeHandles();
        throw;
      }
      finally
      {
        // Frees the statement and all thirteen buffers, including after an early return or an
        // exception.
        FreeStatement (hstmtColumns, BytesFetched, columnTableCat, columnTableSchem, columnTableName, columnName, columnheader, columnDataType,
          columnlen, columnCharSize, coldatatypepointer, sqldatatypepointer, ColumnRadix, columnRemarks);
      }

      return columnList;
    }

    /// <summary>
    /// Frees a catalog query's statement handle (type 3), then the native buffers bound to it.
    /// </summary>
    private static void FreeStatement (IntPtr _hstmt, params IntPtr[] _buffers)
    {
      // A zero handle from a failed allocation is skipped, but its buffers are still freed.
      if (_hstmt != IntPtr.Zero)
      {
        Odbc32Dll.SQLFreeHandle (3, _hstmt);
      }
      foreach (IntPtr buffer in _buffers)
      {
        Marshal.FreeHGlobal (buffer);
      }
    }

    /// <summary>
    /// Fetches the next row. The driver leaves the buffer of a NULL column untouched, so the
    /// buffers of the columns that can be NULL are emptied first. False at the end or on an error.
    /// </summary>
    private static bool Fetch (IntPtr _hstmt, params IntPtr[] _nullableColumns)
    {
      foreach (IntPtr column in _nullableColumns)
      {
        // Zeroes the first 8 bytes, so an untouched text buffer reads as an empty string and an
        // untouched short or int reads as 0.
        Marshal.WriteInt64 (column, 0);
      }
      OdbcReturn r = Odbc32Dll.SQLFetch (_hstmt);
      return r == OdbcReturn.Success || r == OdbcReturn.SuccessWithInfo;
    }

    /// <summary>
    /// Matching ignores case. Names not listed fall back to String, except names containing "for
    /// bit data", which map to ByteArray. A null argument throws.
    /// </summary>
    public	ColumnDataType MapOdbcTypeToColumnDataType (string _strOdbcDataType)
    {
      // Only exact lowercase names match: "VARCHAR2" matches "varchar2", but "varchar(20)" falls
      // to the default and maps to String.
      switch (_strOdbcDataType.ToLower())
      {
        case "char":				return ColumnDataType.String;	//  OK
        case "numeric":				return ColumnDataType.Decimal;	//  OK
        case "money":				return ColumnDataType.Decimal;
        case "integer":				return ColumnDataType.Int32;	//  OK
        case "smallint":			return ColumnDataType.Int16;	//  OK
        case "float":				return ColumnDataType.Double;	//  OK
        case "number":				return ColumnDataType.Double;
        // real maps to Float, while float, number and double precision map to Double.
        case "real":				return ColumnDataType.Float;	//  OK
        case "double precision":	return ColumnDataType.Double;	//  OK
        case "date":				return ColumnDataType.Date;	//  OK
        case "varchar":				return ColumnDataType.String;	//  OK
        case "varchar2":			return ColumnDataType.String;
        case "timestamp":			return ColumnDataType.DateTime;
        case "longchar":			return ColumnDataType.String;	//  OK
        case "binary":				return ColumnDataType.ByteArray;	//	OK
        case "varbinary":			return ColumnDataType.ByteArray;
        case "longbinary":			return ColumnDataType.ByteArray;
        case "bigint":				return ColumnDataType.Int64;	//	OK
        // The range 0 to 255 fits in Int16.
        case "tinyint unsigned":	return ColumnDataType.Int16;	//	OK
        case "bit":					return ColumnDataType.Boolean;	//	OK
        case "nchar":				return ColumnDataType.String;
        case "uniqueidentifier":	return ColumnDataType.Guid;		//	OK
        case "long varchar":		return ColumnDataType.String;	//	OK
        case "decimal":				return ColumnDataType.Decimal;	//	OK
        default:
          // Reached only for names not matched above; ReadDataColumns turns the varchar forms of
          // these back into String.
          if (_strOdbcDataType.ToLower().Contains ("for bit data"))
          {
            return ColumnDataType.ByteArray;
          }
          return ColumnDataType.String;
      }
    }

    #endregion
    #region Properties

    /// <summary>
    /// Raw connection handle for other code in the assembly; it is zero while Closed.
    /// </summary>
    internal IntPtr hDbc {get {return m_hdbc;}}

    #endregion
    #region Static methods

    /// <summary>
    /// Returns the value names under the machine-wide ODBC data sources key. If the key is missing,
    /// OpenSubKey returns null, the call on it throws, and the empty collection is returned.
    /// </summary>
    public	static StringCollection GetSystemDSNNames()
    {
      StringCollection	returnSet	=new StringCollection();
      try
      {
        foreach (string strKeyName in Microsoft.Win32.Registry.LocalMachine.OpenSubKey (@"Software\ODBC\ODBC.INI\ODBC Data Sources").GetValueNames())
        {
          returnSet.Add (strKeyName);
        }
      }
      catch (Exception ex)
      {
        string strError	= ex.Message;
      }
      return returnSet;
    }

    /// <summary>
    /// Same as GetSystemDSNNames, but reads the current user's hive.
    /// </summary>
    public	static StringCollection GetUserDSNNames()
    {
      StringCollection	returnSet	=new StringCollection();
      try
      {
        foreach (string strKeyName in Microsoft.Win32.Registry.CurrentUser.OpenSubKey (@"Software\ODBC\ODBC.INI\ODBC Data Sources").GetValueNames())
        {
          returnSet.Add (strKeyName);
        }
      }
      catch (Exception ex)
      {
        string strError	= ex.Message;
      }
      return returnSet;
    }

    /// <summary>
    /// Returns an empty string when the key or the DefaultDSNDir value is missing, because the null
    /// dereference is caught.
    /// </summary>
    public	static string GetDefaultDSNDirectory()
    {
      string	strDirectory	=string.Empty;
      try
      {
        strDirectory	=Microsoft.Win32.Registry.LocalMachine.OpenSubKey (@"Software\ODBC\ODBC.INI\ODBC File DSN").GetValue ("DefaultDSNDir").ToString();
      }
      catch (Exception ex)
      {
        string strError	= ex.Message;
      }
      return strDirectory;
    }

    public	static	string [] GetOdbcDriverNames()
    {
      string [] strDriverNames = null;
      try
      {
        // The driver manager fills this buffer with NUL-separated driver names, up to 65535
        // characters.
        char [] namesBuffer	= new char[65535];
        ushort startingIndex;
        if (Odbc32Dll.SQLGetInstalledDriversW(namesBuffer, 65535, out startingIndex))
        {
          // Drops the last counted character before splitting on NUL. With "A\0B\0\0" and a count
          // of 5, the copy is "A\0B\0", which gives "A", "B" and a trailing empty entry. A count
          // of 0 makes the array size negative, which throws, so the method returns null.
          char [] goodNames	= new char[startingIndex - 1];
          System.Array.Copy (namesBuffer, goodNames, startingIndex - 1);
          strDriverNames		= new string (goodNames).Split ((char)0);
        }
      }
      catch (Exception ex)
      {
        // Failures are dumped and null is returned, which is also the result when the call reports
        // false.
        IZLocalization.IZDumpManager.DumpException (ex);
      }
      return strDriverNames;
    }

    #endregion
  }
}
