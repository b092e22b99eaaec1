/*
 * Concrete leaf attributes; the generic subclass adds only the value type, and the properties can
 * be set only within this assembly.
 */
using JalvoNix.Infrastructure.Common;

namespace JalvoNix.SDK.Core.Internal
{
    public class JalvoNixAttribute<TValue> : JalvoNixAttribute, ILeafAttribute<TValue>
    {
    }

    public class JalvoNixAttribute : ILeafAttribute
    {
        public AttributeKey AttributeKey { get; internal set; }
        public string Name { get; internal set; }
        public AttributeZoomState ZoomState { get; internal set; }
    }
}
