using JalvoNix.Infrastructure.Common;
using System.Text;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
  /// <summary>
  /// Request for the display text of one axis tick value of an attribute in a chart view.
  /// </summary>
  public class IChartService_GetFormattedAxisTextRequest : Request
  {
    /// <summary>
    ///   Gets or sets the chart view key.
    /// </summary>
    public ChartViewKey ChartViewKey { get; set; }

    /// <summary>
    ///   Gets or sets the attribute key.
    /// </summary>
    public AttributeKey AttributeKey { get; set; }

    /// <summary>
    ///   Gets or sets the value.
    /// </summary>
    public double AxisTickValue { get; set; }

    /// <summary>
    ///   Returns a string that represents the current object.
    /// </summary>
    /// <returns>
    ///   A string that represents the current object.
    /// </returns>
    public override string ToString()
    {
      var stringBuilder = new StringBuilder();

      stringBuilder.Append("IChartService_GetFormattedAxisTextRequest {");
      stringBuilder.Append(" ChartViewKey = ");
      stringBuilder.Append(ChartViewKey);
      stringBuilder.Append(",AttributeKey = ");
      stringBuilder.Append(AttributeKey);
      stringBuilder.Append(",AxisTickValue = ");
      // The double is written in the current culture's format, so 1.5 shows as "1,5" under a
      // culture that uses a decimal comma.
      stringBuilder.Append(AxisTickValue);
      stringBuilder.Append("}");

      return (stringBuilder.ToString());
    }
  }
}
