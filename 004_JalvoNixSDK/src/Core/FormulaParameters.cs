using System.Runtime.InteropServices;

namespace JalvoNix.SDK.Core
{
    /// <summary>
    /// Defines a formula attribute by its formula text.
    /// </summary>
    [ComVisible(true)]
    public class FormulaParameters
    {
        public string Formula { get; set; }
    }
}
