using System.Runtime.InteropServices;
using JalvoNix.Infrastructure.Common;

namespace JalvoNix.SDK.Core.Conditions
{
    /// <summary>
    /// Base of the value condition builders: holds the key of the attribute whose values the built
    /// conditions test.
    /// </summary>
    [ComVisible(true)]
    public abstract class ValueConditionBuilderBase
    {
        /// <summary>
        /// Initializes a new instance of <see cref="ValueConditionBuilderBase"/>.
        /// </summary>
        /// <param name="attributeKey">A <see cref="AttributeKey"/></param>
        protected ValueConditionBuilderBase(AttributeKey attributeKey)
        {
            AttributeKey = attributeKey;
        }

        /// <summary>
        /// Key of the attribute the conditions of this builder refer to.
        /// </summary>
        public AttributeKey AttributeKey { get; private set; }
    }
}
