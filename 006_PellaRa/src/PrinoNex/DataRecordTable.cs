using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace PrinoNex
{
    /// <summary>
    /// Holds a record table which can be filled by the database.
    /// </summary>
    public class DataRecordTable : List<Object[]>
    {
        /// <summary>
        /// Stores the numbers of columns
        /// </summary>
        int m_cnColumns = 0;

        /// <summary>
        /// Initializes tge instance.
        /// </summary>
        /// <param name="_cnColumns">Number of columns to use</param>
        public DataRecordTable(int _cnColumns)
            : base()
        {
            // Sets the width of every record made by NewRecord. No check is made, so a negative
            // count makes NewRecord throw.
            m_cnColumns = _cnColumns;
        }

        /// <summary>
        /// Fills the record table with data from a DataTable.
        /// </summary>
        /// <param name="_dt">Source data</param>
        /// <returns>True if successful</returns>
        public bool Fill(DataTable _dt)
        {
            bool fRetVal = true;
            try
            {
                // Rows are appended after any records already in the table; the table is not
                // cleared first.
                foreach (DataRow dr in _dt.Rows)
                {
                    Object[] arData = NewRecord();

                    // Copies by the source column count, not by m_cnColumns. If the DataTable has
                    // more columns than the record width, the copy throws
                    // IndexOutOfRangeException. If it has fewer, the remaining cells stay null.
                    for (int i = 0; i < _dt.Columns.Count; i++)
                    {
                        arData[i] = dr[i];
                    }

                    Add(arData);
                }
            }
            catch (System.Exception e)
            {
                // Any failure is caught, written to the console and reported as false. Rows added
                // before the failure stay in the table, so a false result can leave it partly
                // filled.
                System.Console.WriteLine(e);
                fRetVal = false;
            }
            return fRetVal;
        }

        /// <summary>
        /// Returns a new Record.
        /// </summary>
        public Object[] NewRecord()
        {
            // Every cell starts as null. DBNull values copied from a DataRow stay DBNull, so null
            // means "not filled" and DBNull means a database null.
            return new Object[m_cnColumns];
        }

        /// <summary>
        /// Returns the value of a single cell.
        /// </summary>
        public object GetValue(int _iRow,
                               int _iColumn)
        {
            // Indexes straight into the list and the array, so an index out of range throws
            // ArgumentOutOfRangeException for the row or IndexOutOfRangeException for the column.
            return this[_iRow][_iColumn];
        }

        /// <summary>
        /// Returns the number of rows.
        /// </summary>
        public int RowCount
        {
            get
            {
                return Count;
            }
        }

        /// <summary>
        /// Returns the number of columns.
        /// </summary>
        public int ColumnCount
        {
            get
            {
                // This is the configured width, not the column count of any filled DataTable.
                return m_cnColumns;
            }
        }
    }
}
