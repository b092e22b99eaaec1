/*
 * Declares a pair of methods for writing and reading owned data, each given a context object.
 */
using System.Security.Cryptography.X509Certificates;

namespace PellaRa.DataLayer
{
    public interface IOwnedDataSerializable
    {
        void SerializeOwnedData(SerializationWriter writer, object context);
        void DeserializeOwnedData(SerializationReader reader, object context);
    }
}
