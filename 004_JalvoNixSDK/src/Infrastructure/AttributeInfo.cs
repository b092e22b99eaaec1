/*
 * COM-visible base description of an attribute: key, name, group flag and optional parent key,
 * settable only within this assembly.
 */
using System.Runtime.InteropServices;
using JalvoNix.Infrastructure.Common;

namespace JalvoNix.SDK.Infrastructure
{
    [ComVisible(true)]
    public class AttributeInfo
    {
        public AttributeKey Key { get; internal set; }
        public string Name { get; internal set; }
        public bool IsGroup { get; internal set; }
        public AttributeKey? Parent { get; internal set; }
    }
}
