using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using JalvoNix.Infrastructure.Common;
using JalvoNix.SDK.Core.Formats;
using JalvoNix.SDK.Infrastructure;

namespace JalvoNix.SDK.Core
{
    /// <summary>
    /// Class to import data into a table of an infospace
    /// </summary>
    /// <typeparam name="TRecord">Type of source records</typeparam>
    [ComVisible(true)]
    public interface ITableImporter<TRecord> where TRecord : new()
    {
        /// <summary>
        /// Writes source data to the infospace, mapping only the attributes that are already defined before the first call of this function
        /// </summary>
        /// <param name="records">The source records to import</param>
        /// <param name="recordCount">The number of records to import, if known</param>
        /// <param name="userState">An object that contains state information. This object is passed to the called ProgressChanged and Completed event delegate</param>
        /// <returns>Async task</returns>
        Task Import(IEnumerable<TRecord> records, long? recordCount = null, object userState = null);

        /// <summary>
        /// Writes source data to the infospace, mapping only the attributes that are already defined before the first call of this function
        /// </summary>
        /// <param name="records">The source records to import</param>
        /// <param name="toComplete">
        /// TRUE: import as complete table (the table has just one portion; repeated attribute values will be replaced by references);
        /// FALSE: there is more than one portion to import; assume that all strings (per attribute) are inserted ASC sorted!
        /// </param>
        /// <param name="userState">An object that contains state information. This object is passed to the called ProgressChanged and Completed event delegate</param>
        /// <returns>Async task</returns>
        Task Import(IEnumerable<TRecord> records, bool toComplete, object userState = null);

        /// <summary>
        /// Raised when the import progresses (depends on ProgressChangedThreshold)
        /// </summary>
        event EventHandler<ImportProgressChangedEventArgs> ImportProgressChanged;

        /// <summary>
        /// Raised when the import is complete (work in progress is saved)
        /// </summary>
        event EventHandler<BaseAsyncCompletedEventArgs> ImportCompleted;

        /// <summary>
        /// Raised when the bulk import is complete
        /// </summary>
        event EventHandler<BaseAsyncCompletedEventArgs> ImportInBulkCompleted;

        /// <summary>
        /// Gets or sets progress changed notification interval 
        /// </summary>
        int ProgressChangedThreshold { get; set; }

        /// <summary>
        /// Creates a new attribute group that may contain attributes or attribute groups
        /// </summary>
        /// <param name="name">name of attribute group</param>
        /// <param name="isExpanded">defines whether the attribute group is visualized expanded or compact</param>
        /// <param name="hide">hidden attribute group (TRUE) or not hidden attribute group (FALSE)</param>
        /// <param name="parent">parent attribute group - if not set the attribute group will be placed in the root of the infoscape</param>
        /// <param name="referenceGuid">attribute group reference guid (used for editing purposes)</param>
        /// <returns>AttributeGroupNode instance</returns>
        Task<IAttributeGroup> CreateAttributeGroup(string name, bool isExpanded = true, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null);

        /// <summary>
        /// Creates a new attribute
        /// </summary>
        /// <typeparam name="TValue">Type of a single value</typeparam>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="index">Index of the attribute within the selected list</param>
        /// <param name="attributeName">Name of the attribute</param>
        /// <param name="hide">Is a hidden attribute</param>
        /// <param name="parent">Parent attribute group - if not set the attribute will be placed in the root of the infoscape</param>
        /// <param name="referenceGuid">Attribute reference Guid (used for editing purposes)</param>
        Task<ILeafAttribute<TValue>> CreateAttribute<TValue>(Expression<Func<TRecord, IList>> attributeSelector, int index, string attributeName, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null);

        /// <summary>
        /// Creates a new attribute. The attribute format will be set by the attribute data type.
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="index">Index of the attribute within the selected list</param>
        /// <param name="attributeName">Name of the new attribute</param>
        /// <param name="formatDataType">Data type of the values</param>
        /// <param name="format">The format that should be applied to the new attribute</param>
        /// <param name="transformFormat">Specify if values need to be converted. True if values in infospace are not in the input format and needs to be transformed</param>
        /// <param name="hide">Is a hidden attribute</param>
        /// <param name="parent">Parent AttributeGroup - if not set the attribute will be placed in the root of the infoscape</param>
        /// <param name="referenceGuid">Attribute reference Guid (used for editing purposes)</param>
        Task<ILeafAttribute<object>> CreateAttribute(Expression<Func<TRecord, IList>> attributeSelector, int index, string attributeName,
            FormatDataType formatDataType, ILeafAttributeFormat format = null, bool transformFormat = false, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null);

        /// <summary>
        /// Creates a new attribute of type "string" with a formatting pattern estimated from the received string values.<br/>
        /// Example: "18.01.2015 18:55:42" --> "dd.MM.yyyy HH:mm:ss"<br/>
        /// <br/>
        /// This method may be used for any attribute data type.<br/>
        /// Reformatting of an attribute may transform the attribute to another type.
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="index">Index of the attribute within the selected list</param>
        /// <param name="attributeName">Name of the attribute</param>
        /// <param name="hide">Is a hidden attribute</param>
        /// <param name="estimateFormat">Specifies whether the format will be recognized from the input values</param>
        /// <param name="parent">Parent attribute group - if not set the attribute will be placed in the root of the infoscape</param>
        /// <param name="referenceGuid">Attribute reference Guid (used for editing purposes)</param>
        Task<ILeafAttribute<string>> CreateAttribute(Expression<Func<TRecord, IList>> attributeSelector, int index, string attributeName, bool hide = false, bool estimateFormat = false, IAttributeGroup parent = null, string referenceGuid = null);

        /// <summary>
        /// Creates a new attribute
        /// </summary>
        /// <typeparam name="TValue">Type of a single value</typeparam>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="key">Key of the attribute within the selected dictionary</param>
        /// <param name="attributeName">Name of the attribute</param>
        /// <param name="hide">Is a hidden attribute</param>
        /// <param name="parent">Parent attribute group - if not set the attribute will be placed in the root of the infoscape</param>
        /// <param name="referenceGuid">Attribute reference Guid (used for editing purposes)</param>
        Task<ILeafAttribute<TValue>> CreateAttribute<TValue>(Expression<Func<TRecord, IDictionary>> attributeSelector, object key, string attributeName, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null);

        /// <summary>
        /// Creates a new attribute of type "string" with a formatting pattern estimated from the received string values.<br/>
        /// Example: "18.01.2015 18:55:42" --> "dd.MM.yyyy HH:mm:ss"<br/>
        /// <br/>
        /// This method may be used for any attribute data type.<br/>
        /// Reformatting of an attribute may transform the attribute to another type.
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="key">Key of the attribute within the selected dictionary</param>
        /// <param name="attributeName">Name of the attribute</param>
        /// <param name="hide">Is a hidden attribute</param>
        /// <param name="estimateFormat">Specifies whether the format will be recognized from the input values</param>
        /// <param name="parent">Parent attribute group - if not set the attribute will be placed in the root of the infoscape</param>
        /// <param name="referenceGuid">Attribute reference Guid (used for editing purposes)</param>
        Task<ILeafAttribute<string>> CreateAttribute(Expression<Func<TRecord, IDictionary>> attributeSelector, object key, string attributeName, bool hide = false, bool estimateFormat = false, IAttributeGroup parent = null, string referenceGuid = null);

        /// <summary>
        /// Creates a new attribute of type "string" with a formatting pattern estimated from the received string values.<br/>
        /// Example: "18.01.2015 18:55:42" --> "dd.MM.yyyy HH:mm:ss"<br/>
        /// <br/>
        /// This method may be used for any attribute data type.<br/>
        /// Reformatting of an attribute may transform the attribute to another type.
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="hide">Is a hidden attribute</param>
        /// <param name="estimateFormat">Specifies whether the format will be recognized from the input values</param>
        /// <param name="parent">The parent attribute group - if not set the attribute will be placed in the root of the infoscape</param>
        /// <param name="referenceGuid">Attribute reference Guid (used for editing purposes)</param>
        Task<ILeafAttribute<string>> CreateAttribute(Expression<Func<TRecord, string>> attributeSelector, bool hide = false, bool estimateFormat = false, IAttributeGroup parent = null, string referenceGuid = null);

        /// <summary>
        /// Creates a new attribute
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="hide">Is a hidden attribute</param>
        /// <param name="parent">Parent attribute group - if not set the attribute will be placed in the root of the infoscape</param>
        /// <param name="referenceGuid">Attribute reference Guid (used for editing purposes)</param>
        Task<ILeafAttribute<char>> CreateAttribute(Expression<Func<TRecord, char>> attributeSelector, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null);

        /// <summary>
        /// Creates a new attribute
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="hide">Is a hidden attribute</param>
        /// <param name="parent">Parent attribute group - if not set the attribute will be placed in the root of the infoscape</param>
        /// <param name="referenceGuid">Attribute reference Guid (used for editing purposes)</param>
        Task<ILeafAttribute<byte>> CreateAttribute(Expression<Func<TRecord, byte>> attributeSelector, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null);

        /// <summary>
        /// Creates a new attribute
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="hide">Is a hidden attribute</param>
        /// <param name="parent">Parent attribute group - if not set the attribute will be placed in the root of the infoscape</param>
        /// <param name="referenceGuid">Attribute reference Guid (used for editing purposes)</param>
        Task<ILeafAttribute<sbyte>> CreateAttribute(Expression<Func<TRecord, sbyte>> attributeSelector, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null);

        /// <summary>
        /// Creates a new attribute
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="hide">Is a hidden attribute</param>
        /// <param name="parent">Parent attribute group - if not set the attribute will be placed in the root of the infoscape</param>
        /// <param name="referenceGuid">Attribute reference Guid (used for editing purposes)</param>
        Task<ILeafAttribute<short>> CreateAttribute(Expression<Func<TRecord, short>> attributeSelector, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null);

        /// <summary>
        /// Creates a new attribute
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="hide">Is a hidden attribute</param>
        /// <param name="parent">The parent attribute group - if not set the attribute will be placed in the root of the infoscape</param>
        /// <param name="referenceGuid">Attribute reference Guid (used for editing purposes)</param>
        Task<ILeafAttribute<int>> CreateAttribute(Expression<Func<TRecord, int>> attributeSelector, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null);

        /// <summary>
        /// Creates a new attribute
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="hide">Is a hidden attribute</param>
        /// <param name="parent">Parent attribute group - if not set the attribute will be placed in the root of the infoscape</param>
        /// <param name="referenceGuid">Attribute reference Guid (used for editing purposes)</param>
        Task<ILeafAttribute<long>> CreateAttribute(Expression<Func<TRecord, long>> attributeSelector, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null);

        /// <summary>
        /// Creates a new attribute
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="hide">Is a hidden attribute</param>
        /// <param name="parent">Parent attribute group - if not set the attribute will be placed in the root of the infoscape</param>
        /// <param name="referenceGuid">Attribute reference Guid (used for editing purposes)</param>
        Task<ILeafAttribute<ushort>> CreateAttribute(Expression<Func<TRecord, ushort>> attributeSelector, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null);

        /// <summary>
        /// Creates a new attribute
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="hide">Is a hidden attribute</param>
        /// <param name="parent">Parent attribute group - if not set the attribute will be placed in the root of the infoscape</param>
        /// <param name="referenceGuid">Attribute reference Guid (used for editing purposes)</param>
        Task<ILeafAttribute<uint>> CreateAttribute(Expression<Func<TRecord, uint>> attributeSelector, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null);

        /// <summary>
        /// Creates a new attribute
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="hide">Is a hidden attribute</param>
        /// <param name="parent">Parent attribute group - if not set the attribute will be placed in the root of the infoscape</param>
        /// <param name="referenceGuid">Attribute reference Guid (used for editing purposes)</param>
        Task<ILeafAttribute<ulong>> CreateAttribute(Expression<Func<TRecord, ulong>> attributeSelector, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null);

        /// <summary>
        /// Creates a new attribute
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="hide">Is a hidden attribute</param>
        /// <param name="parent">Parent attribute group - if not set the attribute will be placed in the root of the infoscape</param>
        /// <param name="referenceGuid">Attribute reference Guid (used for editing purposes)</param>
        Task<ILeafAttribute<float>> CreateAttribute(Expression<Func<TRecord, float>> attributeSelector, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null);

        /// <summary>
        /// Creates a new attribute
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="hide">Is a hidden attribute</param>
        /// <param name="parent">Parent attribute group - if not set the attribute will be placed in the root of the infoscape</param>
        /// <param name="referenceGuid">Attribute reference Guid (used for editing purposes)</param>
        Task<ILeafAttribute<double>> CreateAttribute(Expression<Func<TRecord, double>> attributeSelector, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null);

        /// <summary>
        /// Creates a new attribute
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="hide">Is a hidden attribute</param>
        /// <param name="parent">Parent attribute group - if not set the attribute will be placed in the root of the infoscape</param>
        /// <param name="referenceGuid">Attribute reference Guid (used for editing purposes)</param>
        Task<ILeafAttribute<decimal>> CreateAttribute(Expression<Func<TRecord, decimal>> attributeSelector, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null);

        /// <summary>
        /// Creates a new attribute
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="hide">Is a hidden attribute</param>
        /// <param name="parent">Parent attribute group - if not set the attribute will be placed in the root of the infoscape</param>
        /// <param name="referenceGuid">Attribute reference Guid (used for editing purposes)</param>
        Task<ILeafAttribute<DateTime>> CreateAttribute(Expression<Func<TRecord, DateTime>> attributeSelector, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null);

        /// <summary>
        /// Creates a new attribute
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="hide">Is a hidden attribute</param>
        /// <param name="parent">Parent attribute group - if not set the attribute will be placed in the root of the infoscape</param>
        /// <param name="referenceGuid">Attribute reference Guid (used for editing purposes)</param>
        Task<ILeafAttribute<TimeSpan>> CreateAttribute(Expression<Func<TRecord, TimeSpan>> attributeSelector, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null);

        /// <summary>
        /// Creates a new attribute
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="hide">Is a hidden attribute</param>
        /// <param name="parent">Parent attribute group - if not set the attribute will be placed in the root of the infoscape</param>
        /// <param name="referenceGuid">Attribute reference Guid (used for editing purposes)</param>
        Task<ILeafAttribute<bool>> CreateAttribute(Expression<Func<TRecord, bool>> attributeSelector, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null);

        /// <summary>
        /// Creates a new attribute
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="attributeName">Name of the attribute</param>
        /// <param name="hide">Is a hidden attribute</param>
        /// <param name="estimateFormat">Specifies whether the format will be recognized from the input values</param>
        /// <param name="parent">Parent attribute group - if not set the attribute will be placed in the root of the infoscape</param>
        /// <param name="referenceGuid">Attribute reference Guid (used for editing purposes)</param>
        Task<ILeafAttribute<string>> CreateAttribute(Expression<Func<TRecord, string>> attributeSelector, string attributeName,
            bool hide = false, bool estimateFormat = false, IAttributeGroup parent = null, string referenceGuid = null);

        /// <summary>
        /// Creates a new attribute
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="attributeName">Name of the attribute</param>
        /// <param name="format">The format that should be applied to the new attribute</param>
        /// <param name="hide">Is a hidden attribute</param>
        /// <param name="parent">Parent attribute group - if not set the attribute will be placed in the root of the infoscape</param>
        /// <param name="referenceGuid">Attribute reference Guid (used for editing purposes)</param>
        Task<ILeafAttribute<char>> CreateAttribute(Expression<Func<TRecord, char>> attributeSelector, string attributeName,
            ILeafAttributeFormat format = null, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null);

        /// <summary>
        /// Creates a new attribute
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="attributeName">Name of the attribute</param>
        /// <param name="format">The format that should be applied to the new attribute</param>
        /// <param name="hide">Is a hidden attribute</param>
        /// <param name="parent">Parent attribute group - if not set the attribute will be placed in the root of the infoscape</param>
        /// <param name="referenceGuid">Attribute reference Guid (used for editing purposes)</param>
        Task<ILeafAttribute<byte>> CreateAttribute(Expression<Func<TRecord, byte>> attributeSelector, string attributeName,
            ILeafAttributeFormat format = null, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null);

        /// <summary>
        /// Creates a new attribute
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="attributeName">Name of the attribute</param>
        /// <param name="format">The format that should be applied to the new attribute</param>
        /// <param name="hide">Is a hidden attribute</param>
        /// <param name="parent">Parent attribute group - if not set the attribute will be placed in the root of the infoscape</param>
        /// <param name="referenceGuid">Attribute reference Guid (used for editing purposes)</param>
        Task<ILeafAttribute<sbyte>> CreateAttribute(Expression<Func<TRecord, sbyte>> attributeSelector, string attributeName,
            ILeafAttributeFormat format = null, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null);

        /// <summary>
        /// Creates a new attribute
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="attributeName">Name of the attribute</param>
        /// <param name="format">The format that should be applied to the new attribute</param>
        /// <param name="hide">Is a hidden attribute</param>
        /// <param name="parent">Parent attribute group - if not set the attribute will be placed in the root of the infoscape</param>
        /// <param name="referenceGuid">Attribute reference Guid (used for editing purposes)</param>
        Task<ILeafAttribute<short>> CreateAttribute(Expression<Func<TRecord, short>> attributeSelector, string attributeName,
            ILeafAttributeFormat format = null, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null);

        /// <summary>
        /// Creates a new attribute
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="attributeName">Name of the attribute</param>
        /// <param name="format">The format that should be applied to the new attribute</param>
        /// <param name="hide">Is a hidden attribute</param>
        /// <param name="parent">Parent attribute group - if not set the attribute will be placed in the root of the infoscape</param>
        /// <param name="referenceGuid">Attribute reference Guid (used for editing purposes)</param>
        Task<ILeafAttribute<int>> CreateAttribute(Expression<Func<TRecord, int>> attributeSelector, string attributeName,
            ILeafAttributeFormat format = null, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null);

        /// <summary>
        /// Creates a new attribute
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="attributeName">Name of the attribute</param>
        /// <param name="format">The format that should be applied to the new attribute</param>
        /// <param name="hide">Is a hidden attribute</param>
        /// <param name="parent">Parent attribute group - if not set the attribute will be placed in the root of the infoscape</param>
        /// <param name="referenceGuid">Attribute reference Guid (used for editing purposes)</param>
        Task<ILeafAttribute<long>> CreateAttribute(Expression<Func<TRecord, long>> attributeSelector, string attributeName,
            ILeafAttributeFormat format = null, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null);

        /// <summary>
        /// Creates a new attribute
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="attributeName">Name of the attribute</param>
        /// <param name="format">The format that should be applied to the new attribute</param>
        /// <param name="hide">Is a hidden attribute</param>
        /// <param name="parent">Parent attribute group - if not set the attribute will be placed in the root of the infoscape</param>
        /// <param name="referenceGuid">Attribute reference Guid (used for editing purposes)</param>
        Task<ILeafAttribute<ushort>> CreateAttribute(Expression<Func<TRecord, ushort>> attributeSelector, string attributeName,
            ILeafAttributeFormat format = null, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null);

        /// <summary>
        /// Creates a new attribute
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="attributeName">Name of the attribute</param>
        /// <param name="format">The format that should be applied to the new attribute</param>
        /// <param name="hide">Is a hidden attribute</param>
        /// <param name="parent">Parent attribute group - if not set the attribute will be placed in the root of the infoscape</param>
        /// <param name="referenceGuid">Attribute reference Guid (used for editing purposes)</param>
        Task<ILeafAttribute<uint>> CreateAttribute(Expression<Func<TRecord, uint>> attributeSelector, string attributeName,
            ILeafAttributeFormat format = null, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null);

        /// <summary>
        /// Creates a new attribute
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="attributeName">Name of the attribute</param>
        /// <param name="format">The format that should be applied to the new attribute</param>
        /// <param name="hide">Is a hidden attribute</param>
        /// <param name="parent">Parent attribute group - if not set the attribute will be placed in the root of the infoscape</param>
        /// <param name="referenceGuid">Attribute reference Guid (used for editing purposes)</param>
        Task<ILeafAttribute<ulong>> CreateAttribute(Expression<Func<TRecord, ulong>> attributeSelector, string attributeName,
            ILeafAttributeFormat format = null, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null);

        /// <summary>
        /// Creates a new attribute
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="attributeName">Name of the attribute</param>
        /// <param name="format">The format that should be applied to the new attribute</param>
        /// <param name="hide">Is a hidden attribute</param>
        /// <param name="parent">Parent attribute group - if not set the attribute will be placed in the root of the infoscape</param>
        /// <param name="referenceGuid">Attribute reference Guid (used for editing purposes)</param>
        Task<ILeafAttribute<float>> CreateAttribute(Expression<Func<TRecord, float>> attributeSelector, string attributeName,
            ILeafAttributeFormat format = null, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null);

        /// <summary>
        /// Creates a new attribute
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="attributeName">Name of the attribute</param>
        /// <param name="format">The format that should be applied to the new attribute</param>
        /// <param name="hide">Is a hidden attribute</param>
        /// <param name="parent">Parent attribute group - if not set the attribute will be placed in the root of the infoscape</param>
        /// <param name="referenceGuid">Attribute reference Guid (used for editing purposes)</param>
        Task<ILeafAttribute<double>> CreateAttribute(Expression<Func<TRecord, double>> attributeSelector, string attributeName,
            ILeafAttributeFormat format = null, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null);

        /// <summary>
        /// Creates a new attribute
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="attributeName">Name of the attribute</param>
        /// <param name="format">The format that should be applied to the new attribute</param>
        /// <param name="hide">Is a hidden attribute</param>
        /// <param name="parent">Parent attribute group - if not set the attribute will be placed in the root of the infoscape</param>
        /// <param name="referenceGuid">Attribute reference Guid (used for editing purposes)</param>
        Task<ILeafAttribute<decimal>> CreateAttribute(Expression<Func<TRecord, decimal>> attributeSelector, string attributeName,
            ILeafAttributeFormat format = null, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null);

        /// <summary>
        /// Creates a new attribute
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="attributeName">Name of the attribute</param>
        /// <param name="format">The format that should be applied to the new attribute</param>
        /// <param name="hide">Is a hidden attribute</param>
        /// <param name="parent">Parent attribute group - if not set the attribute will be placed in the root of the infoscape</param>
        /// <param name="referenceGuid">Attribute reference Guid (used for editing purposes)</param>
        Task<ILeafAttribute<DateTime>> CreateAttribute(Expression<Func<TRecord, DateTime>> attributeSelector, string attributeName,
            ILeafAttributeFormat format = null, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null);

        /// <summary>
        /// Creates a new attribute
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="attributeName">Name of the attribute</param>
        /// <param name="format">The format that should be applied to the new attribute</param>
        /// <param name="hide">Is a hidden attribute</param>
        /// <param name="parent">Parent attribute group - if not set the attribute will be placed in the root of the infoscape</param>
        /// <param name="referenceGuid">Attribute reference Guid (used for editing purposes)</param>
        Task<ILeafAttribute<TimeSpan>> CreateAttribute(Expression<Func<TRecord, TimeSpan>> attributeSelector, string attributeName,
            ILeafAttributeFormat format = null, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null);

        /// <summary>
        /// Creates a new attribute
        /// </summary>
        /// <param name="attributeSelector">Selector that identifies an attribute</param>
        /// <param name="attributeName">Name of the attribute</param>
        /// <param name="hide">Is a hidden attribute</param>
        /// <param name="parent">Parent attribute group - if not set the attribute will be placed in the root of the infoscape</param>
        /// <param name="referenceGuid">Attribute reference Guid (used for editing purposes)</param>
        Task<ILeafAttribute<bool>> CreateAttribute(Expression<Func<TRecord, bool>> attributeSelector, string attributeName, bool hide = false,
            IAttributeGroup parent = null, string referenceGuid = null);

        /// <summary>
        /// Creates a new linked attribute assigning a string representation to each distinct value of the source attribute
        /// </summary>
        /// <param name="attribute">The attribute whose attribute values should be linked with the string representations. The linked attribute instance has to be passed.</param>
        /// <param name="linkedAttributeName">The name of the new linked attribute</param>
        /// <param name="hide">Is a hidden attribute</param>
        /// <param name="parent">Parent attribute group - if not set the attribute will be placed in the root of the infoscape</param>
        /// <param name="referenceGuid">Attribute reference Guid (used for editing purposes)</param>
        Task<ILeafAttribute<string>> CreateLinkedAttribute(ILeafAttribute<string> attribute, string linkedAttributeName, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null);

        /// <summary>
        /// Creates a new linked attribute assigning a string representation to each distinct value of the source attribute
        /// </summary>
        /// <param name="attribute">The attribute whose attribute values should be linked with the string representations. The linked attribute instance has to be passed.</param>
        /// <param name="linkedAttributeName">The name of the new linked attribute</param>
        /// <param name="hide">Is a hidden attribute</param>
        /// <param name="parent">Parent attribute group - if not set the attribute will be placed in the root of the infoscape</param>
        /// <param name="referenceGuid">Attribute reference Guid (used for editing purposes)</param>
        Task<ILeafAttribute<string>> CreateLinkedAttribute(ILeafAttribute<char> attribute, string linkedAttributeName, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null);

        /// <summary>
        /// Creates a new linked attribute assigning a string representation to each distinct value of the source attribute
        /// </summary>
        /// <param name="attribute">The attribute whose attribute values should be linked with the string representations. The linked attribute instance has to be passed.</param>
        /// <param name="linkedAttributeName">The name of the new linked attribute</param>
        /// <param name="format">The number format which should be applied to the new attribute</param>
        /// <param name="hide">Is a hidden attribute</param>
        /// <param name="parent">Parent attribute group - if not set the attribute will be placed in the root of the infoscape</param>
        /// <param name="referenceGuid">Attribute reference Guid (used for editing purposes)</param>
        Task<ILeafAttribute<string>> CreateLinkedAttribute(ILeafAttribute<byte> attribute, string linkedAttributeName, INumericFormat format, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null);

        /// <summary>
        /// Creates a new linked attribute assigning a string representation to each distinct value of the source attribute
        /// </summary>
        /// <param name="attribute">The attribute whose attribute values should be linked with the string representations. The linked attribute instance has to be passed.</param>
        /// <param name="linkedAttributeName">The name of the new linked attribute</param>
        /// <param name="format">The number format which should be applied to the new attribute</param>
        /// <param name="hide">Is a hidden attribute</param>
        /// <param name="parent">Parent attribute group - if not set the attribute will be placed in the root of the infoscape</param>
        /// <param name="referenceGuid">Attribute reference Guid (used for editing purposes)</param>
        Task<ILeafAttribute<string>> CreateLinkedAttribute(ILeafAttribute<sbyte> attribute, string linkedAttributeName, INumericFormat format, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null);

        /// <summary>
        /// Creates a new linked attribute assigning a string representation to each distinct value of the source attribute
        /// </summary>
        /// <param name="attribute">The attribute whose attribute values should be linked with the string representations. The linked attribute instance has to be passed.</param>
        /// <param name="linkedAttributeName">The name of the new linked attribute</param>
        /// <param name="format">The number format which should be applied to the new attribute</param>
        /// <param name="hide">Is a hidden attribute</param>
        /// <param name="parent">Parent attribute group - if not set the attribute will be placed in the root of the infoscape</param>
        /// <param name="referenceGuid">Attribute reference Guid (used for editing purposes)</param>
        Task<ILeafAttribute<string>> CreateLinkedAttribute(ILeafAttribute<short> attribute, string linkedAttributeName, INumericFormat format, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null);

        /// <summary>
        /// Creates a new linked attribute assigning a string representation to each distinct value of the source attribute
        /// </summary>
        /// <param name="attribute">The attribute whose attribute values should be linked with the string representations. The linked attribute instance has to be passed.</param>
        /// <param name="linkedAttributeName">The name of the new linked attribute</param>
        /// <param name="format">The number format which should be applied to the new attribute</param>
        /// <param name="hide">Is a hidden attribute</param>
        /// <param name="parent">Parent attribute group - if not set the attribute will be placed in the root of the infoscape</param>
        /// <param name="referenceGuid">Attribute reference Guid (used for editing purposes)</param>
        Task<ILeafAttribute<string>> CreateLinkedAttribute(ILeafAttribute<int> attribute, string linkedAttributeName, INumericFormat format, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null);

        /// <summary>
        /// Creates a new linked attribute assigning a string representation to each distinct value of the source attribute
        /// </summary>
        /// <param name="attribute">The attribute whose attribute values should be linked with the string representations. The linked attribute instance has to be passed.</param>
        /// <param name="linkedAttributeName">The name of the new linked attribute</param>
        /// <param name="format">The number format which should be applied to the new attribute</param>
        /// <param name="hide">Is a hidden attribute</param>
        /// <param name="parent">Parent attribute group - if not set the attribute will be placed in the root of the infoscape</param>
        /// <param name="referenceGuid">Attribute reference Guid (used for editing purposes)</param>
        Task<ILeafAttribute<string>> CreateLinkedAttribute(ILeafAttribute<long> attribute, string linkedAttributeName, INumericFormat format, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null);

        /// <summary>
        /// Creates a new linked attribute assigning a string representation to each distinct value of the source attribute
        /// </summary>
        /// <param name="attribute">The attribute whose attribute values should be linked with the string representations. The linked attribute instance has to be passed.</param>
        /// <param name="linkedAttributeName">The name of the new linked attribute</param>
        /// <param name="format">The number format which should be applied to the new attribute</param>
        /// <param name="hide">Is a hidden attribute</param>
        /// <param name="parent">Parent attribute group - if not set the attribute will be placed in the root of the infoscape</param>
        /// <param name="referenceGuid">Attribute reference Guid (used for editing purposes)</param>
        Task<ILeafAttribute<string>> CreateLinkedAttribute(ILeafAttribute<ushort> attribute, string linkedAttributeName, INumericFormat format, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null);

        /// <summary>
        /// Creates a new linked attribute assigning a string representation to each distinct value of the source attribute
        /// </summary>
        /// <param name="attribute">The attribute whose attribute values should be linked with the string representations. The linked attribute instance has to be passed.</param>
        /// <param name="linkedAttributeName">The name of the new linked attribute</param>
        /// <param name="format">The number format which should be applied to the new attribute</param>
        /// <param name="hide">Is a hidden attribute</param>
        /// <param name="parent">Parent attribute group - if not set the attribute will be placed in the root of the infoscape</param>
        /// <param name="referenceGuid">Attribute reference Guid (used for editing purposes)</param>
        Task<ILeafAttribute<string>> CreateLinkedAttribute(ILeafAttribute<uint> attribute, string linkedAttributeName, INumericFormat format, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null);

        /// <summary>
        /// Creates a new linked attribute assigning a string representation to each distinct value of the source attribute
        /// </summary>
        /// <param name="attribute">The attribute whose attribute values should be linked with the string representations. The linked attribute instance has to be passed.</param>
        /// <param name="linkedAttributeName">The name of the new linked attribute</param>
        /// <param name="format">The number format which should be applied to the new attribute</param>
        /// <param name="hide">Is a hidden attribute</param>
        /// <param name="parent">Parent attribute group - if not set the attribute will be placed in the root of the infoscape</param>
        /// <param name="referenceGuid">Attribute reference Guid (used for editing purposes)</param>
        Task<ILeafAttribute<string>> CreateLinkedAttribute(ILeafAttribute<ulong> attribute, string linkedAttributeName, INumericFormat format, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null);

        /// <summary>
        /// Creates a new linked attribute assigning a string representation to each distinct value of the source attribute
        /// </summary>
        /// <param name="attribute">The attribute whose attribute values should be linked with the string representations. The linked attribute instance has to be passed.</param>
        /// <param name="linkedAttributeName">The name of the new linked attribute</param>
        /// <param name="format">The number format which should be applied to the new attribute</param>
        /// <param name="hide">Is a hidden attribute</param>
        /// <param name="parent">Parent attribute group - if not set the attribute will be placed in the root of the infoscape</param>
        /// <param name="referenceGuid">Attribute reference Guid (used for editing purposes)</param>
        Task<ILeafAttribute<string>> CreateLinkedAttribute(ILeafAttribute<float> attribute, string linkedAttributeName, INumericFormat format, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null);

        /// <summary>
        /// Creates a new linked attribute assigning a string representation to each distinct value of the source attribute
        /// </summary>
        /// <param name="attribute">The attribute whose attribute values should be linked with the string representations. The linked attribute instance has to be passed.</param>
        /// <param name="linkedAttributeName">The name of the new linked attribute</param>
        /// <param name="format">The number format which should be applied to the new attribute</param>
        /// <param name="hide">Is a hidden attribute</param>
        /// <param name="parent">Parent attribute group - if not set the attribute will be placed in the root of the infoscape</param>
        /// <param name="referenceGuid">Attribute reference Guid (used for editing purposes)</param>
        Task<ILeafAttribute<string>> CreateLinkedAttribute(ILeafAttribute<double> attribute, string linkedAttributeName, INumericFormat format, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null);

        /// <summary>
        /// Creates a new linked attribute assigning a string representation to each distinct value of the source attribute
        /// </summary>
        /// <param name="attribute">The attribute whose attribute values should be linked with the string representations. The linked attribute instance has to be passed.</param>
        /// <param name="linkedAttributeName">The name of the new linked attribute</param>
        /// <param name="format">The number format which should be applied to the new attribute</param>
        /// <param name="hide">Is a hidden attribute</param>
        /// <param name="parent">Parent attribute group - if not set the attribute will be placed in the root of the infoscape</param>
        /// <param name="referenceGuid">Attribute reference Guid (used for editing purposes)</param>
        Task<ILeafAttribute<string>> CreateLinkedAttribute(ILeafAttribute<decimal> attribute, string linkedAttributeName, INumericFormat format, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null);

        /// <summary>
        /// Creates a new linked attribute assigning a string representation to each distinct value of the source attribute
        /// </summary>
        /// <param name="attribute">The attribute whose attribute values should be linked with the string representations. The linked attribute instance has to be passed.</param>
        /// <param name="linkedAttributeName">The name of the new linked attribute</param>
        /// <param name="hide">Is hidden attribute</param>
        /// <param name="parent">Parent attribute group - if not set the attribute will be placed in the root of the infoscape</param>
        /// <param name="referenceGuid">Attribute reference Guid (used for editing purposes)</param>
        Task<ILeafAttribute<string>> CreateLinkedAttribute(ILeafAttribute<bool> attribute, string linkedAttributeName, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null);

        /// <summary>
        /// Creates a new linked attribute assigning a string representation to each distinct value of the source attribute
        /// </summary>
        /// <param name="attribute">The attribute whose attribute values should be linked with the string representations. The linked attribute instance has to be passed.</param>
        /// <param name="linkedAttributeName">The name of the new linked attribute</param>
        /// <param name="format">The datetime format which should be applied to the new attribute</param>
        /// <param name="hide">Is a hidden attribute</param>
        /// <param name="parent">Parent attribute group - if not set the attribute will be placed in the root of the infoscape</param>
        /// <param name="referenceGuid">Attribute reference Guid (used for editing purposes)</param>
        Task<ILeafAttribute<string>> CreateLinkedAttribute(ILeafAttribute<DateTime> attribute, string linkedAttributeName, IDateTimeFormat format, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null);

        /// <summary>
        /// Creates a new linked attribute assigning a string representation to each distinct value of the source attribute
        /// </summary>
        /// <param name="attribute">The attribute whose attribute values should be linked with the string representations. The linked attribute instance has to be passed.</param>
        /// <param name="linkedAttributeName">The name of the new linked attribute</param>
        /// <param name="format">The timespan format which should be applied to the new attribute</param>
        /// <param name="hide">Is a hidden attribute</param>
        /// <param name="parent">Parent attribute group - if not set the attribute will be placed in the root of the infoscape</param>
        /// <param name="referenceGuid">Attribute reference Guid (used for editing purposes)</param>
        Task<ILeafAttribute<string>> CreateLinkedAttribute(ILeafAttribute<TimeSpan> attribute, string linkedAttributeName, ITimeSpanFormat format, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null);

        /// <summary>
        /// Creates a new linked attribute assigning a string representation to each distinct value of the source attribute
        /// </summary>
        /// <param name="sourceAttribute">The attribute whose values should be linked with the string representations</param>
        /// <param name="linkedAttributeName">The name of the new linked attribute</param>
        /// <param name="formatDataType">The data format the values of the new attribute will be in.</param>
        /// <param name="leafAttributeFormat">The format that should be applied to the linked attribute</param>
        /// <param name="hide">Is a hidden attribute</param>
        /// <param name="parent">Parent attribute group - if not set the attribute will be placed in the root of the infoscape</param>
        /// <param name="referenceGuid">Attribute reference Guid (used for editing purposes)</param>
        Task<ILeafAttribute<string>> CreateLinkedAttribute(ILeafAttribute sourceAttribute, string linkedAttributeName, FormatDataType formatDataType, ILeafAttributeFormat leafAttributeFormat,
            bool hide = false, IAttributeGroup parent = null, string referenceGuid = null);

        /// <summary>
        /// Creates a summary attribute
        /// </summary>
        /// <param name="summaryParameters">Parameters defining the summary attribute</param>
        /// <param name="summaryAttributeName">The name of the attribute used for executing the summary</param>
        /// <param name="hide">Flag indicating if the attribute is visible or not</param>
        /// <param name="parent">The parent attribute group - if not set the attribute will be placed in the root of the infoscape</param>
        /// <param name="referenceGuid">Attribute reference Guid (used for editing purposes)</param>
        Task<ILeafAttribute<string>> CreateSummaryAttribute(SummaryParameters summaryParameters, string summaryAttributeName,
                       bool hide = false, IAttributeGroup parent = null, string referenceGuid = null);

        /// <summary>
        /// Creates a summary attribute
        /// </summary>
        /// <param name="summaryParameters">Parameters defining the summary attribute</param>
        /// <param name="summaryAttributeName">The name of the attribute used for executing the summary</param>
        /// <param name="summaryFormat">The format to render the numeric data</param>
        /// <param name="hide">Flag indicating if the attribute is visible or not</param>
        /// <param name="parent">The parent attribute group - if not set the attribute will be placed in the root of the infoscape</param>
        /// <param name="referenceGuid">Attribute reference Guid (used for editing purposes)</param>
        Task<ILeafAttribute<TDataType>> CreateSummaryAttribute<TDataType>(SummaryParameters summaryParameters, string summaryAttributeName,
            INumericFormat summaryFormat, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null);

        /// <summary>
        /// Creates a summary attribute
        /// </summary>
        /// <param name="summaryParameters">Parameters defining the summary attribute</param>
        /// <param name="summaryAttributeName">The name of the attribute used for executing the summary</param>
        /// <param name="summaryFormat">The format to render the datetime data</param>
        /// <param name="hide">Flag indicating if the attribute is visible or not</param>
        /// <param name="parent">The parent attribute group - if not set the attribute will be placed in the root of the infoscape</param>
        /// <param name="referenceGuid">Attribute reference Guid (used for editing purposes)</param>
        Task<ILeafAttribute<DateTime>> CreateSummaryAttribute(SummaryParameters summaryParameters, string summaryAttributeName,
            IDateTimeFormat summaryFormat, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null);

        /// <summary>
        /// Creates a summary attribute
        /// </summary>
        /// <param name="summaryParameters">Parameters defining the summary attribute</param>
        /// <param name="summaryAttributeName">The name of the attribute used for executing the summary</param>
        /// <param name="summaryFormat">The format to render the timespan data</param>
        /// <param name="hide">Flag indicating if the attribute is visible or not</param>
        /// <param name="parent">The parent attribute group - if not set the attribute will be placed in the root of the infoscape</param>
        /// <param name="referenceGuid">Attribute reference Guid (used for editing purposes)</param>
        Task<ILeafAttribute<TimeSpan>> CreateSummaryAttribute(SummaryParameters summaryParameters, string summaryAttributeName,
            ITimeSpanFormat summaryFormat, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null);

        /// <summary>
        /// Creates a new formula attribute
        /// </summary>
        /// <param name="name">Name of the attribute</param>
        /// <param name="formulaParameters">Formula that defines the new attribute</param>
        /// <param name="hide">Flag indicating if the attribute is visible or not</param>
        /// <param name="parent">The parent attribute group - if not set the attribute will be placed in the root of the infoscape</param>
        /// <param name="referenceGuid">Attribute reference Guid (used for editing purposes)</param>
        Task<ILeafAttribute<string>> CreateFormulaAttribute(string name, FormulaParameters formulaParameters,
            bool hide = false, IAttributeGroup parent = null, string referenceGuid = null);

        /// <summary>
        /// Creates a new formula attribute
        /// </summary>
        /// <param name="name">Name of the attribute</param>
        /// <param name="formulaParameters">formula that defines the new attribute</param>
        /// <param name="format">The format that should be applied to the new attribute</param>
        /// <param name="hide">Is a hidden attribute</param>
        /// <param name="parent">The parent attribute group - if not set the attribute will be placed in the root of the infoscape</param>
        /// <param name="referenceGuid">Attribute reference Guid (used for editing purposes)</param>
        Task<ILeafAttribute<TDataType>> CreateFormulaAttribute<TDataType>(string name, FormulaParameters formulaParameters,
            INumericFormat format, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null);

        /// <summary>
        /// Creates a new formula attribute
        /// </summary>
        /// <param name="name">Name of the attribute</param>
        /// <param name="formulaParameters">formula that defines the new attribute</param>
        /// <param name="format">The format that should be applied to the new attribute</param>
        /// <param name="hide">Is a hidden attribute</param>
        /// <param name="parent">The parent attribute group - if not set the attribute will be placed in the root of the infoscape</param>
        /// <param name="referenceGuid">Attribute reference Guid (used for editing purposes)</param>
        Task<ILeafAttribute<DateTime>> CreateFormulaAttribute(string name, FormulaParameters formulaParameters,
            IDateTimeFormat format, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null);

        /// <summary>
        /// Creates a new formula attribute
        /// </summary>
        /// <param name="name">Name of the attribute</param>
        /// <param name="formulaParameters">formula that defines the new attribute</param>
        /// <param name="format">The format that should be applied to the new attribute</param>
        /// <param name="hide">Is a hidden attribute</param>
        /// <param name="parent">The parent attribute group - if not set the attribute will be placed in the root of the infoscape</param>
        /// <param name="referenceGuid">Attribute reference Guid (used for editing purposes)</param>
        Task<ILeafAttribute<TimeSpan>> CreateFormulaAttribute(string name, FormulaParameters formulaParameters,
            ITimeSpanFormat format, bool hide = false, IAttributeGroup parent = null, string referenceGuid = null);

        /// <summary>
        /// Adds a references to the source attribute if x is representative for the source attribute using a case sensitive comparison for the derived attribute.<br/>
        /// </summary>
        /// <param name="derivedAttribute">Derived attribute</param>
        /// <param name="sourceAttribute">Source attribute</param>
        /// <returns>Async task</returns>
        /// <remarks>
        /// This method supports:<br/>
        /// - creating a linked attribute from a source attribute of any data type<br/>
        /// - creating a linked attribute from a string source attribute<br/>
        /// - creating a linked attribute from a summary attribute using summary method "union set"<br/>
        /// - creating a linked attribute from a data type attribute using a string formula<br/>
        /// - creating a shortened time attribute or a shortened date attribute<br/>
        /// - defining a primary key attribute based on any source attribute n <br/>
        /// - defining an attribute that ist the smallest common denominator of two other leaf attributes<br/>
        /// <br/>
        /// This method does not support:<br/>
        /// - creating a linked attribute from a data type attribute using a numeric formula<br/>
        /// - creating a linked attribute from a summary attribute that is not of type "union set"<br/>
        /// - creating a linked attribute from a formula that has no references x to other attributes<br/>
        /// </remarks>
        Task SetDerivedAttributeReferences(ILeafAttribute derivedAttribute, ILeafAttribute sourceAttribute);

        /// <summary>
        /// Adds a references to the source attribute if x and per attribute x is representative for the subset<br/>
        /// for the per attribute using a case sensitive comparison for the derived attribute.<br/>
        /// </summary>
        /// <param name="derivedAttribute">Derived attribute</param>
        /// <param name="sourceAttribute">Source attribute</param>
        /// <param name="perAttribute">Per attribute</param>
        /// <returns>Async task</returns>
        /// <remarks>
        /// This method is restricted to a source attribute of type string.
        /// </remarks>
        Task SetDerivedAttributeReferences(ILeafAttribute derivedAttribute, ILeafAttribute sourceAttribute, IAttribute perAttribute);

        /// <summary>
        /// Adds references that define the derived attribute as representative version of more than one (distinct) attribute.<br/>
        /// Comparisons for the derived attribute are made using the ordinal case insensitive algorithm.
        /// </summary>
        /// <param name="derivedAttribute">Derived attribute</param>
        /// <param name="referencedAttributes">Attributes that are represented by this attribute</param>
        /// <returns>Async task</returns>
        /// <remarks>
        /// This method is restricted to a derived attribute of type string.<br/>
        /// <br/>
        /// This method supports:<br/>
        /// - creating a linked attribute from a multiple string source attributes<br/>
        /// <br/>
        /// This method does not support:<br/>
        /// - creating a linked attribute from a data type attribute using a string formula<br/>
        /// - creating a linked attribute from a data type attribute using a numeric formula<br/>
        /// - creating a linked attribute from a summary attribute<br/>
        /// - creating a linked attribute from a formula that has no references to other attributes<br/>
        /// - creating a shortened time attribute<br/>
        /// - creating a shortened date attribute<br/>
        /// </remarks>
        Task SetDerivedAttributeReferences(ILeafAttribute derivedAttribute, IList<ILeafAttribute> referencedAttributes);

        /// <summary>
        /// Defines whether a formula attribute is always to compute or only on demand
        /// </summary>
        /// <param name="derivedAttribute">Derived attribute</param>
        /// <returns>Async task</returns>
        Task SetFormulaAlwaysToCompute(ILeafAttribute derivedAttribute);

        /// <summary>
        /// Creates attributes that affect the display order of their coupled attributes.
        /// </summary>
        /// <param name="coupledAttributes">List of attributes that should be coupled</param>
        /// <param name="lastAttributeLeads">Flag indicating whether the last attribute shall be the leading attribute</param>
        /// <param name="sortedReverse">Flag indicating whether the attributes shall be sorted reverse</param>
        /// <returns>Async task</returns>
        Task CreateCoupledGroup(IList<ILeafAttribute> coupledAttributes, bool lastAttributeLeads, bool sortedReverse);
    }
}
