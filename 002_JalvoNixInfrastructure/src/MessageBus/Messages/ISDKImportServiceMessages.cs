/*
 * Defines two message types whose fields describe an attribute under a table. Each derives from
 * Message and exposes public get/set properties over private fields, with no constructor and no
 * validation. Both carry a TableKey, a Name, a HidePermanently flag, an optional Parent and a
 * ReferenceGuid string. They differ in how the format is given: a FormatDataType with an
 * EstimateFormat flag, or a FormatDto with a TransformFormat flag.
 */
using System;
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.DataObjects;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
	/// <summary>
	/// The format is given only as a FormatDataType plus the EstimateFormat flag; nothing here
	/// checks Name for null or empty.
	/// </summary>
	public class ISDKImportService_CreateAttributeMessage : Message
    {
        private TableKey tableKey;
        private string name;
        private FormatDataType type;
        private bool hidePermanently;
        private bool estimateFormat;
        /// <summary>
        /// Nullable: when no Parent is set it stays null, and ToString then writes nothing after
        /// "Parent = ".
        /// </summary>
        private AttributeKey? parent;
        /// <summary>
        /// Kept as a string, not a Guid, so no format is enforced here and any text or null passes
        /// through.
        /// </summary>
        private string referenceGuid;
        public TableKey TableKey
        {
            get { return tableKey; }
            set { tableKey = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public FormatDataType Type
        {
            get { return type; }
            set { type = value; }
        }

        public bool HidePermanently
        {
            get { return hidePermanently; }
            set { hidePermanently = value; }
        }

        public bool EstimateFormat
        {
            get { return estimateFormat; }
            set { estimateFormat = value; }
        }

        public AttributeKey? Parent
        {
            get { return parent; }
            set { parent = value; }
        }

        public string ReferenceGuid
        {
            get { return referenceGuid; }
            set { referenceGuid = value; }
        }

        /// <summary>
        /// The bool flags print as True or False, for example "HidePermanently = False".
        /// </summary>
        public override string ToString()
        {
            return "ISDKImportService_CreateAttributeMessage { TableKey = " + TableKey + ", Name = " + Name + ", Type = " + Type + ", HidePermanently = " + HidePermanently + ", EstimateFormat = " + EstimateFormat + ", Parent = " + Parent + ", ReferenceGuid = " + ReferenceGuid + " }";
        }
    }

    /// <summary>
    /// Replaces the previous message's Type and EstimateFormat with a whole FormatDto and a
    /// TransformFormat flag.
    /// </summary>
    public class ISDKImportService_CreateFormattedAttributeMessage : Message
    {
        private TableKey tableKey;
        private string name;
        private FormatDto formatDto;
        private bool transformFormat;
        private bool hidePermanently;
        private AttributeKey? parent;
        private string referenceGuid;
        public TableKey TableKey
        {
            get { return tableKey; }
            set { tableKey = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public FormatDto FormatDto
        {
            get { return formatDto; }
            set { formatDto = value; }
        }

        public bool TransformFormat
        {
            get { return transformFormat; }
            set { transformFormat = value; }
        }

        public bool HidePermanently
        {
            get { return hidePermanently; }
            set { hidePermanently = value; }
        }

        public AttributeKey? Parent
        {
            get { return parent; }
            set { parent = value; }
        }

        public string ReferenceGuid
        {
            get { return referenceGuid; }
            set { referenceGuid = value; }
        }

        public override string ToString()
        {
            // FormatDto appears as whatever its own ToString returns.
            return "ISDKImportService_CreateFormattedAttributeMessage { TableKey = " + TableKey + ", Name = " + Name + ", FormatDto = " + FormatDto + ", TransformFormat = " + TransformFormat + ", HidePermanently = " + HidePermanently + ", Parent = " + Parent + ", ReferenceGuid = " + ReferenceGuid + " }";
        }
    }
}
