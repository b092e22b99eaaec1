/*
 * Request for an SDK zoom-out on an infoscape over a set of attributes. It carries the infoscape
 * key and a sequence of attribute keys, and ToString prints both.
 */
using JalvoNix.Infrastructure.Common;
using System.Collections.Generic;
using JalvoNix.Infrastructure.MessageBus.Messages;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    public class ISDKZoomService_ZoomOutRequest : Request
    {
        private InfoscapeKey @infoscapeKey;
        /// <summary>
        /// The setter keeps the reference it is given, so a lazily evaluated sequence is enumerated
        /// only when a later reader walks it, and later changes to the source collection remain
        /// visible.
        /// </summary>
        private IEnumerable<AttributeKey> @attributeKeys;

        public InfoscapeKey InfoscapeKey
        {
            get
            {
                return this.@infoscapeKey;
            }

            set
            {
                this.@infoscapeKey = value;
            }
        }

        public IEnumerable<AttributeKey> AttributeKeys
        {
            get
            {
                return this.@attributeKeys;
            }

            set
            {
                this.@attributeKeys = value;
            }
        }

        /// <summary>
        /// The attribute keys appear through the collection's own ToString, which for a
        /// List&lt;AttributeKey&gt; is the type name, not the keys.
        /// </summary>
        public override string ToString()
        {
            return "ISDKZoomService_ZoomOutRequest { InfoscapeKey = " + this.@infoscapeKey + ",AttributeKeys = " + this.@attributeKeys + "}";
        }
    }
}
