/*
 * Describes a non-group attribute, adding an optional link-source key and an optional format data
 * type.
 */
using System.Runtime.InteropServices;
using JalvoNix.Infrastructure.Common;

namespace JalvoNix.SDK.Infrastructure
{
    [ComVisible(true)]
    public class LeafAttributeInfo : AttributeInfo 
    {
        public AttributeKey? LinkSource { get; internal set; }
        public FormatDataType? FormatDataType { get; internal set; }
    }
}
