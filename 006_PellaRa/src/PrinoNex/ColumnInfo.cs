namespace PrinoNex
{
    /// <summary>
    /// Provides basic information on a column.
    /// </summary>
    public class ColumnInfo
    {
        /// <summary>
        /// Gets/sets the column name.
        /// </summary>
        public string ColumnName
        {
            get
            {
                // The column name starts as an empty string, not null, but the setter accepts
                // null.
                return m_strColumnName;
            }
            set
            {
                m_strColumnName = value;
            }
        }

        /// <summary>
        /// Stores the column name.
        /// </summary>
        string m_strColumnName = string.Empty;

        /// <summary>
        /// Gets/sets the data type.
        /// </summary>
        public ColumnDataType DataType
        {
            get
            {
                // A new column reports Unknown until a data type is assigned; Unknown is not the
                // zero value of the enum, which is Int32.
                return m_typeData;
            }
            set
            {
                m_typeData = value;
            }
        }

        /// <summary>
        /// Stores the data type
        /// </summary>
        ColumnDataType m_typeData = ColumnDataType.Unknown;

        /// <summary>
        /// Gets/sets the database data type name
        /// </summary>
        public string DBTypeName
        {
            get
            {
                return m_strDBTypeName;
            }
            set
            {
                m_strDBTypeName = value;
            }
        }

        /// <summary>
        /// Stores the database data type name
        /// </summary>
        string m_strDBTypeName = string.Empty;

        /// <summary>
        /// Gets/sets the column remarks.
        /// </summary>
        public string Remarks
        {
            get
            {
                return m_strRemarks;
            }
            set
            {
                m_strRemarks = value;
            }
        }

        /// <summary>
        /// Stores the column remarks.
        /// </summary>
        string m_strRemarks = string.Empty;

        /// <summary>
        /// Stores the column ordinal (order in the table definition)
        /// </summary>
        int m_nOrdinal = 0;

        /// <summary>
        /// Gets/sets the column ordinal (order in the table definition)
        /// </summary>
        public int Ordinal
        {
            get
            {
                // The ordinal starts at 0. ColumnInfoComparer sorts by this value, so columns
                // whose ordinal was never set all compare as equal.
                return m_nOrdinal;
            }
            set
            {
                m_nOrdinal = value;
            }
        }

        /// <summary>
        /// Gets/sets a value indicating whether a binary value is to be treated as a string.
        /// </summary>
        bool _binaryIsString;
        /// <summary>
        /// Only stores the flag; this class does not read it itself.
        /// </summary>
        public bool BinaryIsStringValue { get => _binaryIsString; set => _binaryIsString = value; }
    }
}
