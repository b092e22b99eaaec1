using System;
using System.Runtime.Serialization;

namespace JalvoNix.Infrastructure.Common
{
    /// <summary>
    /// Identifies an attribute (a leaf or a group) of a table. The server hands the keys out; two keys are equal when their ids are, and
    /// default(AttributeKey) equals no key the server gives.
    /// </summary>
    [DataContract]
    public struct AttributeKey
    {
        [DataMember]
        internal Guid _id;

        public AttributeKey(Guid id)
        {
            _id = id;
        }

        public static bool operator ==(AttributeKey key1, AttributeKey key2)
        {
            return key1._id == key2._id;
        }

        public static bool operator !=(AttributeKey key1, AttributeKey key2)
        {
            return key1._id != key2._id;
        }

        public override bool Equals(object obj)
        {
            return obj is AttributeKey && this == (AttributeKey)obj;
        }

        public override int GetHashCode()
        {
            return _id.GetHashCode();
        }

        public override string ToString()
        {
            return "AttributeKey: " + _id;
        }
    }
}
