using System;

namespace PellaRa.DataLayer
{
    /// <summary>
    /// Interface for the fast serialization type surrogate classes,
    /// </summary>
    public interface IFastSerializationTypeSurrogate
    {
        /// <summary>
        /// Returns wether the fast serialization handler class supports the supplied type.
        /// </summary>
        /// <param name="type">Reference to the type to check</param>
        /// <returns>True if the type is supported</returns>
        bool SupportsType(System.Type type);

        /// <summary>
        /// Serializes the value using the suppleid serialization writer
        /// </summary>
        /// <param name="writer">The serialization writer.</param>
        /// <param name="value">Reference to the object to be serialized.</param>
        void Serialize(SerializationWriter writer,
                              Object value);

        /// <summary>
        /// Deserializer.
        /// </summary>
        /// <param name="reader">The serialization reader.</param>
        /// <param name="type">Reference to the type to be deserialized.</param>
        /// <returns>The deserialized object or null</returns>
        Object Deserialize(SerializationReader reader,
                                         System.Type type);
    }
}
