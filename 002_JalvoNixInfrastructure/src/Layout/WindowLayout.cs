using System.Runtime.Serialization;

namespace JalvoNix.Infrastructure.Layout
{
    /// <summary>
    /// A window's place, relative to the screen it stands on.
    /// </summary>
    [DataContract]
    public class WindowLayout
    {
        [DataMember]
        public WindowPosition RelativeWindowPosition { get; set; }

        [DataMember]
        public WindowSize RelativeWindowSize { get; set; }
    }
}
