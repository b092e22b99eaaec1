using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using JalvoNix.Infrastructure.Common;
using JalvoNix.SDK.Infrastructure;

namespace JalvoNix.SDK.Core.Internal
{
    /// <summary>
    /// Turns records into the rows the services exchange and back, through the mappings of the
    /// table. A row holds one value per attribute key, in the order of the keys given.
    /// </summary>
    public class RecordTransformer<TRecord>
    {
        private readonly IImportExportMappings<TRecord> _mappings;
        private Dictionary<AttributeKey, Func<TRecord, string>> _getters;
        private Dictionary<AttributeKey, RecordValueSetter<TRecord>> _setters;
        private Dictionary<AttributeKey, Func<string, object>> _converters;

        public RecordTransformer(IImportExportMappings<TRecord> mappings)
        {
            _mappings = mappings;
        }

        /// <summary>
        /// Compiles the expressions of the mappings as they are now. Mappings added later are not
        /// seen by this transformer until CacheMappings is called again.
        /// </summary>
        public void CacheMappings()
        {
            var getters = new Dictionary<AttributeKey, Func<TRecord, string>>();
            var setters = new Dictionary<AttributeKey, RecordValueSetter<TRecord>>();
            var converters = new Dictionary<AttributeKey, Func<string, object>>();
            foreach (var mapping in _mappings.Mappings.Values)
            {
                getters[mapping.AttributeKey] = (Func<TRecord, string>)mapping.GetValueExpression.Compile();
                setters[mapping.AttributeKey] = (RecordValueSetter<TRecord>)mapping.SetValueExpression.Compile();
            }
            foreach (var dataType in _mappings.Mappings.ToDictionary(m => m.Key, m => m.Value.DataType).Concat(_mappings.ValueTypes))
            {
                var text = Expression.Parameter(typeof(string), "text");
                converters[dataType.Key] = Expression.Lambda<Func<string, object>>(
                    Expression.Convert(ConvertExpression.CreateStringToValueExpression(text, dataType.Value), typeof(object)),
                    text).Compile();
            }
            _getters = getters;
            _setters = setters;
            _converters = converters;
        }

        /// <summary>
        /// The keys of the mapped leaf attributes in the table's attribute order: the columns of
        /// the rows a table imports and inserts.
        /// </summary>
        public static List<AttributeKey> GetRecordKeys(IImportExportMappings<TRecord> mappings, IEnumerable<AttributeInfo> attributes)
        {
            return attributes.Where(a => !a.IsGroup && mappings.Mappings.ContainsKey(a.Key))
                             .Select(a => a.Key)
                             .ToList();
        }

        /// <summary>
        /// An attribute without a mapping gives empty text.
        /// </summary>
        public string[] RecordToStringArray(IList<AttributeKey> keys, TRecord record)
        {
            EnsureCached();
            var values = new string[keys.Count];
            for (int i = 0; i < keys.Count; i++)
            {
                Func<TRecord, string> getter;
                values[i] = _getters.TryGetValue(keys[i], out getter) ? getter(record) : string.Empty;
            }
            return values;
        }

        /// <summary>
        /// Values of attributes without a mapping are skipped.
        /// </summary>
        public TRecord StringArrayToRecord(List<AttributeKey> keys, string[] values)
        {
            EnsureCached();
            TRecord record = _mappings.CreateRecordFunction();
            int count = Math.Min(keys.Count, values.Length);
            for (int i = 0; i < count; i++)
            {
                RecordValueSetter<TRecord> setter;
                if (_setters.TryGetValue(keys[i], out setter))
                {
                    setter(ref record, values[i]);
                }
            }
            return record;
        }

        /// <summary>
        /// Each value goes through its invariant text, so a value of another type than the member
        /// (an int for a long member, a string for a number) is converted as text.
        /// </summary>
        public TRecord ObjectArrayToRecord(List<AttributeKey> keys, object[] values)
        {
            var stringValues = values.Select(value => ConvertExpression.ConvertValueToString(value)).ToArray();
            return StringArrayToRecord(keys, stringValues);
        }

        /// <summary>
        /// Converts each text to the value type of its attribute's mapping or value type; an
        /// attribute without either keeps its text.
        /// </summary>
        public object[] StringArrayToObjectArray(AttributeKey[] keys, string[] values)
        {
            EnsureCached();
            var result = new object[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                Func<string, object> converter;
                result[i] = i < keys.Length && _converters.TryGetValue(keys[i], out converter)
                    ? converter(values[i])
                    : values[i];
            }
            return result;
        }

        private void EnsureCached()
        {
            if (_getters == null)
            {
                CacheMappings();
            }
        }
    }
}
