using System.Collections.Generic;
using System.Runtime.Serialization;

namespace JalvoNix.Infrastructure.DataObjects
{
    /// <summary>
    /// The steps one can navigate to, nearest first, each by its description.
    /// </summary>
    [DataContract]
    public class NavigationHistoryDto
    {
        [DataMember]
        public IList<string> Entries { get; set; }
    }
}
