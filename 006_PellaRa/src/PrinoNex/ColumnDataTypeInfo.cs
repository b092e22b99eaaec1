/*
 * Pairs each column data type with a display name and supplies fixed catalogs of these pairs for
 * choosing a type. Both list methods build new lists on each call, so a caller may edit its list
 * or the objects in it without touching another caller's copy. The short list has eight entries
 * and names Double as Real, while the full list has fifteen and keeps each integer and real width
 * apart. GetJoinDataTypeAbbr gives a separate, coarser label that groups the types a join treats
 * alike.
 */
using System;
using System.Collections.Generic;

namespace PrinoNex
{
    /// <summary>
    /// Info class containing an ColumnDataType and its display name.
    /// </summary>
    public class ColumnDataTypeInfo
    {
        /// <summary>
        /// The data type
        /// </summary>
        ColumnDataType m_type;

        /// <summary>
        /// The name of the data type.
        /// </summary>
        string m_strName = string.Empty;

        /// <summary>
        /// Initializes an instance of the class.
        /// </summary>
        public ColumnDataTypeInfo(ColumnDataType _type, string _strName)
        {
            // The name is stored as given, so a null argument replaces the empty-string default.
            m_type = _type;

            m_strName = _strName;
        }


        /// <summary>
        /// Gets/sets the data type.
        /// </summary>
        public ColumnDataType ColumnDataType
        {
            get
            {
                return m_type;
            }
            set
            {
                m_type = value;
            }
        }


        /// <summary>
        /// Gets/sets the name of the data type.
        /// </summary>
        public string Name
        {
            get
            {
                return m_strName;
            }
            set
            {
                m_strName = value;
            }
        }


        /// <summary>
        /// Returns a collection of ColumnDataTypeInfo objects with short names.
        /// </summary>
        public static List<ColumnDataTypeInfo> GetShortColumnDataTypeInfoList()
        {
            // Eight entries: only one integer width (Int32) and one real type (Double, labelled
            // Real) are offered, and ByteArray and Object are left out; DBNull and Unknown appear
            // in neither list.
            return new List<ColumnDataTypeInfo>()
            {
                new ColumnDataTypeInfo(ColumnDataType.Int32, "Int"),
                new ColumnDataTypeInfo(ColumnDataType.String, "Text"),
                new ColumnDataTypeInfo(ColumnDataType.DateTime, "DateTime"),
                new ColumnDataTypeInfo(ColumnDataType.Date, "Date"),
                new ColumnDataTypeInfo(ColumnDataType.Time, "Time"),
                new ColumnDataTypeInfo(ColumnDataType.Double, "Real"),
                new ColumnDataTypeInfo(ColumnDataType.Guid, "Guid"),
                new ColumnDataTypeInfo(ColumnDataType.Boolean, "Bool")
            };
        }


        /// <summary>
        /// Returns a collection of ColumnDataTypeInfo objects with full names.
        /// </summary>
        public static List<ColumnDataTypeInfo> GetColumnDataTypeInfoList()
        {
            // Fifteen entries covering every ColumnDataType except DBNull and Unknown; Int8 is
            // labelled Byte, and Object is labelled Unknown even though the enum has its own
            // Unknown member.
            return new List<ColumnDataTypeInfo>()
            {
                new ColumnDataTypeInfo(ColumnDataType.Int32, "Int32"),
                new ColumnDataTypeInfo(ColumnDataType.Int64, "Int64"),
                new ColumnDataTypeInfo(ColumnDataType.Int16, "Int16"),
                new ColumnDataTypeInfo(ColumnDataType.Int8, "Byte"),
                new ColumnDataTypeInfo(ColumnDataType.String, "Text"),
                new ColumnDataTypeInfo(ColumnDataType.DateTime, "DateTime"),
                new ColumnDataTypeInfo(ColumnDataType.Date, "Date"),
                new ColumnDataTypeInfo(ColumnDataType.Time, "Time"),
                new ColumnDataTypeInfo(ColumnDataType.Double, "Double"),
                new ColumnDataTypeInfo(ColumnDataType.Float, "Float"),
                new ColumnDataTypeInfo(ColumnDataType.Decimal, "Decimal"),
                new ColumnDataTypeInfo(ColumnDataType.Boolean, "Bool"),
                new ColumnDataTypeInfo(ColumnDataType.Guid, "Guid"),
                new ColumnDataTypeInfo(ColumnDataType.ByteArray, "ByteArray"),
                new ColumnDataTypeInfo(ColumnDataType.Object, "Unknown")
            };
        }

            /// <summary>
            /// Returns a abbreviated name of a join compatible data type.
            /// </summary>
            public static string GetJoinDataTypeAbbr(ColumnDataType _type)
            {
                // Collapses types into join groups, so for example Int16 and Int64 both yield Int
                // and can be shown as matching, and Float and Decimal both yield Real.
                switch (_type)
                {
                    case ColumnDataType.String:
                        return "Text";

                    case ColumnDataType.Int32:
                    case ColumnDataType.Int64:
                    case ColumnDataType.Int16:
                    case ColumnDataType.Int8:
                        return "Int";

                    case ColumnDataType.Guid:
                        return "Guid";

                    // DateTime gets the four-letter DaTi so it stays apart from the separate Date
                    // label.
                    case ColumnDataType.DateTime:
                        return "DaTi";

                    case ColumnDataType.Date:
                        return "Date";

                    case ColumnDataType.Time:
                        return "Time";

                    case ColumnDataType.Double:
                    case ColumnDataType.Float:
                    case ColumnDataType.Decimal:
                        return "Real";

                    case ColumnDataType.Boolean:
                        return "Bool";

                    case ColumnDataType.ByteArray:
                        return "Bnry";

                    // Most labels here are four letters, but Obj and Int are three.
                    case ColumnDataType.Object:
                        return "Obj";

                    // DBNull and Unknown, and any value outside the enum, fall through to four
                    // dashes.
                    default:
                        return "----";
                }

            }

    }
}
