using System.Runtime.Serialization;

namespace JalvoNix.Infrastructure.Layout
{
    /// <summary>
    /// Normal is 0, the state an unset layout holds.
    /// </summary>
    [DataContract]
    public enum WindowState
    {
        [EnumMember]
        Normal,
        [EnumMember]
        Minimized,
        [EnumMember]
        Maximized,
    }
}
