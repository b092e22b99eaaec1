using System;
using System.Runtime.Serialization;

namespace JalvoNix.Infrastructure.Common
{
    /// <summary>
    /// Identifies a table on the server. The server hands the keys out; two keys are equal when their ids are, and
    /// default(TableKey) equals no key the server gives.
    /// </summary>
    [DataContract]
    public struct TableKey
    {
        [DataMember]
        internal Guid _id;

        public TableKey(Guid id)
        {
            _id = id;
        }

        public static bool operator ==(TableKey key1, TableKey key2)
        {
            return key1._id == key2._id;
        }

        public static bool operator !=(TableKey key1, TableKey key2)
        {
            return key1._id != key2._id;
        }

        public override bool Equals(object obj)
        {
            return obj is TableKey && this == (TableKey)obj;
        }

        public override int GetHashCode()
        {
            return _id.GetHashCode();
        }

        public override string ToString()
        {
            return "TableKey: " + _id;
        }
    }
}
