/*
 * Extends the public assignments interface with a generic Add that takes an attribute key and a
 * value, and a method that returns the assignments as AssigmentDto items.
 */
using System.Collections.Generic;
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.Expressions;

namespace JalvoNix.SDK.Core.Internal
{
    public interface IAssignmentsInternal : IAssignments
    {
        void Add<TValue>(AttributeKey attributeKey, TValue value);
        IEnumerable<AssigmentDto> GetAssignmentDtos();
    }
}
