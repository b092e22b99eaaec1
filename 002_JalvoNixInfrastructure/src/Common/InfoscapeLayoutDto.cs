using System.Runtime.Serialization;
using JalvoNix.Infrastructure.Layout;

namespace JalvoNix.Infrastructure.Common
{
    /// <summary>
    /// Where an infoscape's window stands, and its state.
    /// </summary>
    [DataContract]
    public class InfoscapeLayoutDto
    {
        [DataMember]
        public WindowLayout WindowLayout { get; set; }

        [DataMember]
        public WindowState WindowState { get; set; }
    }
}
