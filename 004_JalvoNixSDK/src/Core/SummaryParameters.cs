using System.Runtime.InteropServices;
using JalvoNix.Infrastructure.Common;

namespace JalvoNix.SDK.Core
{
    /// <summary>
    /// Defines a summary attribute: the function applied to the source attribute's values, per
    /// value of PerAttribute (over all records when it is null).
    /// </summary>
    [ComVisible(true)]
    public class SummaryParameters
    {
        public SummaryFunction SummaryFunction { get; set; }
        public ILeafAttribute SourceAttribute { get; set; }
        public IAttribute PerAttribute { get; set; }
    }
}
