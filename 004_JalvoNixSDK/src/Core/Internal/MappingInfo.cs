using System;
using System.Linq.Expressions;
using JalvoNix.Infrastructure.Common;

namespace JalvoNix.SDK.Core.Internal
{
    /// <summary>
    /// Where a mapped attribute value lives in a record.
    /// </summary>
    public enum MappingKind
    {
        Property,
        ListItem,
        DictionaryItem
    }

    /// <summary>
    /// Writes one attribute value, given as invariant text, into a record. The record is passed by
    /// reference so that records of a value type are written in place.
    /// </summary>
    public delegate void RecordValueSetter<TRecord>(ref TRecord record, string value);

    /// <summary>
    /// One member of a record mapped to one attribute. The value expressions convert between the
    /// member's value and the invariant text the services exchange: GetValueExpression is a
    /// Func&lt;TRecord, string&gt;, SetValueExpression a RecordValueSetter&lt;TRecord&gt;.
    /// </summary>
    public class MappingInfo
    {
        public AttributeKey AttributeKey { get; internal set; }
        public string AttributeName { get; internal set; }
        /// <summary>
        /// The value type of the attribute, as the mapping was declared.
        /// </summary>
        public Type DataType { get; internal set; }
        public MappingKind Kind { get; internal set; }
        /// <summary>
        /// The member chain of the selector, e.g. "Address.City" for x =&gt; x.Address.City.
        /// </summary>
        public string MemberPath { get; internal set; }
        /// <summary>
        /// The list index of a ListItem mapping.
        /// </summary>
        public int Index { get; internal set; }
        /// <summary>
        /// The dictionary key of a DictionaryItem mapping.
        /// </summary>
        public object DictionaryKey { get; internal set; }
        public LambdaExpression GetValueExpression { get; internal set; }
        public LambdaExpression SetValueExpression { get; internal set; }
    }
}
