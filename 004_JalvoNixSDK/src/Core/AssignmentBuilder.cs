/*
 * Collects attribute-value pairs for a table's records. Each property selector is resolved through
 * the table's mappings to an attribute key, and the value is stored as text.
 */
using System;
using System.Linq.Expressions;
using JalvoNix.Infrastructure.Common;
using JalvoNix.SDK.Core.Internal;

namespace JalvoNix.SDK.Core
{
    public class AssignmentBuilder<TRecord> : IAssignmentBuilder<TRecord> where TRecord : new()
    {
        private readonly ISDKTable<TRecord> _table;
        private readonly IAssignmentsInternal _assignments;

        public AssignmentBuilder(ITable<TRecord> table)
        {
            // Only ISDKTable tables expose Mappings, which selectors need; any other table, or
            // null, throws NotSupportedException.
            if (!(table is ISDKTable<TRecord>))
            {
                throw new NotSupportedException("Table has to be of type ISDKTable");
            }

            _table = (ISDKTable<TRecord>)table;
            _assignments = new Assignments();
        }
        public void Add<TValue>( Expression<Func<TRecord, TValue>> attributeSelector, TValue value)
        {
            Type valueType = typeof( TValue );
            Type attributeDataType = _table.Mappings.GetDataTypeForProperty(attributeSelector);
            // Types must match exactly and no conversion is tried, so a value whose type differs
            // from the mapped data type is rejected before anything is added.
            if (valueType != attributeDataType) throw new NotSupportedException( string.Format("Value is of type {0}, but has to be of type {1} to match the attribute type.", valueType, attributeDataType ));

            AttributeKey attributeKey = _table.Mappings.GetAttributeKeyForProperty(attributeSelector);

            _assignments.Add(attributeKey, value);
        }
        public void Add<TValue>(ILeafAttribute<TValue> attribute, TValue value)
        {
            _assignments.Add(attribute.AttributeKey, value);
        }

        public IAssignments GetAssignments()
        {
            return _assignments;
        }
    }
}
