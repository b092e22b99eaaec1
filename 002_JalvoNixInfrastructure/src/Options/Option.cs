using System.Runtime.Serialization;

namespace JalvoNix.Infrastructure.Options
{
    /// <summary>
    /// Base of the options the server keeps per session; each subclass carries one setting.
    /// </summary>
    [DataContract]
    public abstract class Option
    {
    }
}
