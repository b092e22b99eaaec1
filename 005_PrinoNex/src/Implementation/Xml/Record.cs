/*
 * A row of cell values that the debugger shows as the values joined by ';', with null and DBNull
 * both shown as "null".
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace PrinoNex.Implementation.Xml
{
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public class Record: List<object>
    {
        /// <summary>
        /// Pads with count nulls, and a count of zero or less adds nothing.
        /// </summary>
        public void AddNulls(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Add(null);
            }
        }

        public string DebuggerDisplay
        {
            get
            {
                return string.Join(";", ToValueString(this));
            }
        }

        /// <summary>
        /// Yields lazily, so the values [1, null, DBNull] give "1", "null", "null".
        /// </summary>
        public IEnumerable<string> ToValueString(IEnumerable<object> values)
        {
            foreach (var value in values)
            {
                string str = "null";
                if (value != null && value != System.DBNull.Value)
                {
                    str = value.ToString();
                }
                yield return str;
            }
        }
    }
}
