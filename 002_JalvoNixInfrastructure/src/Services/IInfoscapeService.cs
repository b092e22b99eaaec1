/*
 * Declares infoscape-level actions: switching the view type and creating or removing value lists
 * and chart views. The create methods return the keys that the matching remove calls take, and a
 * ChartViewKey also addresses IChartService calls.
 */
using System;
using System.Threading.Tasks;
using JalvoNix.Attributes;
using JalvoNix.Infrastructure.Common;

namespace JalvoNix.Infrastructure.Services
{
   [FunctionUnit]
   [Lifetime(Lifetime.Session)]
   public interface IInfoscapeService
   {
      Task SwitchView(InfoscapeKey infoscapeKey, ViewType viewType);
      Task<ValueListKey> CreateValueList(InfoscapeKey infoscapeKey,AttributeKey attributeKey, string referenceGuid);
      Task RemoveValueList(ValueListKey valueListKey);
      Task<ChartViewKey> CreateChartView(InfoscapeKey infoscapeKey, System.Collections.Generic.IEnumerable<AttributeKey> attributes);
      Task RemoveChartView(ChartViewKey chartViewKey);
    
      /// <summary>
      /// Every event here names only the infoscape; InfoscapeViewSwitched alone adds detail, the
      /// new ViewType.
      /// </summary>
      event Action<InfoscapeKey, ViewType> InfoscapeViewSwitched;
      event Action<InfoscapeKey> ZoomCompleted;
      event Action<InfoscapeKey> ResetCompleted;
      event Action<InfoscapeKey> SelectionCompleted;
      event Action<InfoscapeKey> SwitchViewCompleted;
   }
}
