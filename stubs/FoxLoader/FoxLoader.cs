// Stand-in for the host's loader of its own Fox files (global::FoxLoader and FoxAttribute), which
// IZFoxFileDatabase calls. It reads a plain text stand-in format, UTF-8, one item per line:
//
//   # a comment                              lines starting with '#' and empty lines are skipped
//   STARTUPQUERY <attribute id>=<value>      optional: a full load keeps only the rows whose value
//                                            of that attribute equals <value>
//   ATTRIBUTE <id><TAB><name><TAB><type><TAB><format>
//                                            one per attribute, in column order; <type> is one of
//                                            String, Integer, Double, DateTime, Date, Time,
//                                            Timespan; <format> may be empty
//   DATA                                     the rows follow, one per line
//   <value><TAB><value>...                   one value per attribute, in attribute order
//
// In values "\t", "\n" and "\\" stand for a tab, a line break and a backslash. Numbers are written
// with '.' as decimal point, dates as yyyy-MM-dd or yyyy-MM-ddTHH:mm:ss; an empty value is a
// missing value (NaN for numbers, DateTime.MinValue for dates).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

/// <summary>
/// One attribute (column) of a Fox file.
/// </summary>
public class FoxAttribute
{
    public string Id { get; set; }

    public string Name { get; set; }

    /// <summary>The type name: String, Integer, Double, DateTime, Date, Time or Timespan.</summary>
    public string DataType { get; set; }

    public string Format { get; set; }
}

/// <summary>
/// Loads a Fox file and hands out its values column by column.
/// </summary>
public class FoxLoader
{
    private List<FoxAttribute> m_attributes = new List<FoxAttribute>();
    private List<string[]> m_rows = new List<string[]>();
    private string m_strStartupQuery;

    /// <summary>
    /// Reads the file. With startupQueryOnly only the head (startup query and attributes) is read,
    /// otherwise the rows too, filtered by the startup query.
    /// </summary>
    public void LoadFox(string fileName, bool startupQueryOnly)
    {
        CleanUp();
        bool fData = false;
        int iLine = 0;
        foreach (string strLine in File.ReadLines(fileName, Encoding.UTF8))
        {
            iLine++;
            if (fData)
            {
                if (startupQueryOnly)
                    break;
                if (strLine.Length == 0)
                    continue;
                string[] arValues = strLine.Split('\t');
                if (arValues.Length != m_attributes.Count)
                    throw new InvalidDataException(string.Format("{0}({1}): {2} values for {3} attributes.", fileName, iLine, arValues.Length, m_attributes.Count));
                for (int i = 0; i < arValues.Length; i++)
                    arValues[i] = Unescape(arValues[i]);
                if (MatchesStartupQuery(arValues))
                    m_rows.Add(arValues);
                continue;
            }

            if (strLine.Length == 0 || strLine.StartsWith("#"))
                continue;
            if (strLine == "DATA")
            {
                fData = true;
            }
            else if (strLine.StartsWith("STARTUPQUERY "))
            {
                m_strStartupQuery = strLine.Substring("STARTUPQUERY ".Length).Trim();
            }
            else if (strLine.StartsWith("ATTRIBUTE "))
            {
                string[] arParts = strLine.Substring("ATTRIBUTE ".Length).Split('\t');
                if (arParts.Length < 3)
                    throw new InvalidDataException(string.Format("{0}({1}): an attribute needs id, name and type.", fileName, iLine));
                m_attributes.Add(new FoxAttribute
                {
                    Id = arParts[0],
                    Name = arParts[1],
                    DataType = arParts[2],
                    Format = arParts.Length > 3 ? arParts[3] : string.Empty
                });
            }
            else
            {
                throw new InvalidDataException(string.Format("{0}({1}): unknown line '{2}'.", fileName, iLine, strLine));
            }
        }
    }

    public bool HasSetStartupQuery()
    {
        return !string.IsNullOrEmpty(m_strStartupQuery);
    }

    public List<FoxAttribute> GetAttributes()
    {
        return m_attributes;
    }

    public int GetRecordsCount()
    {
        return m_rows.Count;
    }

    /// <summary>
    /// Adds the values of attribute id from record startRecord on, at most maxRecords of them.
    /// Returns the number of the record after the last one added.
    /// </summary>
    public int GetStringValues(int startRecord, int maxRecords, string id, List<string> values)
    {
        int iColumn = GetColumn(id);
        int nEnd = GetEnd(startRecord, maxRecords);
        for (int i = startRecord; i < nEnd; i++)
            values.Add(m_rows[i][iColumn]);
        return Math.Max(startRecord, nEnd);
    }

    public int GetNumericValues(int startRecord, int maxRecords, string id, List<double> values)
    {
        int iColumn = GetColumn(id);
        int nEnd = GetEnd(startRecord, maxRecords);
        for (int i = startRecord; i < nEnd; i++)
        {
            string str = m_rows[i][iColumn];
            values.Add(str.Length == 0 ? double.NaN : double.Parse(str, NumberStyles.Float, CultureInfo.InvariantCulture));
        }
        return Math.Max(startRecord, nEnd);
    }

    public int GetDateValues(int startRecord, int maxRecords, string id, List<DateTime> values)
    {
        int iColumn = GetColumn(id);
        int nEnd = GetEnd(startRecord, maxRecords);
        for (int i = startRecord; i < nEnd; i++)
        {
            string str = m_rows[i][iColumn];
            values.Add(str.Length == 0 ? DateTime.MinValue : DateTime.Parse(str, CultureInfo.InvariantCulture, DateTimeStyles.None));
        }
        return Math.Max(startRecord, nEnd);
    }

    /// <summary>
    /// Drops everything loaded.
    /// </summary>
    public void CleanUp()
    {
        m_attributes = new List<FoxAttribute>();
        m_rows = new List<string[]>();
        m_strStartupQuery = null;
    }

    private int GetColumn(string id)
    {
        int iColumn = m_attributes.FindIndex(a => a.Id == id);
        if (iColumn < 0)
            throw new KeyNotFoundException("Unknown attribute id '" + id + "'.");
        return iColumn;
    }

    private int GetEnd(int startRecord, int maxRecords)
    {
        return Math.Min(m_rows.Count, startRecord + maxRecords);
    }

    private bool MatchesStartupQuery(string[] values)
    {
        if (!HasSetStartupQuery())
            return true;
        int iEquals = m_strStartupQuery.IndexOf('=');
        if (iEquals < 0)
            throw new InvalidDataException("The startup query must read <attribute id>=<value>.");
        return values[GetColumn(m_strStartupQuery.Substring(0, iEquals).Trim())] == m_strStartupQuery.Substring(iEquals + 1);
    }

    private static string Unescape(string value)
    {
        if (value.IndexOf('\\') < 0)
            return value;
        StringBuilder sb = new StringBuilder(value.Length);
        for (int i = 0; i < value.Length; i++)
        {
            if (value[i] == '\\' && i + 1 < value.Length)
            {
                char ch = value[++i];
                sb.Append(ch == 't' ? '\t' : ch == 'n' ? '\n' : ch);
            }
            else
            {
                sb.Append(value[i]);
            }
        }
        return sb.ToString();
    }
}
