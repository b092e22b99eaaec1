using System;
using System.Runtime.Serialization;

namespace JalvoNix.Infrastructure.Common
{
    /// <summary>
    /// Identifies a chart view of an infoscape. The server hands the keys out; two keys are equal when their ids are, and
    /// default(ChartViewKey) equals no key the server gives.
    /// </summary>
    [DataContract]
    public struct ChartViewKey
    {
        [DataMember]
        internal Guid _id;

        public ChartViewKey(Guid id)
        {
            _id = id;
        }

        public static bool operator ==(ChartViewKey key1, ChartViewKey key2)
        {
            return key1._id == key2._id;
        }

        public static bool operator !=(ChartViewKey key1, ChartViewKey key2)
        {
            return key1._id != key2._id;
        }

        public override bool Equals(object obj)
        {
            return obj is ChartViewKey && this == (ChartViewKey)obj;
        }

        public override int GetHashCode()
        {
            return _id.GetHashCode();
        }

        public override string ToString()
        {
            return "ChartViewKey: " + _id;
        }
    }
}
