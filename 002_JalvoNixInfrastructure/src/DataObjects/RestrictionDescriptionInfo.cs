using System.Collections.Generic;
using System.Runtime.Serialization;

namespace JalvoNix.Infrastructure.DataObjects
{
    /// <summary>
    /// The zoom steps that restrict an infoscape, in words, in the order they were taken.
    /// </summary>
    [DataContract]
    public class RestrictionDescriptionInfo
    {
        [DataMember]
        public IList<string> Restrictions { get; set; }
    }
}
