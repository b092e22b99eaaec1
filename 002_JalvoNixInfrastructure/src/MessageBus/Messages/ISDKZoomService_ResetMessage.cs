using System.Text;
using JalvoNix.Infrastructure.Common;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
  /// <summary>
  /// Bus message that resets one infoscape. Its fields match IZoomService_ResetMessage, but the
  /// type name differs.
  /// </summary>
  public class ISDKZoomService_ResetMessage : Message
  {
    /// <summary>
    ///   Gets or sets the infoscape key.
    /// </summary>
    public InfoscapeKey InfoscapeKey { get; set; }

    /// <summary>
    ///   Returns a string that represents the current object.
    /// </summary>
    /// <returns>
    ///   A string that represents the current object.
    /// </returns>
    public override string ToString()
    {
      var stringBuilder = new StringBuilder();

      stringBuilder.Append("ISDKZoomService_ResetMessage { ");
      stringBuilder.Append("InfoscapeKey = ");
      // A null key appends nothing.
      stringBuilder.Append(InfoscapeKey);
      stringBuilder.Append(" }");

      return (stringBuilder.ToString());
    }
  }
}
