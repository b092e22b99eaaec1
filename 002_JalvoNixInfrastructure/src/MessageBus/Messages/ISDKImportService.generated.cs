/*
 * Request messages for creating attributes, attribute groups and coupled groups in a table. Each
 * is a Request subclass whose parameters sit in private fields behind plain get/set properties,
 * with no constructor and no checks. Every class names its target through a TableKey. Six of them
 * share a tail of Name, an optional Parent attribute key, a hide flag and a string ReferenceGuid.
 * They differ in what describes the new item: a FormatDataType, a FormatDto, a source attribute,
 * summary or formula parameter objects, or nothing for a group. The coupled-group request instead
 * takes an ordered list of attribute keys and two flags. Each ToString lists the class name and
 * every property in declaration order.
 */
namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    /// <summary>
    /// Describes the data by a FormatDataType enum value plus an EstimateFormat flag. The
    /// formatted, linked, summary and formula requests take a FormatDto object instead.
    /// </summary>
    public class ISDKImportService_CreateAttributeRequest : JalvoNix.Infrastructure.MessageBus.Messages.Request
    {
        private JalvoNix.Infrastructure.Common.TableKey tableKey;
        /// <summary>
        /// Stored as given. Null or empty names pass through, since nothing here rejects them.
        /// </summary>
        private string name;
        /// <summary>
        /// Enum field; it holds the zero value until set.
        /// </summary>
        private JalvoNix.Infrastructure.Common.FormatDataType type;
        private bool hidePermanently;
        /// <summary>
        /// HidePermanently and EstimateFormat are independent flags, both false by default. Nothing
        /// here ties EstimateFormat to the chosen Type.
        /// </summary>
        private bool estimateFormat;
        /// <summary>
        /// Nullable&lt;T&gt; accepts only value types, so AttributeKey is a struct. An absent
        /// parent is a wrapper with HasValue false, not a null reference.
        /// </summary>
        private System.Nullable<JalvoNix.Infrastructure.Common.AttributeKey> parent;
        /// <summary>
        /// Kept as a plain string rather than a System.Guid, so no format is enforced and any text,
        /// including null, can be sent.
        /// </summary>
        private string referenceGuid;
        public JalvoNix.Infrastructure.Common.TableKey TableKey
        {
            get
            {
                return this.tableKey;
            }
            set
            {
                this.tableKey = value;
            }
        }
        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }
        public JalvoNix.Infrastructure.Common.FormatDataType Type
        {
            get
            {
                return this.type;
            }
            set
            {
                this.type = value;
            }
        }
        public bool HidePermanently
        {
            get
            {
                return this.hidePermanently;
            }
            set
            {
                this.hidePermanently = value;
            }
        }
        public bool EstimateFormat
        {
            get
            {
                return this.estimateFormat;
            }
            set
            {
                this.estimateFormat = value;
            }
        }
        /// <summary>
        /// Assigning null clears the value. Reading then yields a wrapper with no value, which
        /// throws only if a caller reads .Value without checking HasValue.
        /// </summary>
        public System.Nullable<JalvoNix.Infrastructure.Common.AttributeKey> Parent
        {
            get
            {
                return this.parent;
            }
            set
            {
                this.parent = value;
            }
        }
        public string ReferenceGuid
        {
            get
            {
                return this.referenceGuid;
            }
            set
            {
                this.referenceGuid = value;
            }
        }
        public override string ToString()
        {
            // When Parent and ReferenceGuid are unset, the text ends with ",Parent =
            // ,ReferenceGuid = }". Bools print as True or False, and the enum as its member name.
            return "ISDKImportService_CreateAttributeRequest { TableKey = " + this.TableKey + ",Name = " + this.Name + ",Type = " + this.Type + ",HidePermanently = " + this.HidePermanently + ",EstimateFormat = " + this.EstimateFormat + ",Parent = " + this.Parent + ",ReferenceGuid = " + this.ReferenceGuid + "}";
        }
    }
    /// <summary>
    /// Carries a full FormatDto plus a TransformFormat flag instead of a FormatDataType. Its hide
    /// flag is named HidePermanently, as in the plain and group requests, while the linked, summary
    /// and formula requests call it Hide.
    /// </summary>
    public class ISDKImportService_CreateFormattedAttributeRequest : JalvoNix.Infrastructure.MessageBus.Messages.Request
    {
        private JalvoNix.Infrastructure.Common.TableKey tableKey;
        private string name;
        /// <summary>
        /// If FormatDto is a class, this field shares the sender's instance, so later changes to
        /// that object are visible through the property.
        /// </summary>
        private JalvoNix.Infrastructure.DataObjects.FormatDto formatDto;
        /// <summary>
        /// TransformFormat defaults to false; nothing here checks it against the supplied
        /// FormatDto.
        /// </summary>
        private bool transformFormat;
        private bool hidePermanently;
        private System.Nullable<JalvoNix.Infrastructure.Common.AttributeKey> parent;
        private string referenceGuid;
        public JalvoNix.Infrastructure.Common.TableKey TableKey
        {
            get
            {
                return this.tableKey;
            }
            set
            {
                this.tableKey = value;
            }
        }
        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }
        public JalvoNix.Infrastructure.DataObjects.FormatDto FormatDto
        {
            get
            {
                return this.formatDto;
            }
            set
            {
                this.formatDto = value;
            }
        }
        public bool TransformFormat
        {
            get
            {
                return this.transformFormat;
            }
            set
            {
                this.transformFormat = value;
            }
        }
        public bool HidePermanently
        {
            get
            {
                return this.hidePermanently;
            }
            set
            {
                this.hidePermanently = value;
            }
        }
        public System.Nullable<JalvoNix.Infrastructure.Common.AttributeKey> Parent
        {
            get
            {
                return this.parent;
            }
            set
            {
                this.parent = value;
            }
        }
        public string ReferenceGuid
        {
            get
            {
                return this.referenceGuid;
            }
            set
            {
                this.referenceGuid = value;
            }
        }
        public override string ToString()
        {
            // FormatDto appears through its own ToString, which this code does not define, and a
            // null value prints as nothing.
            return "ISDKImportService_CreateFormattedAttributeRequest { TableKey = " + this.TableKey + ",Name = " + this.Name + ",FormatDto = " + this.FormatDto + ",TransformFormat = " + this.TransformFormat + ",HidePermanently = " + this.HidePermanently + ",Parent = " + this.Parent + ",ReferenceGuid = " + this.ReferenceGuid + "}";
        }
    }
    /// <summary>
    /// Creates a group rather than a data attribute. It has no format or type at all, only an
    /// IsExpanded flag beside the Name, Parent, hide flag and ReferenceGuid shared with the
    /// attribute requests.
    /// </summary>
    public class ISDKImportService_CreateAttributeGroupRequest : JalvoNix.Infrastructure.MessageBus.Messages.Request
    {
        private JalvoNix.Infrastructure.Common.TableKey tableKey;
        private string name;
        /// <summary>
        /// IsExpanded and HidePermanently are separate flags, both false unless set.
        /// </summary>
        private bool isExpanded;
        private bool hidePermanently;
        /// <summary>
        /// A group may itself name a parent, using the same optional AttributeKey as the attribute
        /// requests.
        /// </summary>
        private System.Nullable<JalvoNix.Infrastructure.Common.AttributeKey> parent;
        private string referenceGuid;
        public JalvoNix.Infrastructure.Common.TableKey TableKey
        {
            get
            {
                return this.tableKey;
            }
            set
            {
                this.tableKey = value;
            }
        }
        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }
        public bool IsExpanded
        {
            get
            {
                return this.isExpanded;
            }
            set
            {
                this.isExpanded = value;
            }
        }
        public bool HidePermanently
        {
            get
            {
                return this.hidePermanently;
            }
            set
            {
                this.hidePermanently = value;
            }
        }
        public System.Nullable<JalvoNix.Infrastructure.Common.AttributeKey> Parent
        {
            get
            {
                return this.parent;
            }
            set
            {
                this.parent = value;
            }
        }
        public string ReferenceGuid
        {
            get
            {
                return this.referenceGuid;
            }
            set
            {
                this.referenceGuid = value;
            }
        }
        public override string ToString()
        {
            // Same tail as the other create requests, with IsExpanded in place of a format.
            return "ISDKImportService_CreateAttributeGroupRequest { TableKey = " + this.TableKey + ",Name = " + this.Name + ",IsExpanded = " + this.IsExpanded + ",HidePermanently = " + this.HidePermanently + ",Parent = " + this.Parent + ",ReferenceGuid = " + this.ReferenceGuid + "}";
        }
    }
    /// <summary>
    /// The only request with two optional AttributeKey values, Source and Parent. Source sits
    /// second in field and text order, before Name.
    /// </summary>
    public class ISDKImportService_CreateLinkedAttributeRequest : JalvoNix.Infrastructure.MessageBus.Messages.Request
    {
        private JalvoNix.Infrastructure.Common.TableKey tableKey;
        /// <summary>
        /// Source is nullable like Parent, so the request can be built without one. Nothing here
        /// requires it to be set or to differ from Parent.
        /// </summary>
        private System.Nullable<JalvoNix.Infrastructure.Common.AttributeKey> source;
        private string name;
        /// <summary>
        /// The format object is named Format here, while the formatted-attribute request calls the
        /// same type FormatDto.
        /// </summary>
        private JalvoNix.Infrastructure.DataObjects.FormatDto format;
        /// <summary>
        /// Named Hide here, where three of the other create requests use HidePermanently; both
        /// default to false.
        /// </summary>
        private bool hide;
        private System.Nullable<JalvoNix.Infrastructure.Common.AttributeKey> parent;
        private string referenceGuid;
        public JalvoNix.Infrastructure.Common.TableKey TableKey
        {
            get
            {
                return this.tableKey;
            }
            set
            {
                this.tableKey = value;
            }
        }
        /// <summary>
        /// The setter accepts null, which leaves Source with no value.
        /// </summary>
        public System.Nullable<JalvoNix.Infrastructure.Common.AttributeKey> Source
        {
            get
            {
                return this.source;
            }
            set
            {
                this.source = value;
            }
        }
        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }
        public JalvoNix.Infrastructure.DataObjects.FormatDto Format
        {
            get
            {
                return this.format;
            }
            set
            {
                this.format = value;
            }
        }
        public bool Hide
        {
            get
            {
                return this.hide;
            }
            set
            {
                this.hide = value;
            }
        }
        public System.Nullable<JalvoNix.Infrastructure.Common.AttributeKey> Parent
        {
            get
            {
                return this.parent;
            }
            set
            {
                this.parent = value;
            }
        }
        public string ReferenceGuid
        {
            get
            {
                return this.referenceGuid;
            }
            set
            {
                this.referenceGuid = value;
            }
        }
        public override string ToString()
        {
            // Source and Parent each print as nothing when unset, so a missing source shows up in
            // the text only as ",Source = ,".
            return "ISDKImportService_CreateLinkedAttributeRequest { TableKey = " + this.TableKey + ",Source = " + this.Source + ",Name = " + this.Name + ",Format = " + this.Format + ",Hide = " + this.Hide + ",Parent = " + this.Parent + ",ReferenceGuid = " + this.ReferenceGuid + "}";
        }
    }
    /// <summary>
    /// Parameters carries a SummaryParametersDto in the same position the linked request uses for
    /// Source. The other properties match the linked request one for one.
    /// </summary>
    public class ISDKImportService_CreateSummaryAttributeRequest : JalvoNix.Infrastructure.MessageBus.Messages.Request
    {
        private JalvoNix.Infrastructure.Common.TableKey tableKey;
        /// <summary>
        /// Stored as assigned with no null check, so a request without parameters can still be
        /// built and sent.
        /// </summary>
        private JalvoNix.Infrastructure.DataObjects.SummaryParametersDto parameters;
        private string name;
        private JalvoNix.Infrastructure.DataObjects.FormatDto format;
        private bool hide;
        private System.Nullable<JalvoNix.Infrastructure.Common.AttributeKey> parent;
        private string referenceGuid;
        public JalvoNix.Infrastructure.Common.TableKey TableKey
        {
            get
            {
                return this.tableKey;
            }
            set
            {
                this.tableKey = value;
            }
        }
        public JalvoNix.Infrastructure.DataObjects.SummaryParametersDto Parameters
        {
            get
            {
                return this.parameters;
            }
            set
            {
                this.parameters = value;
            }
        }
        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }
        public JalvoNix.Infrastructure.DataObjects.FormatDto Format
        {
            get
            {
                return this.format;
            }
            set
            {
                this.format = value;
            }
        }
        public bool Hide
        {
            get
            {
                return this.hide;
            }
            set
            {
                this.hide = value;
            }
        }
        public System.Nullable<JalvoNix.Infrastructure.Common.AttributeKey> Parent
        {
            get
            {
                return this.parent;
            }
            set
            {
                this.parent = value;
            }
        }
        public string ReferenceGuid
        {
            get
            {
                return this.referenceGuid;
            }
            set
            {
                this.referenceGuid = value;
            }
        }
        public override string ToString()
        {
            // Parameters appears second, before Name, matching field order. The formula request
            // below places its parameter object after Name instead.
            return "ISDKImportService_CreateSummaryAttributeRequest { TableKey = " + this.TableKey + ",Parameters = " + this.Parameters + ",Name = " + this.Name + ",Format = " + this.Format + ",Hide = " + this.Hide + ",Parent = " + this.Parent + ",ReferenceGuid = " + this.ReferenceGuid + "}";
        }
    }
    /// <summary>
    /// Same shape as the summary request, except the parameter object is a FormulaParametersDto and
    /// sits after Name.
    /// </summary>
    public class ISDKImportService_CreateFormulaAttributeRequest : JalvoNix.Infrastructure.MessageBus.Messages.Request
    {
        private JalvoNix.Infrastructure.Common.TableKey tableKey;
        private string name;
        /// <summary>
        /// No check links the formula parameters to the table named by TableKey; both are sent as
        /// set.
        /// </summary>
        private JalvoNix.Infrastructure.DataObjects.FormulaParametersDto formulaParametersDto;
        private JalvoNix.Infrastructure.DataObjects.FormatDto format;
        private bool hide;
        private System.Nullable<JalvoNix.Infrastructure.Common.AttributeKey> parent;
        private string referenceGuid;
        public JalvoNix.Infrastructure.Common.TableKey TableKey
        {
            get
            {
                return this.tableKey;
            }
            set
            {
                this.tableKey = value;
            }
        }
        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }
        /// <summary>
        /// Property and field share the type's name, so the property reads FormulaParametersDto
        /// unlike the summary request's Parameters.
        /// </summary>
        public JalvoNix.Infrastructure.DataObjects.FormulaParametersDto FormulaParametersDto
        {
            get
            {
                return this.formulaParametersDto;
            }
            set
            {
                this.formulaParametersDto = value;
            }
        }
        public JalvoNix.Infrastructure.DataObjects.FormatDto Format
        {
            get
            {
                return this.format;
            }
            set
            {
                this.format = value;
            }
        }
        public bool Hide
        {
            get
            {
                return this.hide;
            }
            set
            {
                this.hide = value;
            }
        }
        public System.Nullable<JalvoNix.Infrastructure.Common.AttributeKey> Parent
        {
            get
            {
                return this.parent;
            }
            set
            {
                this.parent = value;
            }
        }
        public string ReferenceGuid
        {
            get
            {
                return this.referenceGuid;
            }
            set
            {
                this.referenceGuid = value;
            }
        }
        public override string ToString()
        {
            // The parameter object prints through its own ToString, or as nothing when null.
            return "ISDKImportService_CreateFormulaAttributeRequest { TableKey = " + this.TableKey + ",Name = " + this.Name + ",FormulaParametersDto = " + this.FormulaParametersDto + ",Format = " + this.Format + ",Hide = " + this.Hide + ",Parent = " + this.Parent + ",ReferenceGuid = " + this.ReferenceGuid + "}";
        }
    }
    /// <summary>
    /// The only request here without Name, Parent, a hide flag or ReferenceGuid. It lists existing
    /// attributes by key within one table and adds two ordering flags.
    /// </summary>
    public class ISDKImportService_CreateCoupledGroupRequest : JalvoNix.Infrastructure.MessageBus.Messages.Request
    {
        private JalvoNix.Infrastructure.Common.TableKey tableKey;
        /// <summary>
        /// Typed as IList rather than IEnumerable, so element order and indexing are available to
        /// readers. The list is kept as assigned, not copied, and may be null or empty, since
        /// nothing checks it.
        /// </summary>
        private System.Collections.Generic.IList<JalvoNix.Infrastructure.Common.AttributeKey> coupledAttributes;
        /// <summary>
        /// Both LastAttributeLeads and SortedReverse are false until set; nothing here validates
        /// them against the list's size or order.
        /// </summary>
        private bool lastAttributeLeads;
        private bool sortedReverse;
        public JalvoNix.Infrastructure.Common.TableKey TableKey
        {
            get
            {
                return this.tableKey;
            }
            set
            {
                this.tableKey = value;
            }
        }
        public System.Collections.Generic.IList<JalvoNix.Infrastructure.Common.AttributeKey> CoupledAttributes
        {
            get
            {
                return this.coupledAttributes;
            }
            set
            {
                this.coupledAttributes = value;
            }
        }
        public bool LastAttributeLeads
        {
            get
            {
                return this.lastAttributeLeads;
            }
            set
            {
                this.lastAttributeLeads = value;
            }
        }
        public bool SortedReverse
        {
            get
            {
                return this.sortedReverse;
            }
            set
            {
                this.sortedReverse = value;
            }
        }
        public override string ToString()
        {
            // CoupledAttributes prints through the list's own ToString, which for List<T> or an
            // array is the type name, not the keys. A null list prints as nothing.
            return "ISDKImportService_CreateCoupledGroupRequest { TableKey = " + this.TableKey + ",CoupledAttributes = " + this.CoupledAttributes + ",LastAttributeLeads = " + this.LastAttributeLeads + ",SortedReverse = " + this.SortedReverse + "}";
        }
    }
}
