using System.Runtime.Serialization;

namespace JalvoNix.Infrastructure.Layout
{
    /// <summary>
    /// A window's size, as a fraction of the screen's width and height.
    /// </summary>
    [DataContract]
    public class WindowSize
    {
        [DataMember]
        public double Width { get; set; }

        [DataMember]
        public double Height { get; set; }
    }
}
