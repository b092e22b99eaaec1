using System.Linq;
using System.Windows.Forms;

namespace SearchListBox
{
    /// <summary>
    /// <para>This enumeration is used to indicate whether or not the auto search will be executed instantly</para>
    /// <para>or with a delay from the last inserted character of the user</para>
    /// </summary>
    public enum SearchMode
    {
        /// <summary>
        /// Instant searches on every keystroke. Delayed waits until the user pauses after the last
        /// typed character.
        /// </summary>
        Instant, Delayed
    }
}
