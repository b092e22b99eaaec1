/*
 * Builds, for each attribute of a table, a pair of expressions that RecordTransformer later
 * compiles: a getter that reads a record's value as invariant text, and a setter that parses text
 * and writes it into a record passed by reference. The Add*Mapping methods move the caller's
 * selector lambda onto fresh parameters and wrap it with the infrastructure's conversion, list or
 * dictionary helpers. Each result goes into one dictionary keyed by attribute key. The
 * GetAttributeKeyFor* and GetDataTypeForProperty lookups go the other way: they find a mapping
 * from a selector by comparing the dotted member path it names, narrowed by kind, list index or
 * dictionary key, and attribute name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using JalvoNix.Infrastructure.Common;

namespace JalvoNix.SDK.Core.Internal
{
    /// <summary>
    /// The mappings of one table's record type. Each mapping keeps the expressions that read the
    /// member as invariant text and write it back from invariant text.
    /// </summary>
    public class ImportExportMappings<TRecord> : IImportExportMappings<TRecord> where TRecord : new()
    {
        /// <summary>
        /// Keyed by attribute key, so an attribute has at most one mapping, while one member path
        /// may appear under several keys.
        /// </summary>
        private readonly Dictionary<AttributeKey, MappingInfo> _mappings = new Dictionary<AttributeKey, MappingInfo>();

        public ImportExportMappings()
        {
            // Relies on the new() constraint; the property is publicly settable, so another
            // factory may replace this default.
            CreateRecordFunction = () => new TRecord();
        }

        /// <summary>
        /// Called by RecordTransformer.StringArrayToRecord to get the blank record that the setters
        /// then fill, one value at a time.
        /// </summary>
        public Func<TRecord> CreateRecordFunction { get; set; }

        public Dictionary<AttributeKey, MappingInfo> Mappings
        {
            get { return _mappings; }
        }

        /// <summary>
        /// Types of attributes that have no member mapping. TableImporter fills it for summary and
        /// formula attributes, so that RecordTransformer can still convert their text to typed
        /// values.
        /// </summary>
        public Dictionary<AttributeKey, Type> ValueTypes { get; } = new Dictionary<AttributeKey, Type>();

        public void AddPropertyMapping<TValue>(LambdaExpression mapping, string attributeName, AttributeKey attributeKey)
        {
            // Two record parameters are needed: the getter takes the record by value, and the
            // setter takes it by reference so that it writes into the caller's variable, which
            // matters when TRecord is a struct.
            var record = Expression.Parameter(typeof(TRecord), "record");
            var recordByRef = Expression.Parameter(typeof(TRecord).MakeByRefType(), "record");
            var value = Expression.Parameter(typeof(string), "value");

            // Puts the getter's parameter into the selector's body. It also strips any Convert
            // node that the C# compiler adds when the lambda's declared return type differs from
            // the member's, so the text conversion works on the member's own type.
            Expression member = StripConvert(ReplaceParameter(mapping, record));
            Expression getValue = ConvertExpression.CreateValueToStringExpression(member, member.Type);

            // Builds the same body again on the by-ref parameter, so that the assignment target is
            // a member of the caller's record variable.
            Expression target = StripConvert(ReplaceParameter(mapping, recordByRef));
            // The text is parsed into target.Type, the member's own type, not TValue; TValue is
            // only recorded as DataType.
            Expression setValue = AssignmentExpression.Create(target, ConvertExpression.CreateStringToValueExpression(value, target.Type));

            // MemberPath comes from the original selector, the same way FindMapping computes it,
            // so later lookups by selector compare equal paths.
            AddMapping(new MappingInfo
            {
                AttributeKey = attributeKey,
                AttributeName = attributeName,
                DataType = typeof(TValue),
                Kind = MappingKind.Property,
                MemberPath = GetMemberPath(mapping),
                GetValueExpression = Expression.Lambda<Func<TRecord, string>>(getValue, record),
                SetValueExpression = Expression.Lambda<RecordValueSetter<TRecord>>(setValue, recordByRef, value)
            });
        }

        public void AddListMapping<TValue>(LambdaExpression attributeSelector, int index, string attributeName, AttributeKey attributeKey)
        {
            var record = Expression.Parameter(typeof(TRecord), "record");
            var recordByRef = Expression.Parameter(typeof(TRecord).MakeByRefType(), "record");
            var value = Expression.Parameter(typeof(string), "value");

            // The selector body is used without StripConvert because it yields the list object
            // itself; the helpers receive the index and TValue for reading and converting the
            // item.
            Expression getValue = ListExpression.CreateGetItemExpression(ReplaceParameter(attributeSelector, record), index, typeof(TValue));
            Expression setValue = ListExpression.CreateSetItemExpression(ReplaceParameter(attributeSelector, recordByRef), index, value, typeof(TValue));

            AddMapping(new MappingInfo
            {
                AttributeKey = attributeKey,
                AttributeName = attributeName,
                DataType = typeof(TValue),
                Kind = MappingKind.ListItem,
                MemberPath = GetMemberPath(attributeSelector),
                Index = index,
                GetValueExpression = Expression.Lambda<Func<TRecord, string>>(getValue, record),
                SetValueExpression = Expression.Lambda<RecordValueSetter<TRecord>>(setValue, recordByRef, value)
            });
        }

        public void AddDictionaryMapping<TValue>(LambdaExpression attributeSelector, object key, string attributeName, AttributeKey attributeKey)
        {
            var record = Expression.Parameter(typeof(TRecord), "record");
            var recordByRef = Expression.Parameter(typeof(TRecord).MakeByRefType(), "record");
            var value = Expression.Parameter(typeof(string), "value");

            // The dictionary key object is passed to the helpers as given and is also kept on the
            // mapping for later lookups.
            Expression getValue = DictionaryExpression.CreateGetItemExpression(ReplaceParameter(attributeSelector, record), key, typeof(TValue));
            Expression setValue = DictionaryExpression.CreateSetItemExpression(ReplaceParameter(attributeSelector, recordByRef), key, value, typeof(TValue));

            AddMapping(new MappingInfo
            {
                AttributeKey = attributeKey,
                AttributeName = attributeName,
                DataType = typeof(TValue),
                Kind = MappingKind.DictionaryItem,
                MemberPath = GetMemberPath(attributeSelector),
                DictionaryKey = key,
                GetValueExpression = Expression.Lambda<Func<TRecord, string>>(getValue, record),
                SetValueExpression = Expression.Lambda<RecordValueSetter<TRecord>>(setValue, recordByRef, value)
            });
        }

        public AttributeKey GetAttributeKeyForProperty(LambdaExpression expression)
        {
            // With no name, this returns the first mapping of this member in the dictionary's
            // enumeration order.
            return FindMapping(MappingKind.Property, expression, null, m => true).AttributeKey;
        }

        /// <summary>
        /// The member decides; the name only chooses between several attributes mapped to the same
        /// member (a property mapped under another attribute name is still found).
        /// </summary>
        public AttributeKey GetAttributeKeyForProperty(LambdaExpression expression, string attributeName)
        {
            return FindMapping(MappingKind.Property, expression, attributeName, m => true).AttributeKey;
        }

        public AttributeKey GetAttributeKeyForList(LambdaExpression selector, int index, string attributeName)
        {
            // A list mapping matches only when both the member path and the index agree.
            return FindMapping(MappingKind.ListItem, selector, attributeName, m => m.Index == index).AttributeKey;
        }

        public AttributeKey GetAttributeKeyForDictionary(LambdaExpression selector, object key, string attributeName)
        {
            // Uses static object.Equals, so boxed keys compare by value: an int key 1 matches a
            // stored int 1 but not a stored long 1L, and a null key matches only a stored null.
            return FindMapping(MappingKind.DictionaryItem, selector, attributeName, m => Equals(m.DictionaryKey, key)).AttributeKey;
        }

        public Type GetDataTypeForProperty<TValue>(Expression<Func<TRecord, TValue>> attributeSelector)
        {
            // Returns the TValue the mapping was declared with, which may differ from the member's
            // actual type.
            return FindMapping(MappingKind.Property, attributeSelector, null, m => true).DataType;
        }

        /// <summary>
        /// A later mapping of the same attribute replaces the earlier one.
        /// </summary>
        private void AddMapping(MappingInfo mappingInfo)
        {
            // Indexer assignment: a duplicate key does not throw, it overwrites.
            _mappings[mappingInfo.AttributeKey] = mappingInfo;
        }

        private MappingInfo FindMapping(MappingKind kind, LambdaExpression selector, string attributeName, Func<MappingInfo, bool> match)
        {
            string memberPath = GetMemberPath(selector);
            // Materialized once, because both FirstOrDefault calls below enumerate the same
            // candidates.
            var candidates = _mappings.Values.Where(m => m.Kind == kind && m.MemberPath == memberPath && match(m)).ToList();
            // A candidate with the requested name is preferred. If none has that name, the first
            // candidate is still returned, so a wrong name does not fail. With a null name, the
            // first candidate wins.
            var result = candidates.FirstOrDefault(m => attributeName == null || m.AttributeName == attributeName)
                         ?? candidates.FirstOrDefault();
            if (result == null)
            {
                // The selector's ToString shows the lambda text, which identifies the member that
                // had no mapping.
                throw new ArgumentException(string.Format("No attribute is mapped to {0}.", selector));
            }
            return result;
        }

        private static string GetMemberPath(LambdaExpression selector)
        {
            // Example: for x => x.Address.City the loop first meets City, then Address, then the
            // parameter x, and stops. Inserting at the front gives "Address.City".
            var names = new List<string>();
            // A body that is not a member access, such as a method call or indexer, gives an empty
            // path.
            Expression expression = StripConvert(selector.Body);
            while (expression != null && expression.NodeType == ExpressionType.MemberAccess)
            {
                var memberExpression = (MemberExpression)expression;
                names.Insert(0, memberExpression.Member.Name);
                // Casts are stripped at each level too, so a cast in the middle of the chain does
                // not cut the path short.
                expression = StripConvert(memberExpression.Expression);
            }
            return string.Join(".", names);
        }

        private static Expression StripConvert(Expression expression)
        {
            // Nested casts are peeled one at a time until a non-conversion node or null is
            // reached.
            while (expression != null && (expression.NodeType == ExpressionType.Convert || expression.NodeType == ExpressionType.ConvertChecked))
            {
                expression = ((UnaryExpression)expression).Operand;
            }
            return expression;
        }

        /// <summary>
        /// Returns the selector's body with its record parameter replaced by the given one.
        /// </summary>
        private static Expression ReplaceParameter(LambdaExpression selector, ParameterExpression parameter)
        {
            // Only the first parameter is replaced, because every selector here takes just the
            // record.
            return new ParameterReplacer(selector.Parameters[0], parameter).Visit(selector.Body);
        }

        private class ParameterReplacer : ExpressionVisitor
        {
            private readonly ParameterExpression _from;
            private readonly ParameterExpression _to;

            public ParameterReplacer(ParameterExpression from, ParameterExpression to)
            {
                _from = from;
                _to = to;
            }

            protected override Expression VisitParameter(ParameterExpression node)
            {
                // Only that exact parameter instance is swapped; any other parameter, such as one
                // of a nested lambda, is left untouched.
                return node == _from ? _to : base.VisitParameter(node);
            }
        }
    }
}
