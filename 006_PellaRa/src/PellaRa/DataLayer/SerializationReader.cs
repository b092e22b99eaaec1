using System;
using System.IO;
using System.Text;

namespace PellaRa.DataLayer
{
    /// <summary>
    /// Reads a serialization stream written by a SerializationWriter.
    /// </summary>
    public class SerializationReader : BinaryReader
    {
        /// <summary>
        /// Stores whether the Int32 values were written optimized for size.
        /// </summary>
        readonly bool m_fOptimizeForSize;

        /// <summary>
        /// Initializes an instance over the bytes of a serialization stream.
        /// </summary>
        /// <param name="_arData">The bytes returned by SerializationWriter.ToArray</param>
        public SerializationReader(byte[] _arData)
            : base(new MemoryStream(_arData, false), new UTF8Encoding(false, true))
        {
            m_fOptimizeForSize = (base.ReadByte() & SerializationWriter.FlagOptimizeForSize) != 0;
        }

        /// <summary>
        /// Reads a string, or null where a null was written.
        /// </summary>
        public override string ReadString()
        {
            return base.ReadBoolean() ? base.ReadString() : null;
        }

        /// <summary>
        /// Reads an Int32 value as the writer wrote it.
        /// </summary>
        public override int ReadInt32()
        {
            return m_fOptimizeForSize ? Read7BitEncodedInt() : base.ReadInt32();
        }

        /// <summary>
        /// Reads a Guid from its 16 bytes.
        /// </summary>
        public Guid ReadGuid()
        {
            return new Guid(ReadBytes(16));
        }
    }
}
