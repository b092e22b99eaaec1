/*
 * Lists the two operators that join a pair of condition nodes.
 */
using System.Runtime.InteropServices;

namespace JalvoNix.SDK.Core.Conditions
{
    [ComVisible(true)]
    public enum BinaryConditionNodeType
    {
        And,
        Or,
    };
}
