/*
 * Holds one table's definition: its key, name, description, known attributes and the mappings from
 * properties, list slots and dictionary entries of a record type to those attributes. Callers
 * first fill AttributeList and set TableKey, then call the MapAttribute overloads, which all
 * funnel into the internal MapAttributeFrom* helpers. Those helpers find the attribute in
 * AttributeList, build it through AttributeFactory and record the mapping in Mappings. The
 * importer and record view are built once on first request and reuse the same services, Mappings
 * and Attributes. Infoscape creation and removal are handed to the injected factory together with
 * this table and its key.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.MessageBus;
using JalvoNix.Infrastructure.Services;
using JalvoNix.Infrastructure.MessageBus.Messages;
using JalvoNix.SDK.Infrastructure;
namespace JalvoNix.SDK.Core.Internal
{
    /// <summary>
    /// The new() constraint on TRecord is demanded by this class but not used in its own code; it
    /// is part of the contract passed on to the typed helpers built here.
    /// </summary>
    public class JalvoNixTable<TRecord> : ISDKTable<TRecord> where TRecord : new()
    {
        /// <summary>
        /// Import service shared by AttributeFactory, created in the constructor, and by the
        /// importer that CreateImporter builds.
        /// </summary>
        private readonly ISDKImportService _sdkImportService;
        /// <summary>
        /// Record service handed only to the TableRecords instance that GetRecords builds.
        /// </summary>
        private readonly ISDKRecordService _sdkRecordService;
        private readonly IInfoscapeFactory _infoscapeFactory;
        /// <summary>
        /// Cache for GetRecords; it stays null until the first call and is then reused for the life
        /// of the table.
        /// </summary>
        private ITableRecords<TRecord> _records;
        /// <summary>
        /// Cache for CreateImporter, filled on first call in the same way as _records.
        /// </summary>
        private ITableImporter<TRecord> _importer;
        public IMessageBus MessageBus { get; private set; }

        /// <summary>
        /// TableKey, Name and Description are not set here, so a caller must assign TableKey before
        /// using CreateInfoscape or GetRecords, or those calls pass along whatever value the
        /// property holds at that moment.
        /// </summary>
        public JalvoNixTable(IMessageBus messageBus, ISDKImportService sdkImportService, ISDKRecordService sdkRecordService, IImportExportMappings<TRecord> mappings, IInfoscapeFactory infoscapeFactory)
        {
            _sdkImportService = sdkImportService;
            _sdkRecordService = sdkRecordService;
            _infoscapeFactory = infoscapeFactory;
            // The attribute factory is built from the same import service the importer uses, so
            // the attributes it makes and the importer work against one service.
            AttributeFactory = new AttributeFactory(sdkImportService);

            MessageBus = messageBus;
            Mappings = mappings;
            // Starts empty; each mapping call looks its attribute up in this list, so attributes
            // must be added here before they are mapped.
            AttributeList = new List<AttributeInfo>();
        }

        /// <summary>
        /// The factory gets both the current TableKey and this table, so the infoscape is tied to
        /// the key the table holds at the time of the call.
        /// </summary>
        public  Task<IInfoscape<TRecord>> CreateInfoscape()
        {   
            return _infoscapeFactory.CreateInfoscape<TRecord>(this.TableKey, this);
        }

		/// <summary>
		/// Passes straight through to the factory; this table keeps no record of infoscapes, so
		/// nothing local is cleaned up.
		/// </summary>
		public Task RemoveInfoscape(InfoscapeKey infoscapeKey)
		{
			return _infoscapeFactory.RemoveInfoscape(infoscapeKey);
		}

        /// <summary>
        /// Built lazily and cached, so repeated calls return the same importer instance instead of
        /// a new one each time.
        /// </summary>
        public ITableImporter<TRecord> CreateImporter()
        {
            return _importer ?? (_importer = new TableImporter<TRecord>(this, _sdkImportService));
        }
        /// <summary>
        /// On the first call the current TableKey, Mappings and Attributes are passed to the new
        /// TableRecords; a later assignment to TableKey does not replace the key already handed to
        /// the cached instance.
        /// </summary>
        public ITableRecords<TRecord> GetRecords()
        {
            return _records ?? (_records = new TableRecords<TRecord>(TableKey, _sdkRecordService, Mappings, Attributes));
        }
        /// <summary>
        /// The list callers fill with the table's attribute definitions; the setter is private, so
        /// the list object itself is fixed after construction and only its contents change.
        /// </summary>
        public IList<AttributeInfo> AttributeList { get; private set; }
        /// <summary>
        /// Returns the same list object as AttributeList rather than a copy, so attributes added
        /// later are seen by every lookup that reads Attributes.
        /// </summary>
        public IEnumerable<AttributeInfo> Attributes
        {
            get { return AttributeList; }
        }

        /// <summary>
        /// Read when an infoscape or the record view is created, so it should be set before either
        /// call.
        /// </summary>
        public TableKey TableKey { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Collects every list, dictionary and property mapping added by the MapAttributeFrom*
        /// helpers; it is the same object given to TableRecords.
        /// </summary>
        public IImportExportMappings<TRecord> Mappings { get; private set; }

        /// <summary>
        /// Turns a name and key found in AttributeList into leaf attributes and attribute groups.
        /// </summary>
        public IAttributeFactory AttributeFactory { get; private set; }

        /// <summary>
        /// The name must already appear in AttributeList, since the mapping is recorded with the
        /// key of the attribute found there for that name.
        /// </summary>
        internal ILeafAttribute<TValue> MapAttributeFromList<TValue>(LambdaExpression attributeSelector, int index, string attributeName)
        {
            var attribute = CreateJalvoNixAttribute<TValue>(attributeName);
            // Records that slot index of the selected list feeds this attribute; for example,
            // index 2 with name "Total" maps the third list element to the key listed for "Total".
            Mappings.AddListMapping<TValue>(attributeSelector, index, attributeName, attribute.AttributeKey);
            return attribute;
        }
        /// <summary>
        /// The key-based form is the mirror of the name-based one: the key comes from the caller
        /// and the stored name comes from the attribute found for that key.
        /// </summary>
        internal ILeafAttribute<TValue> MapAttributeFromList<TValue>(LambdaExpression attributeSelector, int index, AttributeKey attributeKey)
        {
            var attribute = CreateJalvoNixAttribute<TValue>(attributeKey);
            // Uses attribute.Name, taken from AttributeList, so the mapping carries the listed
            // name rather than one supplied by the caller.
            Mappings.AddListMapping<TValue>(attributeSelector, index, attribute.Name, attributeKey);
            return attribute;
        }

        /// <summary>
        /// Same pattern as the list form, but the mapping stores the dictionary key object instead
        /// of a list index, so the value under that key feeds the attribute.
        /// </summary>
        internal ILeafAttribute<TValue> MapAttributeFromDictionary<TValue>(LambdaExpression attributeSelector, object key, string attributeName)
        {
            var attribute = CreateJalvoNixAttribute<TValue>(attributeName);
            Mappings.AddDictionaryMapping<TValue>(attributeSelector, key, attributeName, attribute.AttributeKey);
            return attribute;
        }
        /// <summary>
        /// Key-based dictionary mapping; the attribute name recorded is the one found in
        /// AttributeList for the given key.
        /// </summary>
        internal ILeafAttribute<TValue> MapAttributeFromDictionary<TValue>(LambdaExpression attributeSelector, object key, AttributeKey attributeKey)
        {
            var attribute = CreateJalvoNixAttribute<TValue>(attributeKey);
            Mappings.AddDictionaryMapping<TValue>(attributeSelector, key, attribute.Name, attributeKey);
            return attribute;
        }

        /// <summary>
        /// Derives the attribute name from the selector itself via ExtractPropertyName and then
        /// follows the name-based path, so that derived name must match an entry in AttributeList.
        /// </summary>
        internal ILeafAttribute<TValue> MapAttributeFromProperty<TValue>(LambdaExpression lambdaExpression)
        {
            return MapAttributeFromProperty<TValue>(lambdaExpression, lambdaExpression.ExtractPropertyName());
        }
        /// <summary>
        /// Property mappings store the lambda directly, without an index or dictionary key, so the
        /// selected property value feeds the attribute.
        /// </summary>
        internal ILeafAttribute<TValue> MapAttributeFromProperty<TValue>(LambdaExpression lambdaExpression, string attributeName)
        {
            var attribute = CreateJalvoNixAttribute<TValue>(attributeName);
            Mappings.AddPropertyMapping<TValue>(lambdaExpression, attributeName, attribute.AttributeKey);
            return attribute;
        }
        /// <summary>
        /// Key-based property mapping, useful when the property name differs from the attribute's
        /// listed name; the name stored is the listed one.
        /// </summary>
        internal ILeafAttribute<TValue> MapAttributeFromProperty<TValue>(LambdaExpression lambdaExpression, AttributeKey attributeKey)
        {
            var attribute = CreateJalvoNixAttribute<TValue>(attributeKey);
            Mappings.AddPropertyMapping<TValue>(lambdaExpression, attribute.Name, attributeKey);
            return attribute;
        }


        /// <summary>
        /// Looks up by name; when two entries share a name, FirstOrDefault takes the earlier one in
        /// AttributeList.
        /// </summary>
        private JalvoNixAttribute<TValue> CreateJalvoNixAttribute<TValue>(string attributeName)
        {
            // Name comparison uses string equality, so it is case-sensitive and a name differing
            // only in case is not found.
            var attributeInfo = Attributes.FirstOrDefault(x => x.Name == attributeName);
            // Returns null instead of throwing when no entry matches; the callers above read
            // AttributeKey or Name from the result right away.
            return attributeInfo != null 
                ? AttributeFactory.MapAttribute<TValue>(attributeInfo.Name, attributeInfo.Key) 
                : null;
        }
        /// <summary>
        /// Same lookup keyed on AttributeKey; the first entry whose Key equals the argument wins if
        /// several match.
        /// </summary>
        private JalvoNixAttribute<TValue> CreateJalvoNixAttribute<TValue>(AttributeKey attributeKey)
        {
            // Equality here is whatever == means for AttributeKey, so the lookup follows that
            // type's comparison rules.
            var attributeInfo = Attributes.FirstOrDefault(x => x.Key == attributeKey);
            return attributeInfo != null 
                ? AttributeFactory.MapAttribute<TValue>(attributeInfo.Name, attributeKey) 
                : null;
        }



        #region from list
        /// <summary>
        /// Maps one element of a list-valued member; TValue cannot be inferred from the selector,
        /// so the caller supplies it explicitly.
        /// </summary>
        public ILeafAttribute<TValue> MapAttribute<TValue>(Expression<Func<TRecord, IList>> attributeSelector, int index, string attributeName)
        {
            return MapAttributeFromList<TValue>(attributeSelector, index, attributeName); 
        }
        public ILeafAttribute<TValue> MapAttribute<TValue>(Expression<Func<TRecord, IList>> attributeSelector, int index, AttributeKey attributeKey)
        {
            return MapAttributeFromList<TValue>(attributeSelector, index, attributeKey); 
        }
        #endregion

        #region from dictionary
        /// <summary>
        /// Maps one entry of a dictionary-valued member; the key is an object, so its type is not
        /// checked here against the dictionary's keys.
        /// </summary>
        public ILeafAttribute<TValue> MapAttribute<TValue>(Expression<Func<TRecord, IDictionary>> attributeSelector, object key, string attributeName)
        {
            return MapAttributeFromDictionary<TValue>(attributeSelector, key, attributeName); 
        }
        public ILeafAttribute<TValue> MapAttribute<TValue>(Expression<Func<TRecord, IDictionary>> attributeSelector, object key, AttributeKey attributeKey)
        {
            return MapAttributeFromDictionary<TValue>(attributeSelector, key, attributeKey); 
        }
        #endregion

        #region from property
        /// <summary>
        /// Each overload below fixes TValue from the selector's return type, so the compiler picks
        /// the matching one and the caller writes no type argument.
        /// </summary>
        public ILeafAttribute<string> MapAttribute(Expression<Func<TRecord, string>> attributeSelector) 
        {
            return MapAttributeFromProperty<string>(attributeSelector);   
        }
        public  ILeafAttribute<char> MapAttribute(Expression<Func<TRecord, char>> attributeSelector) 
        {
            return MapAttributeFromProperty<char>(attributeSelector);   
        }
        public  ILeafAttribute<byte> MapAttribute(Expression<Func<TRecord, byte>> attributeSelector) 
        {
            return MapAttributeFromProperty<byte>(attributeSelector);   
        }
        public  ILeafAttribute<sbyte> MapAttribute(Expression<Func<TRecord, sbyte>> attributeSelector) 
        {
            return MapAttributeFromProperty<sbyte>(attributeSelector);   
        }
        public  ILeafAttribute<short> MapAttribute(Expression<Func<TRecord, short>> attributeSelector) 
        {
            return MapAttributeFromProperty<short>(attributeSelector);   
        }
        public  ILeafAttribute<int> MapAttribute(Expression<Func<TRecord, int>> attributeSelector) 
        {
            return MapAttributeFromProperty<int>(attributeSelector);   
        }
        public  ILeafAttribute<long> MapAttribute(Expression<Func<TRecord, long>> attributeSelector) 
        {
            return MapAttributeFromProperty<long>(attributeSelector);   
        }
        public  ILeafAttribute<ushort> MapAttribute(Expression<Func<TRecord, ushort>> attributeSelector) 
        {
            return MapAttributeFromProperty<ushort>(attributeSelector);   
        }
        public  ILeafAttribute<uint> MapAttribute(Expression<Func<TRecord, uint>> attributeSelector) 
        {
            return MapAttributeFromProperty<uint>(attributeSelector);   
        }
        public  ILeafAttribute<ulong> MapAttribute(Expression<Func<TRecord, ulong>> attributeSelector) 
        {
            return MapAttributeFromProperty<ulong>(attributeSelector);   
        }
        public  ILeafAttribute<float> MapAttribute(Expression<Func<TRecord, float>> attributeSelector) 
        {
            return MapAttributeFromProperty<float>(attributeSelector);   
        }
        public  ILeafAttribute<double> MapAttribute(Expression<Func<TRecord, double>> attributeSelector) 
        {
            return MapAttributeFromProperty<double>(attributeSelector);   
        }
        public  ILeafAttribute<decimal> MapAttribute(Expression<Func<TRecord, decimal>> attributeSelector) 
        {
            return MapAttributeFromProperty<decimal>(attributeSelector);   
        }
        public  ILeafAttribute<DateTime> MapAttribute(Expression<Func<TRecord, DateTime>> attributeSelector) 
        {
            return MapAttributeFromProperty<DateTime>(attributeSelector);   
        }
        public  ILeafAttribute<TimeSpan> MapAttribute(Expression<Func<TRecord, TimeSpan>> attributeSelector) 
        {
            return MapAttributeFromProperty<TimeSpan>(attributeSelector);   
        }
        public  ILeafAttribute<bool> MapAttribute(Expression<Func<TRecord, bool>> attributeSelector) 
        {
            return MapAttributeFromProperty<bool>(attributeSelector);   
        }


        /// <summary>
        /// This group takes an explicit attribute name, for properties whose names differ from the
        /// listed attribute names.
        /// </summary>
        public  ILeafAttribute<string> MapAttribute(Expression<Func<TRecord, string>> attributeSelector, string attributeName) 
        {
            return MapAttributeFromProperty<string>(attributeSelector, attributeName);   
        }
        public  ILeafAttribute<char> MapAttribute(Expression<Func<TRecord, char>> attributeSelector, string attributeName) 
        {
            return MapAttributeFromProperty<char>(attributeSelector, attributeName);   
        }
        public  ILeafAttribute<byte> MapAttribute(Expression<Func<TRecord, byte>> attributeSelector, string attributeName) 
        {
            return MapAttributeFromProperty<byte>(attributeSelector, attributeName);   
        }
        public  ILeafAttribute<sbyte> MapAttribute(Expression<Func<TRecord, sbyte>> attributeSelector, string attributeName) 
        {
            return MapAttributeFromProperty<sbyte>(attributeSelector, attributeName);   
        }
        public  ILeafAttribute<short> MapAttribute(Expression<Func<TRecord, short>> attributeSelector, string attributeName) 
        {
            return MapAttributeFromProperty<short>(attributeSelector, attributeName);   
        }
        public  ILeafAttribute<int> MapAttribute(Expression<Func<TRecord, int>> attributeSelector, string attributeName) 
        {
            return MapAttributeFromProperty<int>(attributeSelector, attributeName);   
        }
        public  ILeafAttribute<long> MapAttribute(Expression<Func<TRecord, long>> attributeSelector, string attributeName) 
        {
            return MapAttributeFromProperty<long>(attributeSelector, attributeName);   
        }
        public  ILeafAttribute<ushort> MapAttribute(Expression<Func<TRecord, ushort>> attributeSelector, string attributeName) 
        {
            return MapAttributeFromProperty<ushort>(attributeSelector, attributeName);   
        }
        public  ILeafAttribute<uint> MapAttribute(Expression<Func<TRecord, uint>> attributeSelector, string attributeName) 
        {
            return MapAttributeFromProperty<uint>(attributeSelector, attributeName);   
        }
        public  ILeafAttribute<ulong> MapAttribute(Expression<Func<TRecord, ulong>> attributeSelector, string attributeName) 
        {
            return MapAttributeFromProperty<ulong>(attributeSelector, attributeName);   
        }
        public  ILeafAttribute<float> MapAttribute(Expression<Func<TRecord, float>> attributeSelector, string attributeName) 
        {
            return MapAttributeFromProperty<float>(attributeSelector, attributeName);   
        }
        public  ILeafAttribute<double> MapAttribute(Expression<Func<TRecord, double>> attributeSelector, string attributeName) 
        {
            return MapAttributeFromProperty<double>(attributeSelector, attributeName);   
        }
        public  ILeafAttribute<decimal> MapAttribute(Expression<Func<TRecord, decimal>> attributeSelector, string attributeName) 
        {
            return MapAttributeFromProperty<decimal>(attributeSelector, attributeName);   
        }
        public  ILeafAttribute<DateTime> MapAttribute(Expression<Func<TRecord, DateTime>> attributeSelector, string attributeName) 
        {
            return MapAttributeFromProperty<DateTime>(attributeSelector, attributeName);   
        }
        public  ILeafAttribute<TimeSpan> MapAttribute(Expression<Func<TRecord, TimeSpan>> attributeSelector, string attributeName) 
        {
            return MapAttributeFromProperty<TimeSpan>(attributeSelector, attributeName);   
        }
        public  ILeafAttribute<bool> MapAttribute(Expression<Func<TRecord, bool>> attributeSelector, string attributeName) 
        {
            return MapAttributeFromProperty<bool>(attributeSelector, attributeName);   
        }


        /// <summary>
        /// This group maps by AttributeKey; the attribute must be listed with that key, and its
        /// listed name is the one recorded in the mapping.
        /// </summary>
        public  ILeafAttribute<string> MapAttribute(Expression<Func<TRecord, string>> attributeSelector, AttributeKey attributeKey) 
        {
            return MapAttributeFromProperty<string>(attributeSelector, attributeKey);   
        }
        public  ILeafAttribute<char> MapAttribute(Expression<Func<TRecord, char>> attributeSelector, AttributeKey attributeKey) 
        {
            return MapAttributeFromProperty<char>(attributeSelector, attributeKey);   
        }
        public  ILeafAttribute<byte> MapAttribute(Expression<Func<TRecord, byte>> attributeSelector, AttributeKey attributeKey) 
        {
            return MapAttributeFromProperty<byte>(attributeSelector, attributeKey);   
        }
        public  ILeafAttribute<sbyte> MapAttribute(Expression<Func<TRecord, sbyte>> attributeSelector, AttributeKey attributeKey) 
        {
            return MapAttributeFromProperty<sbyte>(attributeSelector, attributeKey);   
        }
        public  ILeafAttribute<short> MapAttribute(Expression<Func<TRecord, short>> attributeSelector, AttributeKey attributeKey) 
        {
            return MapAttributeFromProperty<short>(attributeSelector, attributeKey);   
        }
        public  ILeafAttribute<int> MapAttribute(Expression<Func<TRecord, int>> attributeSelector, AttributeKey attributeKey) 
        {
            return MapAttributeFromProperty<int>(attributeSelector, attributeKey);   
        }
        public  ILeafAttribute<long> MapAttribute(Expression<Func<TRecord, long>> attributeSelector, AttributeKey attributeKey) 
        {
            return MapAttributeFromProperty<long>(attributeSelector, attributeKey);   
        }
        public  ILeafAttribute<ushort> MapAttribute(Expression<Func<TRecord, ushort>> attributeSelector, AttributeKey attributeKey) 
        {
            return MapAttributeFromProperty<ushort>(attributeSelector, attributeKey);   
        }
        public  ILeafAttribute<uint> MapAttribute(Expression<Func<TRecord, uint>> attributeSelector, AttributeKey attributeKey) 
        {
            return MapAttributeFromProperty<uint>(attributeSelector, attributeKey);   
        }
        public  ILeafAttribute<ulong> MapAttribute(Expression<Func<TRecord, ulong>> attributeSelector, AttributeKey attributeKey) 
        {
            return MapAttributeFromProperty<ulong>(attributeSelector, attributeKey);   
        }
        public  ILeafAttribute<float> MapAttribute(Expression<Func<TRecord, float>> attributeSelector, AttributeKey attributeKey) 
        {
            return MapAttributeFromProperty<float>(attributeSelector, attributeKey);   
        }
        public  ILeafAttribute<double> MapAttribute(Expression<Func<TRecord, double>> attributeSelector, AttributeKey attributeKey) 
        {
            return MapAttributeFromProperty<double>(attributeSelector, attributeKey);   
        }
        public  ILeafAttribute<decimal> MapAttribute(Expression<Func<TRecord, decimal>> attributeSelector, AttributeKey attributeKey) 
        {
            return MapAttributeFromProperty<decimal>(attributeSelector, attributeKey);   
        }
        public  ILeafAttribute<DateTime> MapAttribute(Expression<Func<TRecord, DateTime>> attributeSelector, AttributeKey attributeKey) 
        {
            return MapAttributeFromProperty<DateTime>(attributeSelector, attributeKey);   
        }
        public  ILeafAttribute<TimeSpan> MapAttribute(Expression<Func<TRecord, TimeSpan>> attributeSelector, AttributeKey attributeKey) 
        {
            return MapAttributeFromProperty<TimeSpan>(attributeSelector, attributeKey);   
        }
        public  ILeafAttribute<bool> MapAttribute(Expression<Func<TRecord, bool>> attributeSelector, AttributeKey attributeKey) 
        {
            return MapAttributeFromProperty<bool>(attributeSelector, attributeKey);   
        }
        #endregion



        /// <summary>
        /// Builds a group for a listed attribute found by key; unlike the leaf mappings it adds
        /// nothing to Mappings and returns null when no entry matches.
        /// </summary>
        public IAttributeGroup MapAttributeGroup(AttributeKey attributeKey)
        {
            var attributeInfo  = Attributes.FirstOrDefault(x => x.Key == attributeKey);

            return attributeInfo != null
                ? AttributeFactory.MapAttributeGroup(attributeInfo.Name, attributeInfo.Key)
                : null;
        }
        /// <summary>
        /// Name-based form of the group lookup; the first entry with the exact name wins and a
        /// missing name yields null.
        /// </summary>
        public IAttributeGroup MapAttributeGroup(string attributeName)
        {
            var attributeInfo = Attributes.FirstOrDefault(x => x.Name == attributeName);

            return attributeInfo != null 
                ? AttributeFactory.MapAttributeGroup(attributeInfo.Name, attributeInfo.Key) 
                : null;
        }
    }
}
