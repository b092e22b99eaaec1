using System.Collections.Generic;
using System.Runtime.Serialization;

namespace JalvoNix.Infrastructure.Options
{
    /// <summary>
    /// The options sent to and received from the option service in one call.
    /// </summary>
    [CollectionDataContract]
    public class OptionCollection : List<Option>
    {
    }
}
