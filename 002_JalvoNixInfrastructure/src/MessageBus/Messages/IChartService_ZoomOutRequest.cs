using JalvoNix.Infrastructure.Common;
using System.Text;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
  /// <summary>
  /// Request that zooms a chart out on one attribute. Unlike zoom in, it carries no value indices.
  /// </summary>
  public class IChartService_ZoomOutRequest : Request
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
    ///   Returns a string that represents the current object.
    /// </summary>
    /// <returns>
    ///   A string that represents the current object.
    /// </returns>
    public override string ToString()
    {
      var stringBuilder = new StringBuilder();

      stringBuilder.Append("IChartService_ZoomOutRequest {");
      stringBuilder.Append(" ChartViewKey = ");
      stringBuilder.Append(ChartViewKey);
      stringBuilder.Append(",AttributeKey = ");
      // A null key appends nothing before the closing brace.
      stringBuilder.Append(AttributeKey);
      stringBuilder.Append("}");

      return (stringBuilder.ToString());
    }
  }
}
