using JalvoNix.Infrastructure.Common;
using System.Collections.Generic;
using System.Text;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
  /// <summary>
  /// Request that selects the listed distinct values of an attribute in a chart view. Its fields
  /// match IChartService_ZoomInRequest.
  /// </summary>
  public class IChartService_SelectValuesRequest : Request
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
    ///   Gets or sets the distinct value indices.
    /// </summary>
    public IList<int> DistinctValueIndices { get; set; }

    /// <summary>
    ///   Returns a string that represents the current object.
    /// </summary>
    /// <returns>
    ///   A string that represents the current object.
    /// </returns>
    public override string ToString()
    {
      var stringBuilder = new StringBuilder();

      stringBuilder.Append("IChartService_SelectValuesRequest {");
      stringBuilder.Append(" ChartViewKey = ");
      stringBuilder.Append(ChartViewKey);
      stringBuilder.Append(",AttributeKey = ");
      stringBuilder.Append(AttributeKey);
      stringBuilder.Append(",DistinctValueIndices = ");
      // The list is passed to Append(object), so its own ToString text is written and the index
      // values are not listed.
      stringBuilder.Append(DistinctValueIndices);
      stringBuilder.Append("}");

      return (stringBuilder.ToString());
    }
  }
}
