/*
 * Describes a filter on one column with up to two operation/value pairs, a filter mode and date
 * and time templates. Serialize stores the column by name, enums by name and values as text, each
 * newer field gated by the version string; Deserialize reads them back in the same order and looks
 * the column up in DataTableInfo's column list, so that list must be filled first.
 * GetFormattedDateText fills the date template, optionally extended by the time template, with
 * parts of a given date.
 */
using System;
using IZLocalization;

namespace PellaRa.DataLayer
{
  public class DataFilterInfo : IDataFilterInfo
  {
    /// <summary>
    /// Both templates keep their quote characters; GetFormattedDateText replaces the placeholders
    /// inside them and leaves the rest as written.
    /// </summary>
    public string DateFormat { get; set; } = "'YYYY-MM-DD'";

    public string TimeFormat { get; set; } = "'HH:MI'";

    #region Konstruktor
    /// <summary>
    /// Internal, so code outside the assembly obtains instances through
    /// PellaRaFactory.CreateDataFilterInfo.
    /// </summary>
    internal DataFilterInfo(IJoinDesignerManager _mngr, IDataTableInfo _infoDataTable)
    {
      this.JoinDesignerManager = _mngr;
      this.DataTableInfo = _infoDataTable;
    }
    #endregion

    #region Properties für DataFilterInfo

    /// <summary>
    /// serialize
    /// </summary>
    public bool Serialize(SerializationWriter _sw, string _strSerializeInfoVersion)
    {
      // ColumnFilter must be set here; its name is the key Deserialize uses to find the column
      // again.
      _sw.Write (ColumnFilter.ColumnName);
      _sw.Write (System.Enum.GetName (typeof (FilterMode), this.FilterMode));
      _sw.Write (System.Enum.GetName (typeof (FilterOperation), FilterOperation1));
      // Values are stored as text and a null value becomes an empty string, so after loading both
      // values are strings whatever their type was before.
      _sw.Write (FilterValue1 == null ? string.Empty : FilterValue1.ToString());
      _sw.Write (System.Enum.GetName (typeof (FilterOperation), FilterOperation2));
      _sw.Write (FilterValue2 == null ? string.Empty : FilterValue2.ToString());
      if (_strSerializeInfoVersion.CompareTo ("2010-05-25") >= 0)
      {
        _sw.Write (this.DateFormat);
      }
      if (_strSerializeInfoVersion.CompareTo ("2011-04-19") >= 0)
      {
        _sw.Write (this.TimeFormat);
        _sw.Write (this.UsingTimeFormat);
      }

      // Each version gate here matches the one in Deserialize, so data written for a given version
      // reads back with the same field set.
      if (_strSerializeInfoVersion.CompareTo ("2018-04-23") >= 0)
      {
        _sw.Write (this.IsDynamicFilter);
      }

      return true;
    }

    /// <summary>
    /// de-serialize
    /// </summary>
    public bool Deserialize(SerializationReader _sr, string _strSerializeInfoVersion)
    {
      bool fOk = true;
      try
      {
        // Spalte muss vorher gesetzt sein!!!!!
        string strColumnFilterName = _sr.ReadString();
        // FindElementByColumnName returns null for an unknown name, so ColumnFilter ends up null
        // without an error being raised.
        this.ColumnFilter = this.DataTableInfo.DataColumnInfoList.FindElementByColumnName (strColumnFilterName);

        string strFilterMode = _sr.ReadString();
        this.FilterMode = (FilterMode) System.Enum.Parse (typeof (FilterMode), strFilterMode);

        string strFilterOperation1 = _sr.ReadString();
        this.FilterOperation1 = (FilterOperation) System.Enum.Parse (typeof (FilterOperation), strFilterOperation1);
        this.FilterValue1 = _sr.ReadString();
        string strFilterOperation2 = _sr.ReadString();
        this.FilterOperation2 = (FilterOperation) System.Enum.Parse (typeof (FilterOperation), strFilterOperation2);
        this.FilterValue2 = _sr.ReadString();
        if (_strSerializeInfoVersion.CompareTo ("2010-05-25") >= 0)
        {
          this.DateFormat = _sr.ReadString();
        }
        if (_strSerializeInfoVersion.CompareTo ("2011-04-19") >= 0)
        {
          this.TimeFormat = _sr.ReadString();
          this.UsingTimeFormat = _sr.ReadBoolean();
        }
        if (_strSerializeInfoVersion.CompareTo ("2018-04-23") >= 0)
        {
          this.IsDynamicFilter = _sr.ReadBoolean();
        }
      }
      catch (Exception exp)
      {
        // Fields read before the failing step keep their loaded values and the method returns
        // false.
        IZDumpManager.DumpException (exp);
        fOk = false;
      }
      return fOk;
    }

    /// <summary>
    /// Die SpaltenInformation
    /// </summary>
    public IDataColumnInfo ColumnFilter { get; set; }

    public FilterMode FilterMode { get; set; }

    /// <summary>
    /// Der erste Wert
    /// </summary>
    public object FilterValue1 { get; set; }

    /// <summary>
    /// The first FilterOperation
    /// </summary>
    public FilterOperation FilterOperation1 { get; set; }

    /// <summary>
    /// Der zweite Wert falls "Bereich" eingestellt ist.
    /// </summary>
    public object FilterValue2 { get; set; }

    /// <summary>
    /// the second FilterOperation
    /// </summary>
    public FilterOperation FilterOperation2 { get; set; }

    /// <summary>
    /// Verwende die Zeit-Informationen
    /// </summary>
    public bool UsingTimeFormat { get; set; }

    public IDataTableInfo DataTableInfo { get; set; }

    #endregion

    #region Implementation of IDataFilterInfo

    public IJoinDesignerManager JoinDesignerManager { get; set; }

    /// <summary>
    /// A shallow copy: the clone shares the column info, the table info and the value objects with
    /// this filter.
    /// </summary>
    public IDataFilterInfo Clone()
    {
      return new DataFilterInfo (this.JoinDesignerManager, this.DataTableInfo)
      {
        ColumnFilter = this.ColumnFilter,
        FilterOperation1 = this.FilterOperation1,
        FilterValue1 = this.FilterValue1,
        FilterMode = this.FilterMode,
        FilterOperation2 = this.FilterOperation2,
        FilterValue2 = this.FilterValue2,
        DateFormat = this.DateFormat,
        TimeFormat = this.TimeFormat,
        UsingTimeFormat = this.UsingTimeFormat,
        IsDynamicFilter = this.IsDynamicFilter
      };
    }

    /// <summary>
    /// With UsingTimeFormat, the time template is placed before the closing of the date template:
    /// "TO_DATE('YYYY-MM-DD')" with "hh:mm:ss" becomes "TO_DATE('YYYY-MM-DD hh:mm:ss')". Without
    /// "')" only the last character is moved behind the inserted time.
    /// </summary>
    public string GetFormattedDateText (DateTime _dtm)
    {
      string strResult = this.DateFormat;

      if (this.UsingTimeFormat)
      {
        // Checking for ">" 0 accepts "')" anywhere after the first character.
        if (strResult.IndexOf ("')") > 0)
        {
          strResult = strResult.Substring(0, strResult.Length-2) + " " + this.TimeFormat + "')";
        }
        else
        {
          strResult = strResult.Substring(0, strResult.Length-1) + " " + this.TimeFormat + strResult.Substring(strResult.Length-1, 1);
        }
      }

      try
      {
        string strYear = _dtm.ToString ("yyyy");
        string strMonth = _dtm.ToString ("MM");
        string strDay = _dtm.ToString ("dd");

        string strHour = _dtm.ToString ("hh");
        string strHourFull = _dtm.ToString ("HH");
        string strMinute = _dtm.ToString ("mm");
        string strSecond = _dtm.ToString ("ss");

        // String.Replace is case-sensitive, so "MM" takes the month and "mm" the minutes; "hh" is
        // the 12-hour clock and "HH" the 24-hour clock, so 14:05 gives "02" and "14".
        strResult = strResult.Replace ("YYYY", strYear);
        strResult = strResult.Replace ("MM", strMonth);
        strResult = strResult.Replace ("DD", strDay);
        strResult = strResult.Replace ("hh", strHour);
        strResult = strResult.Replace ("HH", strHourFull);
        strResult = strResult.Replace ("mm", strMinute);
        strResult = strResult.Replace ("ss", strSecond);

        // A template writes "PM" and gets the real half of the day: for 09:30 the en-US text
        // contains "AM", so "PM" becomes "AM".
        if (strResult.IndexOf ("PM") >= 0 && _dtm.ToString (new System.Globalization.CultureInfo ("en-US")).IndexOf ("AM") >= 0)
        {
          strResult = strResult.Replace ("PM", "AM");
        }
      }// end try
      catch (Exception exp)
      {
        // A failure is dumped and the template is returned as far as it was filled.
        IZDumpManager.DumpException (exp);
      }// catch
      return strResult;
    }

    public bool IsDynamicFilter { get; set; }

    #endregion
  }// DataFilterInfo
}
