/*
 * A serializable data contract for one listed table; each DataMember property goes over the wire.
 */
using System;
using System.Runtime.Serialization;
using JalvoNix.Infrastructure.Common;

namespace JalvoNix.Infrastructure.DataObjects
{
    /// <summary>
    /// A table as the server lists it.
    /// </summary>
    [DataContract]
    public class TableDto
    {
        [DataMember]
        public TableKey TableKey { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string TableClass { get; set; }

        /// <summary>
        /// May be null, which DateTime? allows where no publication time is set.
        /// </summary>
        [DataMember]
        public DateTime? PublicationTimestamp { get; set; }
    }
}
