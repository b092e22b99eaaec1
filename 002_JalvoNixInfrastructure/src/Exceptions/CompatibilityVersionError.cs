using System.Runtime.Serialization;

namespace JalvoNix.Infrastructure.Exceptions
{
    /// <summary>
    /// The server refused the connect because it does not speak the client's contract version.
    /// </summary>
    [DataContract]
    public class CompatibilityVersionError : Error
    {
    }
}
