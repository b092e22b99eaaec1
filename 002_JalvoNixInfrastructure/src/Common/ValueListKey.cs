using System;
using System.Runtime.Serialization;

namespace JalvoNix.Infrastructure.Common
{
    /// <summary>
    /// Identifies a value list of an infoscape. The server hands the keys out; two keys are equal when their ids are, and
    /// default(ValueListKey) equals no key the server gives.
    /// </summary>
    [DataContract]
    public struct ValueListKey
    {
        [DataMember]
        internal Guid _id;

        public ValueListKey(Guid id)
        {
            _id = id;
        }

        public static bool operator ==(ValueListKey key1, ValueListKey key2)
        {
            return key1._id == key2._id;
        }

        public static bool operator !=(ValueListKey key1, ValueListKey key2)
        {
            return key1._id != key2._id;
        }

        public override bool Equals(object obj)
        {
            return obj is ValueListKey && this == (ValueListKey)obj;
        }

        public override int GetHashCode()
        {
            return _id.GetHashCode();
        }

        public override string ToString()
        {
            return "ValueListKey: " + _id;
        }
    }
}
