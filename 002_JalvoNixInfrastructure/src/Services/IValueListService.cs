/*
 * Declares operations on value lists identified by a ValueListKey: initializing, paging through
 * items, sorting, selecting and deselecting ranges of distinct values, and asking whether distinct
 * or empty values exist. Every method returns a plain Task with no result, so counts, item pages,
 * flags and state changes can reach callers only through the events. Some events are keyed by
 * AttributeKey or InfoscapeKey rather than ValueListKey, so a handler has to match on whichever
 * key that event carries.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using JalvoNix.Attributes;
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.DataObjects;

namespace JalvoNix.Infrastructure.Services
{
    [FunctionUnit]
    [Lifetime(Lifetime.PerInfoscape)]
    public interface IValueListService
    {
        Task Initialize(ValueListKey valueListKey);
        /// <summary>
        /// Returns no count. The interface exposes a count only through the ValueListItemsCount
        /// event, which carries it as a long.
        /// </summary>
        Task GetValueListItemsCount(ValueListKey valueListKey);
        Task GetValueListItems(
            ValueListKey valueListKey,
            int firstVisibleItem,
            int itemCount);
        Task Sort(
            ValueListKey valueListKey,
            ValueListSortMode sortMode,
            SortOrder sortOrder);
        Task ClearSelection(InfoscapeKey infoscapeKey);
        /// <summary>
        /// The range is given as two distinct-value indexes, and the signature does not say whether
        /// either end is inclusive.
        /// </summary>
        Task SelectValues(
            ValueListKey valueListKey,
            int fromDistinctValueIndex,
            int toDistinctValueIndex);
        Task DeselectValues(
            ValueListKey valueListKey,
            int fromDistinctValue,
            int toDistinctValueIndex);
        /// <summary>
        /// Returns no bool. The only per-list bools in this interface are the
        /// HasDistinctValuesChanged and HasEmptyValuesChanged events.
        /// </summary>
        Task HasDistinctValues(ValueListKey valueListKey);
        Task HasEmptyValues(ValueListKey valueListKey);      

        event Action<AttributeKey, AttributeSelectionState> AttributeSelectionStateChanged;
        event Action<ValueListKey, int> ScrollValueChanged;
        event Action<InfoscapeKey> SelectionCleared;
        event Action<ValueListKey, long> ValueListItemsCount;
        event Action<ValueListKey, IEnumerable<ValueListItemDto>> ValueListItems;
        event Action<AttributeKey, AttributeRestrictionState> RestrictionStateChanged;
        event Action<ValueListKey> SortCompleted;
        event Action<ValueListKey, bool> HasDistinctValuesChanged;
        event Action<ValueListKey, bool> HasEmptyValuesChanged;
    }
}
