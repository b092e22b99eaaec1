using System;
using System.IO;
using System.Text;

namespace PellaRa.DataLayer
{
    /// <summary>
    /// Writes the serialization stream of the join designer data into memory.
    /// </summary>
    /// <remarks>
    /// The first byte of the stream holds the format flags, so that a SerializationReader reads the
    /// values back the way they were written. Strings carry a null marker, Guids are written as
    /// their 16 bytes, and with OptimizeForSize set Int32 values are written 7 bit encoded.
    /// </remarks>
    public class SerializationWriter : BinaryWriter
    {
        /// <summary>
        /// Format flag: Int32 values are 7 bit encoded.
        /// </summary>
        internal const byte FlagOptimizeForSize = 0x01;

        /// <summary>
        /// Stores whether the values are written optimized for size.
        /// </summary>
        bool m_fOptimizeForSize = true;

        /// <summary>
        /// Initializes an instance writing into a new memory stream.
        /// </summary>
        public SerializationWriter()
            : base(new MemoryStream(), new UTF8Encoding(false, true))
        {
            base.Write(FlagOptimizeForSize);
        }

        /// <summary>
        /// Gets/sets whether the values are written optimized for size. Can only be changed before the first value is written.
        /// </summary>
        public bool OptimizeForSize
        {
            get
            {
                return m_fOptimizeForSize;
            }
            set
            {
                if (BaseStream.Length > 1)
                    throw new OptimizationException("OptimizeForSize must be set before the first value is written.");

                m_fOptimizeForSize = value;
                BaseStream.Position = 0;
                base.Write(value ? FlagOptimizeForSize : (byte)0);
            }
        }

        /// <summary>
        /// Writes a string; null is kept and reads back as null.
        /// </summary>
        public override void Write(string value)
        {
            base.Write(value != null);
            if (value != null)
                base.Write(value);
        }

        /// <summary>
        /// Writes an Int32 value, 7 bit encoded when optimized for size.
        /// </summary>
        public override void Write(int value)
        {
            if (m_fOptimizeForSize)
                Write7BitEncodedInt(value);
            else
                base.Write(value);
        }

        /// <summary>
        /// Writes a Guid as its 16 bytes.
        /// </summary>
        public void Write(Guid value)
        {
            base.Write(value.ToByteArray());
        }

        /// <summary>
        /// Returns everything written so far.
        /// </summary>
        public byte[] ToArray()
        {
            Flush();
            return ((MemoryStream)BaseStream).ToArray();
        }
    }
}
