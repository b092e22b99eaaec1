using System.Runtime.InteropServices;

namespace JalvoNix.SDK.Core
{
    /// <summary>
    /// One distinct value of an attribute and how many records hold it.
    /// </summary>
    [ComVisible(true)]
    public class ValueListItem
    {
        public ValueListItem(string value, long frequency)
        {
            Value = value;
            Frequency = frequency;
        }

        public string Value { get; private set; }
        public long Frequency { get; private set; }
    }
}
