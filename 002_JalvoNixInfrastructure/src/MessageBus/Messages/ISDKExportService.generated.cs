/*
 * Each class here is a message-bus request for an export or projection operation. Each derives
 * from Request and keeps its parameters in private fields behind plain get/set properties. No
 * class has a constructor or any checks, so a sender fills the properties, for example with an
 * object initializer. Any property left alone keeps its type's default: null for reference types
 * and zero for enums. Every class carries an InfoscapeKey. Four of them add a Guid ExportId, and
 * the two array projections add a Guid ProjectionId next to attribute keys and a RecordChoiceType.
 * Each ToString gives a one-line text of the class name and its properties in declaration order.
 */
namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    /// <summary>
    /// Carries only the infoscape key and the export id. The qualified-records request below has
    /// exactly the same properties, so a receiver can tell the two apart only by their type.
    /// </summary>
    public class ISDKExportService_ExportSelectedObjectRecordsRequest : JalvoNix.Infrastructure.MessageBus.Messages.Request
    {
        private JalvoNix.Infrastructure.Common.InfoscapeKey infoscapeKey;
        /// <summary>
        /// Guid is a value type, so an unset ExportId holds the default Guid rather than null, and
        /// nothing here checks that a value was assigned.
        /// </summary>
        private System.Guid exportId;
        /// <summary>
        /// The getter and setter pass the value straight through with no checks, so whatever the
        /// sender assigned, or left unset, is what a receiver gets.
        /// </summary>
        public JalvoNix.Infrastructure.Common.InfoscapeKey InfoscapeKey
        {
            get
            {
                return this.infoscapeKey;
            }
            set
            {
                this.infoscapeKey = value;
            }
        }
        public System.Guid ExportId
        {
            get
            {
                return this.exportId;
            }
            set
            {
                this.exportId = value;
            }
        }
        /// <summary>
        /// Concatenation calls ToString on each property in turn. A null reference contributes
        /// nothing to the text rather than throwing.
        /// </summary>
        public override string ToString()
        {
            // The result has the form "ISDKExportService_ExportSelectedObjectRecordsRequest {
            // InfoscapeKey = <key>,ExportId = <guid>}", with no space after the comma and none
            // before the closing brace.
            return "ISDKExportService_ExportSelectedObjectRecordsRequest { InfoscapeKey = " + this.InfoscapeKey + ",ExportId = " + this.ExportId + "}";
        }
    }
    /// <summary>
    /// Same two properties as the selected-records request; only the distinct type separates the
    /// two operations.
    /// </summary>
    public class ISDKExportService_ExportQualifiedObjectRecordsRequest : JalvoNix.Infrastructure.MessageBus.Messages.Request
    {
        private JalvoNix.Infrastructure.Common.InfoscapeKey infoscapeKey;
        private System.Guid exportId;
        public JalvoNix.Infrastructure.Common.InfoscapeKey InfoscapeKey
        {
            get
            {
                return this.infoscapeKey;
            }
            set
            {
                this.infoscapeKey = value;
            }
        }
        public System.Guid ExportId
        {
            get
            {
                return this.exportId;
            }
            set
            {
                this.exportId = value;
            }
        }
        public override string ToString()
        {
            return "ISDKExportService_ExportQualifiedObjectRecordsRequest { InfoscapeKey = " + this.InfoscapeKey + ",ExportId = " + this.ExportId + "}";
        }
    }
    /// <summary>
    /// Adds an attribute collection and a RecordChoiceType to the key and export id. The
    /// string-records request below has the identical property set.
    /// </summary>
    public class ISDKExportService_ExportPartialObjectRecordsRequest : JalvoNix.Infrastructure.MessageBus.Messages.Request
    {
        private JalvoNix.Infrastructure.Common.InfoscapeKey infoscapeKey;
        /// <summary>
        /// The enumerable is kept exactly as assigned, with no copy or materialisation. A deferred
        /// query therefore runs only when a reader enumerates it, and later changes to the caller's
        /// collection show through.
        /// </summary>
        private System.Collections.Generic.IEnumerable<JalvoNix.Infrastructure.Common.AttributeKey> attributes;
        /// <summary>
        /// Enum field. When unset it holds the enum's zero value, whether or not a member is
        /// defined for zero.
        /// </summary>
        private JalvoNix.Infrastructure.Common.RecordChoiceType recordChoiceType;
        private System.Guid exportId;
        public JalvoNix.Infrastructure.Common.InfoscapeKey InfoscapeKey
        {
            get
            {
                return this.infoscapeKey;
            }
            set
            {
                this.infoscapeKey = value;
            }
        }
        /// <summary>
        /// A null collection and an empty one are both accepted, since the setter stores any value.
        /// </summary>
        public System.Collections.Generic.IEnumerable<JalvoNix.Infrastructure.Common.AttributeKey> Attributes
        {
            get
            {
                return this.attributes;
            }
            set
            {
                this.attributes = value;
            }
        }
        public JalvoNix.Infrastructure.Common.RecordChoiceType RecordChoiceType
        {
            get
            {
                return this.recordChoiceType;
            }
            set
            {
                this.recordChoiceType = value;
            }
        }
        public System.Guid ExportId
        {
            get
            {
                return this.exportId;
            }
            set
            {
                this.exportId = value;
            }
        }
        public override string ToString()
        {
            // Attributes goes through the collection's own ToString. For List<T> or an array that
            // yields the type name, not the keys, so this text does not show which attributes were
            // requested. The enum prints as its member name, or as a number if the value matches
            // no member.
            return "ISDKExportService_ExportPartialObjectRecordsRequest { InfoscapeKey = " + this.InfoscapeKey + ",Attributes = " + this.Attributes + ",RecordChoiceType = " + this.RecordChoiceType + ",ExportId = " + this.ExportId + "}";
        }
    }
    /// <summary>
    /// Same fields as the partial object-records request. Only the type differs, so it reaches a
    /// different handler by type alone.
    /// </summary>
    public class ISDKExportService_ExportPartialStringRecordsRequest : JalvoNix.Infrastructure.MessageBus.Messages.Request
    {
        private JalvoNix.Infrastructure.Common.InfoscapeKey infoscapeKey;
        private System.Collections.Generic.IEnumerable<JalvoNix.Infrastructure.Common.AttributeKey> attributes;
        private JalvoNix.Infrastructure.Common.RecordChoiceType recordChoiceType;
        private System.Guid exportId;
        public JalvoNix.Infrastructure.Common.InfoscapeKey InfoscapeKey
        {
            get
            {
                return this.infoscapeKey;
            }
            set
            {
                this.infoscapeKey = value;
            }
        }
        public System.Collections.Generic.IEnumerable<JalvoNix.Infrastructure.Common.AttributeKey> Attributes
        {
            get
            {
                return this.attributes;
            }
            set
            {
                this.attributes = value;
            }
        }
        public JalvoNix.Infrastructure.Common.RecordChoiceType RecordChoiceType
        {
            get
            {
                return this.recordChoiceType;
            }
            set
            {
                this.recordChoiceType = value;
            }
        }
        public System.Guid ExportId
        {
            get
            {
                return this.exportId;
            }
            set
            {
                this.exportId = value;
            }
        }
        public override string ToString()
        {
            // Same layout as the object-records text; only the leading class name changes.
            return "ISDKExportService_ExportPartialStringRecordsRequest { InfoscapeKey = " + this.InfoscapeKey + ",Attributes = " + this.Attributes + ",RecordChoiceType = " + this.RecordChoiceType + ",ExportId = " + this.ExportId + "}";
        }
    }
    /// <summary>
    /// The only export request here without an ExportId. It pairs the infoscape key with a single
    /// AttributeKey rather than a collection of them.
    /// </summary>
    public class ISDKExportService_ExportValueListRequest : JalvoNix.Infrastructure.MessageBus.Messages.Request
    {
        private JalvoNix.Infrastructure.Common.InfoscapeKey infoscapeKey;
        private JalvoNix.Infrastructure.Common.AttributeKey attributeKey;
        public JalvoNix.Infrastructure.Common.InfoscapeKey InfoscapeKey
        {
            get
            {
                return this.infoscapeKey;
            }
            set
            {
                this.infoscapeKey = value;
            }
        }
        public JalvoNix.Infrastructure.Common.AttributeKey AttributeKey
        {
            get
            {
                return this.attributeKey;
            }
            set
            {
                this.attributeKey = value;
            }
        }
        public override string ToString()
        {
            // Both properties print through their own ToString methods, which this code does not
            // define.
            return "ISDKExportService_ExportValueListRequest { InfoscapeKey = " + this.InfoscapeKey + ",AttributeKey = " + this.AttributeKey + "}";
        }
    }
    /// <summary>
    /// Takes a collection of attribute keys but, unlike the two array-projection requests, has
    /// neither a RecordChoiceType nor a ProjectionId.
    /// </summary>
    public class ISDKExportService_GetProjectionRequest : JalvoNix.Infrastructure.MessageBus.Messages.Request
    {
        private JalvoNix.Infrastructure.Common.InfoscapeKey infoscapeKey;
        /// <summary>
        /// Stored as assigned; deferred sequences are enumerated only by whoever reads the
        /// property.
        /// </summary>
        private System.Collections.Generic.IEnumerable<JalvoNix.Infrastructure.Common.AttributeKey> attributeKeys;
        public JalvoNix.Infrastructure.Common.InfoscapeKey InfoscapeKey
        {
            get
            {
                return this.infoscapeKey;
            }
            set
            {
                this.infoscapeKey = value;
            }
        }
        public System.Collections.Generic.IEnumerable<JalvoNix.Infrastructure.Common.AttributeKey> AttributeKeys
        {
            get
            {
                return this.attributeKeys;
            }
            set
            {
                this.attributeKeys = value;
            }
        }
        public override string ToString()
        {
            // AttributeKeys prints as the collection's own ToString, so for common collection
            // types the keys themselves are not listed.
            return "ISDKExportService_GetProjectionRequest { InfoscapeKey = " + this.InfoscapeKey + ",AttributeKeys = " + this.AttributeKeys + "}";
        }
    }
    /// <summary>
    /// Has the same four properties as the object-array projection request. ProjectionId is a Guid
    /// supplied by the sender; nothing here generates one.
    /// </summary>
    public class ISDKExportService_GetStringArrayProjectionRequest : JalvoNix.Infrastructure.MessageBus.Messages.Request
    {
        private JalvoNix.Infrastructure.Common.InfoscapeKey infoscapeKey;
        private System.Collections.Generic.IEnumerable<JalvoNix.Infrastructure.Common.AttributeKey> attributeKeys;
        private JalvoNix.Infrastructure.Common.RecordChoiceType recordChoiceType;
        /// <summary>
        /// An unset ProjectionId is the default Guid, indistinguishable here from one deliberately
        /// set to that value.
        /// </summary>
        private System.Guid projectionId;
        public JalvoNix.Infrastructure.Common.InfoscapeKey InfoscapeKey
        {
            get
            {
                return this.infoscapeKey;
            }
            set
            {
                this.infoscapeKey = value;
            }
        }
        public System.Collections.Generic.IEnumerable<JalvoNix.Infrastructure.Common.AttributeKey> AttributeKeys
        {
            get
            {
                return this.attributeKeys;
            }
            set
            {
                this.attributeKeys = value;
            }
        }
        public JalvoNix.Infrastructure.Common.RecordChoiceType RecordChoiceType
        {
            get
            {
                return this.recordChoiceType;
            }
            set
            {
                this.recordChoiceType = value;
            }
        }
        public System.Guid ProjectionId
        {
            get
            {
                return this.projectionId;
            }
            set
            {
                this.projectionId = value;
            }
        }
        public override string ToString()
        {
            // Order in the text follows field order: key, attribute keys, record choice,
            // projection id.
            return "ISDKExportService_GetStringArrayProjectionRequest { InfoscapeKey = " + this.InfoscapeKey + ",AttributeKeys = " + this.AttributeKeys + ",RecordChoiceType = " + this.RecordChoiceType + ",ProjectionId = " + this.ProjectionId + "}";
        }
    }
    /// <summary>
    /// Same four properties as the string-array projection request; the type alone tells the two
    /// apart.
    /// </summary>
    public class ISDKExportService_GetObjectArrayProjectionRequest : JalvoNix.Infrastructure.MessageBus.Messages.Request
    {
        private JalvoNix.Infrastructure.Common.InfoscapeKey infoscapeKey;
        private System.Collections.Generic.IEnumerable<JalvoNix.Infrastructure.Common.AttributeKey> attributeKeys;
        private JalvoNix.Infrastructure.Common.RecordChoiceType recordChoiceType;
        private System.Guid projectionId;
        public JalvoNix.Infrastructure.Common.InfoscapeKey InfoscapeKey
        {
            get
            {
                return this.infoscapeKey;
            }
            set
            {
                this.infoscapeKey = value;
            }
        }
        public System.Collections.Generic.IEnumerable<JalvoNix.Infrastructure.Common.AttributeKey> AttributeKeys
        {
            get
            {
                return this.attributeKeys;
            }
            set
            {
                this.attributeKeys = value;
            }
        }
        public JalvoNix.Infrastructure.Common.RecordChoiceType RecordChoiceType
        {
            get
            {
                return this.recordChoiceType;
            }
            set
            {
                this.recordChoiceType = value;
            }
        }
        public System.Guid ProjectionId
        {
            get
            {
                return this.projectionId;
            }
            set
            {
                this.projectionId = value;
            }
        }
        public override string ToString()
        {
            // Same format as the string-array projection text apart from the class name.
            return "ISDKExportService_GetObjectArrayProjectionRequest { InfoscapeKey = " + this.InfoscapeKey + ",AttributeKeys = " + this.AttributeKeys + ",RecordChoiceType = " + this.RecordChoiceType + ",ProjectionId = " + this.ProjectionId + "}";
        }
    }
}
