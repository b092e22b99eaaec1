using JalvoNix.Infrastructure.Common;
using System.Text;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
  /// <summary>
  /// Request that initializes a chart view with the given layout object.
  /// </summary>
  public class IChartService_InitializeLayoutRequest : Request
  {
    /// <summary>
    ///   Gets or sets the chart view key.
    /// </summary>
    public ChartViewKey ChartViewKey { get; set; }

    /// <summary>
    ///   Gets or sets the chart layout.
    /// </summary>
    public ChartLayoutDto ChartLayoutDto { get; set; }

    /// <summary>
    ///   Returns a string that represents the current object.
    /// </summary>
    /// <returns>
    ///   A string that represents the current object.
    /// </returns>
    public override string ToString()
    {
      var stringBuilder = new StringBuilder();

      stringBuilder.Append("IChartService_InitializeLayoutRequest {");
      stringBuilder.Append(" ChartViewKey = ");
      stringBuilder.Append(ChartViewKey);
      stringBuilder.Append(",ChartLayoutDto = ");
      // The layout is logged through its own ToString. A null layout appends nothing.
      stringBuilder.Append(ChartLayoutDto);
      stringBuilder.Append("}");

      return (stringBuilder.ToString());
    }
  }
}
