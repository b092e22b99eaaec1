using System.Runtime.Serialization;
using JalvoNix.Infrastructure.Layout;

namespace JalvoNix.Infrastructure.DataObjects
{
    /// <summary>
    /// Where the main window stands, relative to the screen, and its state.
    /// </summary>
    [DataContract]
    public class MainWindowLayoutDto
    {
        [DataMember]
        public WindowLayout WindowLayout { get; set; }

        [DataMember]
        public WindowState WindowState { get; set; }
    }
}
