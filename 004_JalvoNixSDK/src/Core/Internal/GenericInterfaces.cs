/*
 * Defines the internal contracts the SDK uses to build and load typed tables, add attributes to
 * them, map record members to attributes for import and export, and create or remove infoscapes.
 * Tables and attributes are addressed by TableKey and AttributeKey values. Every table-producing
 * method constrains TRecord to have a parameterless constructor. An ISDKTable bundles its
 * attribute list, its mappings and its attribute factory, so code holding one can reach everything
 * needed to extend its schema. Most factory operations return a Task, while MapAttribute,
 * MapAttributeGroup and the mapping methods are synchronous.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.DataObjects;
using JalvoNix.SDK.Core.Formats;
using JalvoNix.SDK.Infrastructure;
using System.Collections.Generic;
using JalvoNix.SDK.Core.Internal;

namespace JalvoNix.SDK.Core.Internal
{
    public interface ITableFactory
    {
        Task<ITable<TRecord>> CreateTable<TRecord>(string name) where TRecord : new();
        Task<ITable<TRecord>> CreateTable<TRecord>(string name, string description) where TRecord : new();
        Task<ITable<TRecord>> CreateTable<TRecord>(string name, string description, string tableClass) where TRecord : new();
        /// <summary>
        /// Each overload adds one argument to the previous one, and the same four shapes appear on
        /// the connection's generic CreateTable.
        /// </summary>
        Task<ITable<TRecord>> CreateTable<TRecord>(string name, string description, string tableClass, string guid) where TRecord : new();
        /// <summary>
        /// Unlike the connection's GetTable, loading here also takes a name, and optionally a
        /// description, alongside the key.
        /// </summary>
        Task<ITable<TRecord>> GetTable<TRecord>(TableKey tableKey, string name) where TRecord : new();
        Task<ITable<TRecord>> GetTable<TRecord>(TableKey tableKey, string name, string description) where TRecord : new();
    }

    public interface IAttributeFactory
    {
        Task<JalvoNixAttribute<TValue>> CreateAttribute<TValue>(TableKey tableKey, string attributeName, bool hidePermanently, bool estimateFormat, IAttributeGroup parent = null, string referenceGuid = null);
        /// <summary>
        /// Instead of the estimateFormat flag, the caller names the data type and may pass a format
        /// plus a flag for transforming it.
        /// </summary>
        Task<JalvoNixAttribute<TValue>> CreateAttribute<TValue>(TableKey tableKey, string attributeName, bool hidePermanently, FormatDataType formatDataType, ILeafAttributeFormat format = null, bool transformFormat = false, IAttributeGroup parent = null, string referenceGuid = null);
        /// <summary>
        /// Linked attributes are always string-valued, and the source key may be null.
        /// </summary>
        Task<JalvoNixAttribute<string>> CreateLinkedAttribute(TableKey tableKey, AttributeKey? source, string attributeName, FormatDto format, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null);
        Task<JalvoNixAttribute<TValue>> CreateSummaryAttribute<TValue>(TableKey tableKey, SummaryParametersDto parameters, string attributeName, FormatDto format, bool hide, IAttributeGroup parent, string referenceGuid = null);
        Task<JalvoNixAttribute<TValue>> CreateFormulaAttribute<TValue>(TableKey tableKey, string name, FormulaParametersDto formulaParametersDto, FormatDto formatDto, bool hide, IAttributeGroup parent, string referenceGuid = null);

        Task<JalvoNixAttributeGroup> CreateAttributeGroup(TableKey tableKey, string name, bool isExpanded = false, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null);
        /// <summary>
        /// Wraps an existing AttributeKey under a name and returns synchronously, unlike the Create
        /// methods.
        /// </summary>
        JalvoNixAttribute<TValue> MapAttribute<TValue>(string name, AttributeKey attributeKey);
        JalvoNixAttributeGroup MapAttributeGroup(string name, AttributeKey attributeKey);
    }

    public interface ISDKTable<TRecord> : ITable<TRecord> where TRecord : new()
    {
        IList<AttributeInfo> AttributeList { get; }
        IImportExportMappings<TRecord> Mappings { get; }
        IAttributeFactory AttributeFactory { get; }
    }

    public interface IImportExportMappings<TRecord>
    {
        Func<TRecord> CreateRecordFunction { get; set; }
        Dictionary<AttributeKey, MappingInfo> Mappings { get; }
        /// <summary>
        /// The value types of attributes without a member, such as summary and formula attributes.
        /// </summary>
        Dictionary<AttributeKey, Type> ValueTypes { get; }
        /// <summary>
        /// The three Add methods register a mapping from a property, a list element at an index, or
        /// a dictionary entry at a key.
        /// </summary>
        void AddPropertyMapping<TValue>(LambdaExpression mapping, string attributeName, AttributeKey attributeKey);
        void AddListMapping<TValue>(LambdaExpression attributeSelector, int index, string attributeName, AttributeKey attributeKey);
        void AddDictionaryMapping<TValue>(LambdaExpression attributeSelector, object key, string attributeName, AttributeKey attributeKey);
        /// <summary>
        /// These lookups mirror the Add methods, resolving the attribute key for the same kinds of
        /// selector.
        /// </summary>
        AttributeKey GetAttributeKeyForProperty(LambdaExpression expression);
        AttributeKey GetAttributeKeyForProperty(LambdaExpression expression, string attributeName);
        AttributeKey GetAttributeKeyForList(LambdaExpression selector, int index, string attributeName);
        AttributeKey GetAttributeKeyForDictionary(LambdaExpression selector, object key, string attributeName);
        Type GetDataTypeForProperty<TValue>(Expression<Func<TRecord, TValue>> attributeSelector);
    }
}

namespace JalvoNix.SDK.Core.Internal
{
    public interface IInfoscapeFactory
    {
        /// <summary>
        /// Creating an infoscape needs both the table key and the parent table, while removal needs
        /// only the infoscape key.
        /// </summary>
        Task<IInfoscape<TRecord>> CreateInfoscape<TRecord>(TableKey tableKey, ISDKTable<TRecord> parentTable) where TRecord : new();
        Task RemoveInfoscape(InfoscapeKey infoscapeKey);
    }
}
