using System;
using System.Collections.Generic;
using PrinoNex;

namespace PellaRa.DataLayer
{
  /// <summary>
  /// Sorts tables before views, then by display name.
  /// </summary>
  public class DataTableInfoComparer : IComparer<DataTableInfo>
  {
    #region Implementation of IComparer Interface

    /// <summary>
    /// Funktion führt den eigentlichen Tabellenvergleich aus.
    /// </summary>
    public int Compare (DataTableInfo x , DataTableInfo y)
    {
      int iResult = 0;

      // Tables sort before views. Equal kinds compare by DisplayName in the current culture, and a
      // null DisplayName on x throws.
      if (x.IsDataView == y.IsDataView)
      {
        // Sort name
        iResult = x.DisplayName.CompareTo (y.DisplayName);
      }
      else
      {
        iResult = y.IsDataView ? -1 : 1;
      }// else

      return (iResult);
    }

    #endregion
  }// DataTableInfoComparer
}
