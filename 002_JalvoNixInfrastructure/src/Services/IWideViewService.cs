/*
 * Declares the wide view of an infoscape. It sets how many records are shown, scrolls by an
 * offset, and selects or deselects sections of one attribute, either singly or as a range from an
 * anchor point. Every method returns a plain Task with no result, so completion signals, section
 * data, counts and selection changes reach callers only through the events.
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
    public interface IWideViewService
    {
        Task SetShownRecordCount(InfoscapeKey infoscapeKey, int shownRecordCount);

        event Action<InfoscapeKey> ShownRecordCountSet;
        
        Task Scroll(InfoscapeKey infoscapeKey, int scrollOffset);

        event Action<InfoscapeKey> ScrollingFinished;

        event Action<InfoscapeKey, int> ValueCount;

        event Action<InfoscapeKey, IEnumerable<SectionCollectionDto>> Sections;

        event Action<InfoscapeKey, IEnumerable<AnimatedSectionCollectionDto>> AnimatedSections;

        Task ClearSelection(InfoscapeKey infoscapeKey);

        Task SelectSection(
            InfoscapeKey infoscapeKey,
            AttributeKey attributeKey,
            int sectionIndex);

        /// <summary>
        /// Only the end section index is passed. The start is an anchor point that this signature
        /// does not carry, so the range depends on state kept between calls.
        /// </summary>
        Task SelectSectionsFromAnchorPoint(
            InfoscapeKey infoscapeKey,
            AttributeKey attributeKey,
            int toSectionIndex);

        Task DeselectSection(
            InfoscapeKey infoscapeKey,
            AttributeKey attributeKey,
            int sectionIndex);

        Task DeselectSectionsFromAnchorPoint(
            InfoscapeKey infoscapeKey,
            AttributeKey attributeKey,
            int toSectionIndex);

        event Action<InfoscapeKey> SelectionCleared;

        /// <summary>
        /// Carries the attribute, a sequence of section indexes and a bool, so a single event can
        /// report several sections at once.
        /// </summary>
        event Action<InfoscapeKey, AttributeKey, IEnumerable<int>, bool> SectionsSelected;

        event Action<InfoscapeKey, AttributeKey, bool> ValueSelectionChanged;

        event Action<InfoscapeKey, int> ScrollValueChanged;
    }
}
