/*
 * Declares sorting of an infoscape by one attribute in a given SortOrder, applied either to the
 * whole table or to a coupled group. All three methods return plain Tasks with no result, so sort
 * information and completion reach callers only through the four events.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using JalvoNix.Attributes;
using JalvoNix.Infrastructure.Common;

namespace JalvoNix.Infrastructure.Services
{
    [FunctionUnit]
    [Lifetime(Lifetime.PerInfoscape)]
    public interface ITableSortService
    {
        /// <summary>
        /// Returns no data itself. The SortInfos and CoupledGroupSortInfos events are the
        /// interface's only channel for sequences of AttributeSortInfo.
        /// </summary>
        Task RequestSortInfos(InfoscapeKey infoscapeKey);
        Task SortTableByAttribute(
            InfoscapeKey infoscapeKey,
            AttributeKey attributeKey,
            SortOrder sortOrder);
        Task SortCoupledGroupByAttribute(
            InfoscapeKey infoscapeKey,
            AttributeKey attributeKey,
            SortOrder sortOrder);

     
        event Action<InfoscapeKey, IEnumerable<AttributeSortInfo>> SortInfos;
        event Action<InfoscapeKey, IEnumerable<AttributeSortInfo>> CoupledGroupSortInfos;
        event Action<InfoscapeKey> TableSortCompleted;
        event Action<InfoscapeKey> CoupledGroupSortCompleted;
    }
}
