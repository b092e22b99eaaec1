/*
 * Declares chart operations addressed by ChartViewKey: initialization and layout, zooming into and
 * out of distinct values of an attribute, selecting values, switching chart type and formatting
 * axis tick values as text. Only GetFormattedAxisText returns data directly; titles, projected
 * values, frequencies and limit or zoom notices arrive through events.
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
   public interface IChartService
   {
      Task Initialize(ChartViewKey chartViewKey);
      Task InitializeLayout(ChartViewKey chartViewKey, ChartLayoutDto chartLayoutDto);
      Task ZoomIn(ChartViewKey chartViewKey, AttributeKey attributeKey, IList<int> distinctValueIndices);
      Task ZoomOut(ChartViewKey chartViewKey, AttributeKey attributeKey);
      Task SelectValues(ChartViewKey chartViewKey, AttributeKey attributeKey, IList<int> distinctValueIndices);
      Task ChangeChartType(ChartViewKey chartViewKey, ChartType chartType);
      Task<string> GetFormattedAxisText(ChartViewKey chartViewKey, AttributeKey attributeKey, double axisTickValue);

      event Action<ChartViewKey, string> ChartTitleChanged;
      event Action<ChartViewKey, IList<string>, IList<ChartDataDto[]>> ProjectionForChartValues;
      event Action<ChartViewKey, string, IList<ChartDataDto[]>> AttributeFrequencyValues;
      event Action<ChartViewKey> DataCountLimitReached;
      event Action<ChartViewKey> SelectionHasToBeCleared;
      event Action<ChartViewKey, bool> ZoomOutAllowedChanged;
      /// <summary>
      /// Keyed by InfoscapeKey, unlike the other events here, so handlers receive no indication of
      /// which chart view zoomed.
      /// </summary>
      event Action<InfoscapeKey> ZoomCompleted;
   }
}
