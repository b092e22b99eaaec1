/*
 * Accumulates assignments as key and text pairs, converting each value with ConvertValueToString
 * when it is added.
 */
using System.Collections.Generic;
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.Expressions;

namespace JalvoNix.SDK.Core.Internal
{
    internal class Assignments : IAssignmentsInternal
    {
        private readonly IList<AssigmentDto> _assignmentDtos = new List<AssigmentDto>();

        public void Add<TValue>(AttributeKey attributeKey, TValue value)
        {
            string strValue = ConvertExpression.ConvertValueToString(value);
            _assignmentDtos.Add(new AssigmentDto
            {
                AttributeKey = attributeKey,
                Value =  strValue
            });
        }
        /// <summary>
        /// Returns the live list in insertion order; duplicate keys are kept, and later Add calls
        /// show up in results taken earlier.
        /// </summary>
        public IEnumerable<AssigmentDto> GetAssignmentDtos()
        {
            return _assignmentDtos;
        }
    }
}
