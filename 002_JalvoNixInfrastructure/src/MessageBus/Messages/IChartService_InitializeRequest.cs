using JalvoNix.Infrastructure.Common;
using System.Text;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
  /// <summary>
  /// Request that initializes the chart view named by ChartViewKey.
  /// </summary>
  public class IChartService_InitializeRequest : Request
  {
    /// <summary>
    ///   Gets or sets the chart view key.
    /// </summary>
    public ChartViewKey ChartViewKey { get; set; }

    /// <summary>
    ///   Returns a string that represents the current object.
    /// </summary>
    /// <returns>
    ///   A string that represents the current object.
    /// </returns>
    public override string ToString()
    {
      var stringBuilder = new StringBuilder();

      stringBuilder.Append("IChartService_InitializeRequest { ChartViewKey = ");
      // A null key appends nothing, which gives "ChartViewKey = }".
      stringBuilder.Append(ChartViewKey);
      stringBuilder.Append("}");

      return (stringBuilder.ToString());
    }
  }
}
