using System;
using System.Runtime.Serialization;

namespace JalvoNix.Infrastructure.Common
{
    /// <summary>
    /// Identifies an infoscape, a view the server opened on one table, and carries that table's
    /// key. Two keys are equal when their ids and tables are.
    /// </summary>
    [DataContract]
    public struct InfoscapeKey
    {
        [DataMember]
        internal Guid _id;
        [DataMember]
        internal TableKey _tableKey;

        public InfoscapeKey(Guid id, TableKey tableKey)
        {
            _id = id;
            _tableKey = tableKey;
        }

        public TableKey TableKey
        {
            get { return _tableKey; }
        }

        public static bool operator ==(InfoscapeKey key1, InfoscapeKey key2)
        {
            return key1._id == key2._id && key1._tableKey == key2._tableKey;
        }

        public static bool operator !=(InfoscapeKey key1, InfoscapeKey key2)
        {
            return !(key1 == key2);
        }

        public override bool Equals(object obj)
        {
            return obj is InfoscapeKey && this == (InfoscapeKey)obj;
        }

        public override int GetHashCode()
        {
            return _id.GetHashCode();
        }

        public override string ToString()
        {
            return "InfoscapeKey: " + _id + " (" + _tableKey + ")";
        }
    }
}
