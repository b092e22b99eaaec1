using System.Collections.Generic;
using System.Linq;

namespace PrinoNex.Model
{
    /// <summary>
    /// contains foreign key realtion info from database
    /// </summary>
    public class DataRelationInfo
    {
        /// <summary>
        /// the table containing the primary key
        /// </summary>
        public string PrimaryTableName { get; set; }

        /// <summary>
        /// the table containing the foreign key
        /// </summary>
        public string SecondaryTableName { get; set; }

        /// <summary>
        /// name of the columns of the primary key
        /// is a list to support composite keys
        /// </summary>
        public List<string> PrimaryColumnNames { get; set; } = new List<string>();

        /// <summary>
        /// names of the columns of the foreign key
        /// is a list to support composite keys
        /// </summary>
        public List<string> SecondaryColumnNames { get; set; } = new List<string>();

        /// <summary>
        /// indicated wheter this relation represents a nested table
        /// </summary>
        public bool IsNested { get; set; }

    }
}
