using System.Text;
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.Expressions;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
  /// <summary>
  /// Bus message with the same fields as the zoom-in message, used for the exclude zoom on one
  /// attribute and its condition.
  /// </summary>
  public class ISDKZoomService_ZoomExcludeMessage : Message
  {
    /// <summary>
    ///   Gets or sets the infoscape key.
    /// </summary>
    public InfoscapeKey InfoscapeKey { get; set; }

    /// <summary>
    ///   Gets or sets the attribute key.
    /// </summary>
    public AttributeKey AttributeKey { get; set; }

    /// <summary>
    ///   Gets or sets the condition.
    /// </summary>
    public ConditionDto Condition { get; set; }

    /// <summary>
    ///   Returns a string that represents the current object.
    /// </summary>
    /// <returns>
    ///   A string that represents the current object.
    /// </returns>
    public override string ToString()
    {
      var stringBuilder = new StringBuilder();

      stringBuilder.Append("ISDKZoomService_ZoomExcludeMessage { ");
      stringBuilder.Append("InfoscapeKey = ");
      stringBuilder.Append(InfoscapeKey);
      stringBuilder.Append(", AttributeKey = ");
      stringBuilder.Append(AttributeKey);
      stringBuilder.Append(", Condition = ");
      // The condition is logged through its own ToString. A null condition appends nothing.
      stringBuilder.Append(Condition);
      stringBuilder.Append(" }");

      return (stringBuilder.ToString());
    }
  }
}
