using System;
using System.Collections.Specialized;
using System.Data;

namespace PrinoNex.Implementation.Xml
{
    /// <summary>
    /// The members of IPrinoNex a file of records does not offer: like the other file sources it
    /// has no catalogs, no SQL and no filter literals, and counts its rows with GetRecordsCount.
    /// </summary>
    public partial class IZXmlFileDatabase
    {
        public bool ReadCatalogs(ref StringCollection _collstrCatalogs)
        {
            throw new NotSupportedException();
        }

        public DataTable ReadTableContents(string _strCatalog, string _strTableName)
        {
            throw new NotSupportedException();
        }

        public DataTable ReadTableSchema(string _strCatalog, string _strTableName)
        {
            throw new NotSupportedException();
        }

        public int ReadTableNumberOfRows(string _strCatalog, string _strTable)
        {
            throw new NotSupportedException();
        }

        public DataTable ExecuteSqlStatement(string _strSql, string _strCatalog)
        {
            throw new NotSupportedException();
        }

        public string GetSelectStatement(string _strTableName, StringCollection _collstrColumnNames)
        {
            throw new NotSupportedException();
        }

        public string FormatString(string _str)
        {
            throw new NotSupportedException();
        }

        public string FormatDateTime(DateTime _dtm)
        {
            throw new NotSupportedException();
        }

        public string FormatDouble(double _r)
        {
            throw new NotSupportedException();
        }

        public string FormatDecimal(decimal _dec)
        {
            throw new NotSupportedException();
        }

        public string FormatBool(bool _f)
        {
            throw new NotSupportedException();
        }
    }
}
