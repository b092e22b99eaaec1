using System.Runtime.Serialization;
using JalvoNix.Infrastructure.Common;

namespace JalvoNix.Infrastructure.DataObjects
{
    /// <summary>
    /// The data type of an attribute's values and the pattern, in the named culture, they are shown
    /// with. A null Pattern leaves the server's default format.
    /// </summary>
    [DataContract]
    public class FormatDto
    {
        [DataMember]
        public FormatDataType FormatDataType { get; set; }

        [DataMember]
        public string Pattern { get; set; }

        [DataMember]
        public string CultureName { get; set; }
    }
}
