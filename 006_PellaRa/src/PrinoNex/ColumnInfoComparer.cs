using System;
using System.Collections.Generic;

namespace PrinoNex
{
    /// <summary>
    /// Compare class for ColumnInfo object
    /// </summary>
    public class ColumnInfoComparer : System.Collections.Generic.IComparer<ColumnInfo>
    {
        /// <summary>
        /// Compares to ColumnInfo objects by their ordinals.
        /// </summary>
        /// <param name="info1">Object 1 to compare</param>
        /// <param name="info2">Object 2 to compare</param>
        /// <returns>Less than zero if object 1 is less than object 2, Zero if both are equal, and Greater than zero if object 1 is greater than object 2</returns>
        public int Compare(ColumnInfo info1,
                           ColumnInfo info2)
        {
            // Ordering uses only the ordinal. Two columns with the same ordinal compare as equal
            // whatever their names, and List.Sort does not keep equal items in their original
            // order. A null argument throws NullReferenceException.
            if (info1.Ordinal == info2.Ordinal)
            {
                return 0;
            }
            else if (info1.Ordinal > info2.Ordinal)
            {
                return 1;
            }
            else
            {
                return -1;
            }
        }

    }
}
