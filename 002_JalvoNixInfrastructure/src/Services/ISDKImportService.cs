/*
 * Declares SDK calls that build a table's structure and fill it. Six Create methods each return
 * the new attribute's AttributeKey and take a nullable parent AttributeKey plus a referenceGuid
 * string. The numbered SetDerivedAttributeReferences methods link a derived attribute to its
 * sources. AddRecords supplies rows as string arrays.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.DataObjects;

namespace JalvoNix.Infrastructure.Services
{
    public interface ISDKImportService
    {
        /// <summary>
        /// Takes a FormatDataType with an estimateFormat flag, whereas CreateFormattedAttribute
        /// takes a full FormatDto with a transformFormat flag.
        /// </summary>
        Task<AttributeKey> CreateAttribute(
            TableKey tableKey,
            string name,
            FormatDataType type,
            bool hidePermanently,
            bool estimateFormat,
            AttributeKey? parent,
            string referenceGuid);

        Task<AttributeKey> CreateFormattedAttribute(
            TableKey tableKey,
            string name,
            FormatDto formatDto,
            bool transformFormat,
            bool hidePermanently,
            AttributeKey? parent,
            string referenceGuid);

        Task<AttributeKey> CreateAttributeGroup(
            TableKey tableKey,
            string name,
            bool isExpanded,
            bool hidePermanently,
            AttributeKey? parent,
            string referenceGuid);

        /// <summary>
        /// Here the source attribute is nullable as well as the parent.
        /// </summary>
        Task<AttributeKey> CreateLinkedAttribute(
            TableKey tableKey,
            AttributeKey? source,
            string name,
            FormatDto format,
            bool hide,
            AttributeKey? parent,
            string referenceGuid);

        Task<AttributeKey> CreateSummaryAttribute(
            TableKey tableKey,
            SummaryParametersDto parameters,
            string name,
            FormatDto format,
            bool hide,
            AttributeKey? parent,
            string referenceGuid);

        Task<AttributeKey> CreateFormulaAttribute(
            TableKey tableKey,
            string name,
            FormulaParametersDto formulaParametersDto,
            FormatDto format,
            bool hide,
            AttributeKey? parent,
            string referenceGuid);

        /// <summary>
        /// Unlike the attribute creators, this takes keys of attributes rather than creating one,
        /// and returns nothing.
        /// </summary>
        Task CreateCoupledGroup(
            TableKey tableKey,
            IList<AttributeKey> coupledAttributes,
            bool lastAttributeLeads,
            bool sortedReverse);

        /// <summary>
        /// The three numbered variants differ in the shape of the reference: one source, a source
        /// plus a per attribute, or a list of referenced keys.
        /// </summary>
        Task SetDerivedAttributeReferences1(AttributeKey derivedAttribute, AttributeKey sourceAttribute);

        Task SetDerivedAttributeReferences2(
            AttributeKey derivedAttribute,
            AttributeKey sourceAttribute,
            AttributeKey perAttribute);

        Task SetDerivedAttributeReferences3(
            AttributeKey derivedAttribute,
            IList<AttributeKey> referencedAttributeKeys);

        Task SetFormulaAlwaysToCompute(AttributeKey derivedAttribute);

        Task AddRecords(TableKey tableKey, IEnumerable<string[]> records);

        Task InitializeTable(TableKey tableKey);
    }
}
