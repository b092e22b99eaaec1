/*
 * Turns requests for new attributes and attribute groups into calls on the import service, and
 * wraps the key each call returns in an SDK attribute or group object. Every Create method sends
 * the request, then attaches a continuation that builds the SDK object from the caller's name and
 * the returned key. The CLR type of a value is turned into the server's data type through a fixed
 * table. A caller's format is turned into the service's format object. A parent group is passed on
 * only as its key.
 */
using System;
using System.Collections.Generic;
using System.Numerics;
using System.Threading.Tasks;
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.DataObjects;
using JalvoNix.Infrastructure.Services;
using JalvoNix.SDK.Core.Formats;
using JalvoNix.SDK.Core.Internal;

namespace JalvoNix.SDK.Core
{
    /// <summary>
    /// Creates attributes and attribute groups of a table through the import service and hands
    /// back the SDK objects for the keys the server gives.
    /// </summary>
    public class AttributeFactory : IAttributeFactory
    {
        /// <summary>
        /// Lookup is by exact type, so int? or an enum type is not found.
        /// CreateAttribute&lt;int?&gt; therefore throws NotSupportedException.
        /// </summary>
        private static readonly Dictionary<Type, FormatDataType> FormatDataTypes = new Dictionary<Type, FormatDataType>
        {
            { typeof(string), FormatDataType.String },
            { typeof(char), FormatDataType.String },
            { typeof(bool), FormatDataType.Boolean },
            { typeof(byte), FormatDataType.Byte },
            { typeof(sbyte), FormatDataType.Sbyte },
            { typeof(short), FormatDataType.Short },
            { typeof(ushort), FormatDataType.Ushort },
            { typeof(int), FormatDataType.Integer },
            { typeof(uint), FormatDataType.Uinteger },
            { typeof(long), FormatDataType.Long },
            { typeof(ulong), FormatDataType.Ulong },
            { typeof(float), FormatDataType.Single },
            { typeof(double), FormatDataType.Double },
            { typeof(decimal), FormatDataType.Decimal },
            { typeof(DateTime), FormatDataType.DateAndTime },
            { typeof(TimeSpan), FormatDataType.TimeSpan },
            { typeof(BigInteger), FormatDataType.BigInteger }
        };

        private readonly ISDKImportService _sdkImportService;

        public AttributeFactory(ISDKImportService sdkImportService)
        {
            _sdkImportService = sdkImportService;
        }

        /// <summary>
        /// The server's data type for values of TValue: a char is held as a string, a DateTime as
        /// date and time. A type the server has no data type for throws NotSupportedException.
        /// </summary>
        public static FormatDataType GetFormatDataType<TValue>()
        {
            FormatDataType formatDataType;
            // The lookup runs in the CreateAttribute overload without a format before the service
            // is called. An unsupported TValue throws at once, instead of returning a faulted
            // task, and no request is sent.
            if (!FormatDataTypes.TryGetValue(typeof(TValue), out formatDataType))
            {
                throw new NotSupportedException(string.Format("Values of type {0} cannot be held by an attribute.", typeof(TValue)));
            }
            return formatDataType;
        }

        /// <summary>
        /// The format as the services take it; a format without culture is sent without culture
        /// name.
        /// </summary>
        internal static FormatDto ToFormatDto(FormatDataType formatDataType, ILeafAttributeFormat format)
        {
            // With no format, both Pattern and CultureName are null. For example,
            // NumericFormat("#,##0.00", new CultureInfo("de-DE")) gives Pattern "#,##0.00" and
            // CultureName "de-DE".
            return new FormatDto
            {
                FormatDataType = formatDataType,
                Pattern = format == null ? null : format.Pattern,
                CultureName = format == null || format.Culture == null ? null : format.Culture.Name
            };
        }

        public Task<JalvoNixAttribute<TValue>> CreateAttribute<TValue>(TableKey tableKey, string attributeName, bool hidePermanently, bool estimateFormat, IAttributeGroup parent = null, string referenceGuid = null)
        {
            // The name is sent to the server and also reused for the returned object, which keeps
            // no name the server might return.
            var t = _sdkImportService.CreateAttribute(tableKey, attributeName, GetFormatDataType<TValue>(), hidePermanently, estimateFormat, ParentKey(parent), referenceGuid);
            // GetAwaiter().GetResult() rethrows the service task's own exception rather than
            // wrapping it in an AggregateException, so the returned task faults with that
            // exception.
            return t.ContinueWith(task => MapAttribute<TValue>(attributeName, task.GetAwaiter().GetResult()));
        }

        /// <summary>
        /// TValue is not checked against formatDataType. TValue only types the returned attribute,
        /// while the server creates the attribute from formatDataType.
        /// </summary>
        public Task<JalvoNixAttribute<TValue>> CreateAttribute<TValue>(TableKey tableKey, string attributeName, bool hidePermanently, FormatDataType formatDataType, ILeafAttributeFormat format = null, bool transformFormat = false, IAttributeGroup parent = null, string referenceGuid = null)
        {
            // Without a format the server takes the data type as it is; with one, the attribute is
            // created formatted.
            var t = format == null
                ? _sdkImportService.CreateAttribute(tableKey, attributeName, formatDataType, hidePermanently, false, ParentKey(parent), referenceGuid)
                : _sdkImportService.CreateFormattedAttribute(tableKey, attributeName, ToFormatDto(formatDataType, format), transformFormat, hidePermanently, ParentKey(parent), referenceGuid);
            // Both branches end in the same mapping, so a caller cannot tell from the result which
            // service call was used.
            return t.ContinueWith(task => MapAttribute<TValue>(attributeName, task.GetAwaiter().GetResult()));
        }

        /// <summary>
        /// The result is always typed as string, whatever the source attribute holds. A null source
        /// is passed to the service unchanged.
        /// </summary>
        public Task<JalvoNixAttribute<string>> CreateLinkedAttribute(TableKey tableKey, AttributeKey? source, string attributeName, FormatDto format, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null)
        {
            var t = _sdkImportService.CreateLinkedAttribute(tableKey, source, attributeName, format, hide, ParentKey(parent), referenceGuid);
            return t.ContinueWith(task => MapAttribute<string>(attributeName, task.GetAwaiter().GetResult()));
        }

        /// <summary>
        /// TValue is taken from the caller and is not derived from the summary parameters or the
        /// format.
        /// </summary>
        public Task<JalvoNixAttribute<TValue>> CreateSummaryAttribute<TValue>(TableKey tableKey, SummaryParametersDto parameters, string attributeName, FormatDto format, bool hide, IAttributeGroup parent, string referenceGuid = null)
        {
            var t = _sdkImportService.CreateSummaryAttribute(tableKey, parameters, attributeName, format, hide, ParentKey(parent), referenceGuid);
            return t.ContinueWith(task => MapAttribute<TValue>(attributeName, task.GetAwaiter().GetResult()));
        }

        /// <summary>
        /// The attribute's name is the name parameter, which is also used for the returned object.
        /// </summary>
        public Task<JalvoNixAttribute<TValue>> CreateFormulaAttribute<TValue>(TableKey tableKey, string name, FormulaParametersDto formulaParametersDto, FormatDto formatDto, bool hide, IAttributeGroup parent, string referenceGuid = null)
        {
            var t = _sdkImportService.CreateFormulaAttribute(tableKey, name, formulaParametersDto, formatDto, hide, ParentKey(parent), referenceGuid);
            return t.ContinueWith(task => MapAttribute<TValue>(name, task.GetAwaiter().GetResult()));
        }

        /// <summary>
        /// The new group's key comes back from the service and is wrapped by MapAttributeGroup.
        /// </summary>
        public Task<JalvoNixAttributeGroup> CreateAttributeGroup(TableKey tableKey, string name, bool isExpanded = false, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null)
        {
            var t = _sdkImportService.CreateAttributeGroup(tableKey, name, isExpanded, hide, ParentKey(parent), referenceGuid);
            return t.ContinueWith(task => MapAttributeGroup(name, task.GetAwaiter().GetResult()));
        }

        /// <summary>
        /// Each attribute built here starts with ZoomState NotZoomed, whatever the server holds.
        /// </summary>
        public JalvoNixAttribute<TValue> MapAttribute<TValue>(string name, AttributeKey attributeKey)
        {
            return new JalvoNixAttribute<TValue>
            {
                AttributeKey = attributeKey,
                Name = name,
                ZoomState = AttributeZoomState.NotZoomed
            };
        }

        /// <summary>
        /// The group gets the name the caller asked for, not one read back from the server.
        /// </summary>
        public JalvoNixAttributeGroup MapAttributeGroup(string name, AttributeKey attributeKey)
        {
            return new JalvoNixAttributeGroup
            {
                AttributeKey = attributeKey,
                Name = name
            };
        }

        /// <summary>
        /// A null parent gives a null key, so the service receives no parent for the new attribute
        /// or group.
        /// </summary>
        private static AttributeKey? ParentKey(IAttributeGroup parent)
        {
            return parent == null ? (AttributeKey?)null : parent.AttributeKey;
        }
    }
}
