/*
 * Marks an attribute description as a group; it adds nothing to AttributeInfo.
 */
using System.Runtime.InteropServices;

namespace JalvoNix.SDK.Infrastructure
{
    [ComVisible(true)]
    public class AttributeGroupInfo : AttributeInfo 
    {
    }
}
