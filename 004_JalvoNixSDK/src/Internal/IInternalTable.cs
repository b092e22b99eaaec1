/*
 * Lets SDK-internal code reach the connection behind a table.
 */
using JalvoNix.SDK.Core;
using JalvoNix.SDK.Core.Internal;
using JalvoNix.SDK.Infrastructure;

namespace JalvoNix.SDK.Internal
{
    internal interface IInternalTable
    {
        IJalvoNixConnection Connection { get; }
    }
}
