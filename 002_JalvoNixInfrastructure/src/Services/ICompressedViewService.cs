/*
 * Declares section-based views of an infoscape: capping how many sections are shown, clearing the
 * selection, and selecting or deselecting sections either one at a time by index or as a range
 * ending at toSectionIndex. No method returns data; sections, animated sections, numeric factors
 * and selection updates arrive through events, each led by the InfoscapeKey.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using JalvoNix.Attributes;
using JalvoNix.Infrastructure.Common;
using System;
using JalvoNix.Infrastructure.DataObjects;

namespace JalvoNix.Infrastructure.Services
{
   [FunctionUnit]
   [Lifetime(Lifetime.Session)]
   public interface ICompressedViewService
   {
      Task SetMaxSectionCount(InfoscapeKey infoscapeKey, int maxSectionCount);
      Task ClearSelection(InfoscapeKey infoscapeKey);
      Task SelectSection(InfoscapeKey infoscapeKey, AttributeKey attributeKey, int sectionIndex);
      /// <summary>
      /// Only the end index is passed; the other end of the range is not a parameter, so it depends
      /// on state behind this interface.
      /// </summary>
      Task SelectSectionsFromAnchorPoint(InfoscapeKey infoscapeKey, AttributeKey attributeKey, int toSectionIndex);
      Task DeselectSection(InfoscapeKey infoscapeKey, AttributeKey attributeKey, int sectionIndex);
      Task DeselectSectionsFromAnchorPoint(InfoscapeKey infoscapeKey, AttributeKey attributeKey, int toSectionIndex);

      event Action<InfoscapeKey> MaxSectionCountSet;
      event Action<InfoscapeKey, IEnumerable<CombinedSectionCollectionDto>> Sections;
      event Action<InfoscapeKey, IEnumerable<AnimatedSectionCollectionDto>> AnimatedSections;
      event Action<InfoscapeKey, AttributeKey, IEnumerable<double>, bool> NumericValueFactors;
      event Action<InfoscapeKey> SelectionCleared;
      event Action<InfoscapeKey, AttributeKey, IEnumerable<int>, bool> SectionsSelected;
      event Action<InfoscapeKey, AttributeKey, bool> ValueSelectionChanged;
  }
}
