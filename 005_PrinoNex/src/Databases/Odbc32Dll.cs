using System;
using System.Runtime.InteropServices;
using System.Text;

namespace PrinoNex.Databases
{
	/// <summary>
	/// Return codes of the ODBC functions (SQLRETURN).
	/// </summary>
	public enum OdbcReturn : short
	{
		Success = 0,
		SuccessWithInfo = 1,
		NoData = 100,
		Error = -1
	}

	/// <summary>
	/// ODBC handle types.
	/// </summary>
	public enum OdbcHandleType : short
	{
		Env = 1,
		Dbc = 2,
		Stmt = 3
	}

	/// <summary>
	/// The C data types a result column is bound as.
	/// </summary>
	public enum SQL_C_TYPE : short
	{
		SQL_C_CHAR = 1,
		SQL_C_LONG = 4,
		SQL_C_SHORT = 5
	}

	/// <summary>
	/// The information types SQLGetInfo returns.
	/// </summary>
	public enum OdbcInfo : ushort
	{
		DataSourceName = 2,
		DriverName = 6,
		DatabaseName = 16,
		DbmsVersion = 18
	}

	/// <summary>
	/// The functions of the ODBC driver manager. On Windows they are odbc32.dll and odbccp32.dll;
	/// elsewhere PrinoNex.dll.config maps these names to unixODBC's libodbc and libodbcinst.
	/// </summary>
	internal static class Odbc32Dll
	{
		[DllImport("odbc32.dll")]
		internal static extern OdbcReturn SQLAllocHandle(OdbcHandleType _type, IntPtr _hInput, ref IntPtr _hOutput);

		[DllImport("odbc32.dll")]
		internal static extern OdbcReturn SQLSetEnvAttr(IntPtr _henv, IntPtr _attribute, IntPtr _value, Int32 _nStringLength);

		[DllImport("odbc32.dll")]
		internal static extern OdbcReturn SQLFreeHandle(short _nHandleType, IntPtr _handle);

		[DllImport("odbc32.dll", CharSet = CharSet.Ansi)]
		internal static extern OdbcReturn SQLConnect(IntPtr _hdbc, string _strDsn, short _nDsnLength, string _strUid, short _nUidLength, string _strPwd, short _nPwdLength);

		[DllImport("odbc32.dll", CharSet = CharSet.Ansi)]
		internal static extern OdbcReturn SQLDriverConnect(IntPtr _hdbc, IntPtr _hwnd, string _strInConnection, short _nInLength,
		                                                   byte[] _arOutConnection, short _nOutBufferLength, ref short _nOutLength, ushort _nDriverCompletion);

		[DllImport("odbc32.dll")]
		internal static extern OdbcReturn SQLDisconnect(IntPtr _hdbc);

		[DllImport("odbc32.dll")]
		internal static extern OdbcReturn SQLGetInfo(IntPtr _hdbc, OdbcInfo _info, byte[] _arValue, short _nBufferLength, ref short _nStringLength);

		/// <summary>
		/// The buffer length is an SQLLEN, 64 bits wide on 64-bit systems. The driver writes the value
		/// and its length or NULL indicator at each fetch, so both point to native memory.
		/// </summary>
		[DllImport("odbc32.dll")]
		internal static extern OdbcReturn SQLBindCol(IntPtr _hstmt, short _nColumn, SQL_C_TYPE _type, IntPtr _value, long _nBufferLength, IntPtr _nStrLenOrInd);

		[DllImport("odbc32.dll", CharSet = CharSet.Ansi)]
		internal static extern OdbcReturn SQLTables(IntPtr _hstmt, string _strCatalog, short _nCatalogLength, string _strSchema, short _nSchemaLength,
		                                            string _strTable, short _nTableLength, string _strTableType, short _nTableTypeLength);

		[DllImport("odbc32.dll", CharSet = CharSet.Ansi)]
		internal static extern OdbcReturn SQLColumns(IntPtr _hstmt, string _strCatalog, short _nCatalogLength, string _strSchema, short _nSchemaLength,
		                                             string _strTable, short _nTableLength, string _strColumn, short _nColumnLength);

		[DllImport("odbc32.dll")]
		internal static extern OdbcReturn SQLFetch(IntPtr _hstmt);

		[DllImport("odbc32.dll", CharSet = CharSet.Ansi)]
		internal static extern OdbcReturn SQLGetDiagRec(OdbcHandleType _type, IntPtr _handle, short _nRecord, StringBuilder _sbSqlState,
		                                                out int _nNativeError, StringBuilder _sbMessage, short _nBufferLength, out short _nTextLength);

		[DllImport("odbccp32.dll", CharSet = CharSet.Unicode)]
		internal static extern bool SQLGetInstalledDriversW(char[] _arBuffer, ushort _nBufferLength, out ushort _nLength);
	}
}
