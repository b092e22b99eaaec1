/*
 * Turns a filter string into filter values on the tables that allow dynamic filtering, and saves
 * or restores those filters as copies. SetDynamicFilter splits the string per table and passes
 * each value list to SetFilter. SetFilter picks a setter by the column's data type. Each setter
 * checks the values with SqlInjectionDetector and writes FilterValue1 and, if given, FilterValue2.
 * Problems become error messages instead of exceptions. SaveDynamicFilter and LoadDynamicFilter
 * copy cloned filter info out of the tables and back in, matched by UniqueID.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using PrinoNex;
using PellaRa.DataLayer;
using IZLocalization;

namespace PellaRa
{
  public class DynamicFilterController
  {
    /// <summary>
    /// Lazy iterator: the list is read only when the caller enumerates the result. It yields tables
    /// whose DataFilterInfo is set and marked IsDynamicFilter.
    /// </summary>
    public static IEnumerable<IDataTableInfo> GetFilterableTables(IDataTableInfoList dataTableInfoList)
    {
      foreach (var tableInfo in dataTableInfoList)
      {
        if (tableInfo.DataFilterInfo != null && tableInfo.DataFilterInfo.IsDynamicFilter)
        {
          yield return(tableInfo);
        }
      }
    }

    /// <summary>
    /// The expected form is "table:value1|value2" parts joined by ';'. For "A:5|10;B:x", table A
    /// gets values ["5","10"] and B gets ["x"]. A null or empty filter returns an empty list. An
    /// error in one part does not stop the later parts. Empty text between separators, such as
    /// after a trailing ';', splits to [""] with length 1, so it is reported as a table not found.
    /// </summary>
    internal static IList<string> SetDynamicFilter(string filter, List<IDataTableInfo> filterableTables)
    {
      var errors = new List<string>();

      if (string.IsNullOrEmpty(filter))
      {
        return(errors);
      }

      var parts = filter.Split(';');
      foreach (var part in parts)
      {
        var tableAndArguments = part.Split(':');
        var table = tableAndArguments[0];

        // The name must match exactly, and the first match wins. A table that exists but is not
        // dynamically filterable, or a part without ':', is reported the same way as an unknown
        // table.
        var filterInfo = filterableTables.Find(x => x.DataTableName == table)?.DataFilterInfo;
        if (filterInfo == null || tableAndArguments.Length < 2)
        {
          var error = string.Format(IZResourceManager.GetString("Database.ErrorDynamicFilterTableNotFound"), table);
          errors.Add(error);
        }
        else
        {
          // Only the text between the first and second ':' is used. For "A:1:2" the values are
          // ["1"]. The bool result of SetFilter is ignored, so the errors list is the only sign of
          // failure.
          SetFilter(filterInfo, tableAndArguments[1].Split('|'), errors);
        }
      }
      return(errors);
    }


    /// <summary>
    /// ByteArray and Object columns are rejected with an error. Any data type not listed throws
    /// ArgumentOutOfRangeException. That exception leaves SetDynamicFilter, unlike the other
    /// failures, which only add messages.
    /// </summary>
    private static bool SetFilter(PellaRa.DataLayer.IDataFilterInfo filterInfo, string[] values, List<string> errors)
    {
      switch (filterInfo.ColumnFilter.DataType)
      {
        case ColumnDataType.Int8:
        case ColumnDataType.Int32:
        case ColumnDataType.Int64:
        case ColumnDataType.Int16:
        case ColumnDataType.Double:
        case ColumnDataType.Decimal:
          return(SetNumericFilter(filterInfo, values, errors));

        case ColumnDataType.String:
          return(SetTextFilter(filterInfo, values, errors));

        case ColumnDataType.Date:
        case ColumnDataType.DateTime:
        case ColumnDataType.Time:
          return(SetDateTimeFilter(filterInfo, values, errors));

        case ColumnDataType.Boolean:
          return(SetBooleanFilter(filterInfo, values, errors));
        case ColumnDataType.ByteArray:
        case ColumnDataType.Object:
          return(SetNonFilter(filterInfo, values, errors));

        default:
          throw new ArgumentOutOfRangeException();
      }
    }

    /// <summary>
    /// Always fails. This message is formatted from fixed text, not fetched through
    /// IZResourceManager like the other errors.
    /// </summary>
    private static bool SetNonFilter(PellaRa.DataLayer.IDataFilterInfo filterInfo, string[] values, List<string> errors)
    {
      var error = string.Format("Die Spalte {0} mit dem Datentyp {1} kann nicht gefiltert werden", filterInfo.ColumnFilter.ColumnName, filterInfo.ColumnFilter.DataType);
      errors.Add(error);
      return(false);
    }


    /// <summary>
    /// values always has at least one element, because Split never returns an empty array. If the
    /// first value fails the check, nothing is assigned. If only the second fails, FilterValue1 is
    /// already set and stays set. With one value, FilterValue2 keeps whatever it held before. Any
    /// values after the second are ignored.
    /// </summary>
    private static bool SetBooleanFilter(PellaRa.DataLayer.IDataFilterInfo filterInfo, string[] values, List<string> errors)
    {
      if (SqlInjectionDetector.IsValidBooleanFilter(values[0]))
      {
        filterInfo.FilterValue1 = values[0];
      }
      else
      {
        var error = string.Format(IZResourceManager.GetString("Database.FilterValueContainsInvalidChars"), values[0]);
        errors.Add(error);
        return(false);
      }

      if (values.Length == 1) return(true);

      if (SqlInjectionDetector.IsValidBooleanFilter(values[1]))
      {
        filterInfo.FilterValue2 = values[1];
      }
      else
      {
        var error = string.Format(IZResourceManager.GetString("Database.FilterValueContainsInvalidChars"), values[1]);
        errors.Add(error);
        return(false);
      }

      return(true);
    }

    /// <summary>
    /// Same steps as SetBooleanFilter, using the date/time check for Date, DateTime and Time
    /// columns.
    /// </summary>
    private static bool SetDateTimeFilter(PellaRa.DataLayer.IDataFilterInfo filterInfo, string[] values, List<string> errors)
    {
      if (SqlInjectionDetector.IsValidDateTimeFilter(values[0]))
      {
        filterInfo.FilterValue1 = values[0];
      }
      else
      {
        var error = string.Format(IZResourceManager.GetString("Database.FilterValueContainsInvalidChars"), values[0]);
        errors.Add(error);
        return(false);
      }

      if (values.Length == 1) return(true);

      if (SqlInjectionDetector.IsValidDateTimeFilter(values[1]))
      {
        filterInfo.FilterValue2 = values[1];
      }
      else
      {
        var error = string.Format(IZResourceManager.GetString("Database.FilterValueContainsInvalidChars"), values[1]);
        errors.Add(error);
        return(false);
      }

      return(true);
    }

    /// <summary>
    /// Same steps as SetBooleanFilter, using the text check for String columns.
    /// </summary>
    private static bool SetTextFilter(PellaRa.DataLayer.IDataFilterInfo filterInfo, string[] values, List<string> errors)
    {
      if (SqlInjectionDetector.IsValidTextFilter(values[0]))
      {
        filterInfo.FilterValue1 = values[0];
      }
      else
      {
        var error = string.Format(IZResourceManager.GetString("Database.FilterValueContainsInvalidChars"), values[0]);
        errors.Add(error);
        return(false);
      }

      if (values.Length == 1) return(true);

      if (SqlInjectionDetector.IsValidTextFilter(values[1]))
      {
        filterInfo.FilterValue2 = values[1];
      }
      else
      {
        var error = string.Format(IZResourceManager.GetString("Database.FilterValueContainsInvalidChars"), values[1]);
        errors.Add(error);
        return(false);
      }

      return(true);
    }

    /// <summary>
    /// Same steps as SetBooleanFilter, using the numeric check for all integer, Double and Decimal
    /// columns.
    /// </summary>
    private static bool SetNumericFilter(PellaRa.DataLayer.IDataFilterInfo filterInfo, string[] values, List<string> errors)
    {
      if (SqlInjectionDetector.IsValidNumericFilter(values[0]))
      {
        filterInfo.FilterValue1 = values[0];
      }
      else
      {
        var error = string.Format(IZResourceManager.GetString("Database.FilterValueContainsInvalidChars"), values[0]);
        errors.Add(error);
        return(false);
      }

      if (values.Length == 1) return(true);


      if (SqlInjectionDetector.IsValidNumericFilter(values[1]))
      {
        filterInfo.FilterValue2 = values[1];
      }
      else
      {
        var error = string.Format(IZResourceManager.GetString("Database.FilterValueContainsInvalidChars"), values[1]);
        errors.Add(error);
        return(false);
      }

      return(true);
    }

    /// <summary>
    /// Every table gets an entry. Tables without filter info map to null.
    /// </summary>
    public static IDictionary<IDataTableInfo, IDataFilterInfo> SaveDynamicFilter(IDataTableInfoList tables)
    {
      var dynamicFilterList = new Dictionary<IDataTableInfo, IDataFilterInfo>();

      foreach (var table in tables)
      {
        // The indexer assigns, so a table that appears twice overwrites its entry instead of
        // throwing.
        dynamicFilterList[table] = table.DataFilterInfo?.Clone();
      }

      return(dynamicFilterList);
    }

    /// <summary>
    /// Entries are matched by UniqueID, not by key reference, so a rebuilt table list can still be
    /// restored. Entries with no matching table are skipped. Tables not in the dictionary keep
    /// their current filter.
    /// </summary>
    public static void LoadDynamicFilter(IDataTableInfoList tables, IDictionary<IDataTableInfo, IDataFilterInfo> dynamicFilterList)
    {
      foreach (var kvp in dynamicFilterList)
      {
        var dataTableInfo = tables.FindElementByUniqueID(kvp.Key.UniqueID);

        if (dataTableInfo != null)
        {
          // Cloning again lets the same snapshot be loaded more than once. A null value clears the
          // table's filter.
          dataTableInfo.DataFilterInfo = kvp.Value?.Clone();
        }
      }
    }
  }
}
