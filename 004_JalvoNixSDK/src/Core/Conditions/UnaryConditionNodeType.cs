/*
 * Holds the one operator that applies to a single condition node.
 */
using System.Runtime.InteropServices;

namespace JalvoNix.SDK.Core.Conditions
{
    [ComVisible(true)]
    public enum UnaryConditionNodeType
    {
        Not
    };
}
