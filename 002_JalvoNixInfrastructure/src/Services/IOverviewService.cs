/*
 * Declares section and selection work for an infoscape in which the Task methods return no data.
 * Callers receive sections, animated sections, numeric value factors and selection state by
 * subscribing to the events, each of which carries the InfoscapeKey it concerns.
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
    [Lifetime(Lifetime.Session)]
    public interface IOverviewService
    {
        Task SetMaxSectionCount(InfoscapeKey infoscapeKey, int maxSectionCount);

        event Action<InfoscapeKey> MaxSectionCountSet;

        event Action<InfoscapeKey, IEnumerable<CombinedSectionCollectionDto>> Sections;

        event Action<InfoscapeKey, IEnumerable<AnimatedSectionCollectionDto>> AnimatedSections;

        event Action<InfoscapeKey, AttributeKey, IEnumerable<double>, bool> NumericValueFactors;

        Task ClearSelection(InfoscapeKey infoscapeKey);

        /// <summary>
        /// Single-section calls take an explicit index, while the anchor-point variants below take
        /// only the end index; their start is not a parameter.
        /// </summary>
        Task SelectSection(InfoscapeKey infoscapeKey, AttributeKey attributeKey, int sectionIndex);

        Task SelectSectionsFromAnchorPoint(InfoscapeKey infoscapeKey, AttributeKey attributeKey, int toSectionIndex);

        Task DeselectSection(InfoscapeKey infoscapeKey, AttributeKey attributeKey, int sectionIndex);

        Task DeselectSectionsFromAnchorPoint(InfoscapeKey infoscapeKey, AttributeKey attributeKey, int toSectionIndex);

        event Action<InfoscapeKey> SelectionCleared;

        event Action<InfoscapeKey, AttributeKey, IEnumerable<int>, bool> SectionsSelected;

        event Action<InfoscapeKey, AttributeKey, bool> ValueSelectionChanged;
    }
}
