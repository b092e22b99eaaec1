using System.Runtime.Serialization;

namespace JalvoNix.Infrastructure.Layout
{
    /// <summary>
    /// The top left corner of a window, as a fraction of the screen's width and height.
    /// </summary>
    [DataContract]
    public class WindowPosition
    {
        [DataMember]
        public double Left { get; set; }

        [DataMember]
        public double Top { get; set; }
    }
}
