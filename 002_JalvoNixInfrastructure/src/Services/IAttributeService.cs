/*
 * Declares attribute operations scoped to one infoscape: setting which run of attributes is in
 * view, hiding attributes temporarily, expanding attribute groups and building an attribute
 * selection. Apart from IsAttributeGroupExpanded, every method returns a plain task with no
 * result, and each event passes the InfoscapeKey as its first argument so handlers can tell which
 * infoscape changed.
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
   public interface IAttributeService
   {
      Task SetViewport(InfoscapeKey infoscapeKey, AttributeKey firstAttribute, int attributesCount);
      /// <summary>
      /// The single bool applies to every key in the sequence, so hiding some attributes and
      /// showing others needs separate calls.
      /// </summary>
      Task SetAttributesTemporarilyHidden(InfoscapeKey infoscapeKey, IEnumerable<AttributeKey> attributes, bool hideTemporarily);
      Task SetAttributeGroupsExpanded(InfoscapeKey infoscapeKey, IEnumerable<AttributeKey> attributeGroups, bool expand);
      Task StartSelection(InfoscapeKey infoscapeKey, AttributeKey attributeKey);
      Task AddToSelection(InfoscapeKey infoscapeKey, AttributeKey attributeKey);
      Task ExtendSelectionFromAnchor(InfoscapeKey infoscapeKey, AttributeKey attributeKey);
      Task<bool> IsAttributeGroupExpanded(InfoscapeKey infoscapeKey, AttributeKey attributeKey);
      event Action<InfoscapeKey, IList<AttributeRestrictionStateDto>> RestrictionStatesChanged;
      event Action<InfoscapeKey, IList<AttributeIsOutdatedStateDto>> IsOutdatedChanged;
      event Action<InfoscapeKey, IList<AttributeKey>> AttributeSelectionChanged;
      event Action<InfoscapeKey, IList<AttributeKey>> VisibleAttributesChanged;
      event Action<InfoscapeKey, AttributeKey, bool> TemporarilyHiddenChanged;
      event Action<InfoscapeKey, AttributeKey, bool> ExpandedChanged;
   }
}
