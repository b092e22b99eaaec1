using JalvoNix.Infrastructure.Common;

namespace JalvoNix.SDK.Core.Internal
{
    /// <summary>
    /// Attribute group of a table, as created or mapped by the attribute factory.
    /// </summary>
    public class JalvoNixAttributeGroup : IAttributeGroup
    {
        public AttributeKey AttributeKey { get; internal set; }
        public string Name { get; internal set; }
    }
}
