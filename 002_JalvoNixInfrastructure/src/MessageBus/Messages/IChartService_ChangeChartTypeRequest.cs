using JalvoNix.Infrastructure.Common;
using System.Text;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
  /// <summary>
  /// Request that switches the chart view to ChartType.
  /// </summary>
  public class IChartService_ChangeChartTypeRequest : Request
  {
    /// <summary>
    ///   Gets or sets the chart view key.
    /// </summary>
    public ChartViewKey ChartViewKey { get; set; }

    /// <summary>
    ///   Gets or sets the chart type.
    /// </summary>
    public ChartType ChartType { get; set; }

    /// <summary>
    ///   Returns a string that represents the current object.
    /// </summary>
    /// <returns>
    ///   A string that represents the current object.
    /// </returns>
    public override string ToString()
    {
      var stringBuilder = new StringBuilder();

      stringBuilder.Append("IChartService_ChangeChartTypeRequest {");
      stringBuilder.Append(" ChartViewKey = ");
      stringBuilder.Append(ChartViewKey);
      stringBuilder.Append(",ChartType = ");
      // The ChartType value is written through its own ToString.
      stringBuilder.Append(ChartType);
      stringBuilder.Append("}");

      return (stringBuilder.ToString());
    }
  }
}
