using System.Text;
using JalvoNix.Infrastructure.Common;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
  /// <summary>
  /// Bus message that asks for a zoom out on a single attribute of one infoscape. Both keys are
  /// needed to name the target.
  /// </summary>
  public class IZoomService_ZoomOutOnAttributeMessage : Message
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
    ///   Returns a string that represents the current object.
    /// </summary>
    /// <returns>
    ///   A string that represents the current object.
    /// </returns>
    public override string ToString()
    {
      var stringBuilder = new StringBuilder();

      stringBuilder.Append("IZoomService_ZoomOutOnAttributeMessage { ");
      stringBuilder.Append("InfoscapeKey = ");
      // Each key goes through its own ToString. A null key adds nothing, so the label is followed
      // directly by the next separator.
      stringBuilder.Append(InfoscapeKey);
      stringBuilder.Append(", AttributeKey = ");
      stringBuilder.Append(AttributeKey);
      stringBuilder.Append(" }");

      return (stringBuilder.ToString());
    }
  }
}
