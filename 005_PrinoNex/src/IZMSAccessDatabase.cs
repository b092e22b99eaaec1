/*
 * Describes a Microsoft Access file as an OLE DB source built on IZBaseOleDbDatabase, whose
 * OpenConnection and Connection TestConnection uses. This class supplies the connection string,
 * bracket-quoted SELECT text, capability flags and password handling. A password given to a
 * constructor is kept as plain text, one passed to SetCredentials is marked as scrambled, and
 * GetConnectionString unscrambles it only in that second case. The file extension picks the OLE DB
 * provider.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Text;
using System.Data;
using IZLocalization;

namespace PrinoNex
{
	public class IZMSAccessDatabase : IZBaseOleDbDatabase
	{
    /// <summary>
    /// Without a password, NeedPassword returns false and the connection string gets no password
    /// part.
    /// </summary>
    public IZMSAccessDatabase(String _strFilename) : base()
    {
      m_strFilename = _strFilename;
      m_fPasswordSecurityUsed = false;
    }

    /// <summary>
    /// The password is kept as plain text until SetCredentials replaces it with a scrambled one.
    /// </summary>
    public IZMSAccessDatabase(String _strFilename, String _strPassword) : base()
    {
      m_strFilename = _strFilename;
      m_strPassword = _strPassword;
      m_fPasswordSecurityUsed = true;
      m_fPasswordIsScrambled = false;
    }

    public IZMSAccessDatabase(String _strFilename, 
                              SqlCreationFlags _flagsSqlCreation,
                              SelectMaxRowsMode _selectMaxRowsMode, 
                              String _strTableBeginQuoteChar,
                              String _strTableEndQuoteChar,
                              String _strColumnBeginQuoteChar,
                              String _strColumnEndQuoteChar) : base()
    {
      m_strFilename = _strFilename;
      m_fPasswordSecurityUsed = false;
      SqlCreationFlags = _flagsSqlCreation;
      SelectMaxRowsMode = _selectMaxRowsMode;
      TableBeginQuoteChar = _strTableBeginQuoteChar;
      TableEndQuoteChar = _strTableEndQuoteChar;
      ColumnBeginQuoteChar = _strColumnBeginQuoteChar;
      ColumnEndQuoteChar = _strColumnEndQuoteChar;
    }

    public IZMSAccessDatabase(String _strFilename, 
                              String _strPassword, 
                              SqlCreationFlags _flagsSqlCreation,
                              SelectMaxRowsMode _selectMaxRowsMode, 
                              String _strTableBeginQuoteChar,
                              String _strTableEndQuoteChar,
                              String _strColumnBeginQuoteChar,
                              String _strColumnEndQuoteChar) : base()
    {
      m_strFilename = _strFilename;
      m_strPassword = _strPassword;
      m_fPasswordSecurityUsed = true;
      m_fPasswordIsScrambled = false;
      SqlCreationFlags = _flagsSqlCreation;
      SelectMaxRowsMode = _selectMaxRowsMode;
      TableBeginQuoteChar = _strTableBeginQuoteChar;
      TableEndQuoteChar = _strTableEndQuoteChar;
      ColumnBeginQuoteChar = _strColumnBeginQuoteChar;
      ColumnEndQuoteChar = _strColumnEndQuoteChar;
    }

    /// <summary>
    /// The password is added only when it is both requested and in use. It is written as currently
    /// stored, and whether it is scrambled is not recorded.
    /// </summary>
    public override Hashtable GetConnectInfo(Boolean _fIncludePassword)
    {
      Hashtable result = new Hashtable();
      result.Add("Filename", Filename);
      result.Add("PasswordSecurityUsed", m_fPasswordSecurityUsed);
      if (_fIncludePassword && m_fPasswordSecurityUsed)
      {
        result.Add("Password", Password);
      }
      result.Add("SqlCreationFlags", SqlCreationFlags);
      result.Add("SelectMaxRowsMode", SelectMaxRowsMode);
      result.Add("TableBeginQuoteChar", TableBeginQuoteChar);
      result.Add("TableEndQuoteChar", TableEndQuoteChar);
      result.Add("ColumnBeginQuoteChar", ColumnBeginQuoteChar);
      result.Add("ColumnEndQuoteChar", ColumnEndQuoteChar);

      return result;
    }

    public override Boolean NeedPassword()
    {
      return m_fPasswordSecurityUsed;
    }

    /// <summary>
    /// Clears the password and marks it plain but leaves PasswordSecurityUsed set, so later
    /// connection strings still carry an empty password part.
    /// </summary>
    public override void RemovePasswords()
    {
      Password = String.Empty;
      m_fPasswordIsScrambled = false;
    }

    /// <summary>
    /// _strUserId is ignored. PasswordSecurityUsed is not switched on, so after a password-less
    /// constructor this does not change the connection string.
    /// </summary>
    public override void SetCredentials(String _strUserId, String _strPassword)
    {
      Password = _strPassword;
      m_fPasswordIsScrambled = true;
    }

    public override String GetDisplayInfo(String _strCatalog, Boolean _fShortInfoOnly)
    {
      return "MS-Access (Filename='" + Filename + "')";
    }

    /// <summary>
    /// Brackets each column and the table name without escaping them, e.g. {"Id", "Full Name"} and
    /// "People" give "SELECT [Id], [Full Name] FROM [People]".
    /// </summary>
    public override String GetSelectStatement(String _strTableName, StringCollection _collstrColumnNames)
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
          strSql += "[";
          strSql += _collstrColumnNames[i];
          strSql += "]";
          if (i != _collstrColumnNames.Count-1)
          {
            strSql += ", ";
          }
        }
      }
      strSql += " FROM [";
      strSql += _strTableName;
      strSql += "]";

      return strSql;
    }

    /// <summary>
    /// Passes null as the catalog, opens the connection, reports true only if its state is Open,
    /// and then closes it. Exceptions are logged and stored without a prefix, and the method
    /// returns false.
    /// </summary>
    public override Boolean TestConnection()
    {
      Boolean fResult = false;
      try
      {
        OpenConnection(GetConnectionString(null));
        fResult = (Connection.State == ConnectionState.Open);
        if (fResult)
        {
          Connection.Close();
        }
      }
      catch (Exception ex)
      {
        IZDumpManager.DumpException(ex);
        m_strLastError = ex.Message;
      }
      return fResult;
    }

    public override String GetConnectionString(String _strCatalog)
    {
      // Don't know _strCatalog; MS-Access Jet does not have multiple catalogs
      String strConnectionString;

	    // Only an .mdb extension, in any case, selects Jet 4.0; any other extension, including
	    // .accdb or none, gets ACE 12.0.
	    strConnectionString = "Provider=";
			// .mdb files are assumed to be MS-Access Ver <= 2003
			if (System.IO.Path.GetExtension(m_strFilename).ToUpper() == ".MDB")
			{
	  		strConnectionString += "Microsoft.Jet.OLEDB.4.0"; // For Access 97-2007 files
			}
			else
			{
  			strConnectionString += "Microsoft.ACE.OLEDB.12.0";
			}
      strConnectionString += "; Data Source=";
      strConnectionString += m_strFilename;
      // The password part is added only when PasswordSecurityUsed is set, and its value is
      // appended without quoting.
      if (m_fPasswordSecurityUsed)
      {
        strConnectionString += "; Jet OLEDB:Database Password=";
		    if (m_fPasswordIsScrambled)
		    {
			    strConnectionString += UnscramblePassword(Password);
		    }
		    else
		    {
			    strConnectionString += Password;
		    }
      }

      return strConnectionString;
    }

	  /// <summary>
	  /// XORs every character code with the same fixed constant. Both values fit in 16 bits, so
	  /// each result converts back to a char, the output has the input's length, and applying the
	  /// step twice restores the input.
	  /// </summary>
	  private String UnscramblePassword(String _strPassword)
	  {
      StringBuilder szBuilder = new StringBuilder();
      for (Int32 i=0; i<_strPassword.Length; i++)
      {
        try
        {
        szBuilder.Append(Convert.ToChar(Convert.ToInt32(_strPassword[i]) ^ 52171));
        }
        catch (Exception) {}
      }
      return szBuilder.ToString();
	  }

	  public override String Filename
    {
      set {	m_strFilename = value; }
      get {	return m_strFilename;	}
    }

		public String Password
		{
			set	{	m_strPassword = value; }
			get { return m_strPassword; }
		}

		public Boolean PasswordSecurityUsed
		{
			set	{	m_fPasswordSecurityUsed = value; }
			get { return m_fPasswordSecurityUsed; }
		}

    public override SqlCreationFlags SqlCreationFlags
    {
      get { return m_flSqlCreation; }
      set { m_flSqlCreation = value; }
    }

    public override Boolean HasMultipleCatalogs
    {
      get { return false; }
    }

    /// <summary>
    /// Unlike the CSV source, this source allows filters and does not require data types or formats
    /// to be supplied.
    /// </summary>
    public override Boolean CanPerformFilter
    {
      get { return true; }
    }

    public override DateTimeFilterSyntaxMode DateTimeFilterSyntaxMode
    {
      get { return DateTimeFilterSyntaxMode.MSAccessLike; }
    }

    public override Boolean MustSpecifyDataTypes
    { 
      get { return false; }
    }

    public override Boolean MustSpecifyDataFormats
    { 
      get { return false; }
    }

    public override Boolean IsFileDatabase
    { 
      get { return true; }
    }

    // Source file (database name):
    private String m_strFilename = String.Empty;
    /// <summary>
    /// Holds plain or scrambled text depending on m_fPasswordIsScrambled, which SetCredentials sets
    /// and which the password constructors and RemovePasswords clear.
    /// </summary>
    private String m_strPassword = String.Empty;

    // True if Password has been scrambled:
    private Boolean m_fPasswordIsScrambled;

    // True iff password is used
    private Boolean m_fPasswordSecurityUsed;

    // SQL creation features:
    private SqlCreationFlags m_flSqlCreation = PrinoNex.SqlCreationFlags.SpecifyTableCatalogName | PrinoNex.SqlCreationFlags.SpecifyTableSchemaName
                                               | PrinoNex.SqlCreationFlags.SpecifyColumnTableName
                                               | PrinoNex.SqlCreationFlags.SpecifyAliasQuoteChar
                                               | PrinoNex.SqlCreationFlags.All_SQL92_AlwaysUseAscDesc
                                               | PrinoNex.SqlCreationFlags.SpecifyAliasQuoteChar;
	}
}
