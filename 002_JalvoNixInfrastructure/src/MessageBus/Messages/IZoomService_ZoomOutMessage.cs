using System.Text;
using JalvoNix.Infrastructure.Common;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
  /// <summary>
  /// Bus message that asks the client identified by InfoscapeKey to zoom out. The type name is
  /// written into ToString, so renaming the class should also update that text.
  /// </summary>
  public class IZoomService_ZoomOutMessage : Message
  {
    /// <summary>
    ///   Gets or sets the infoscape key of the client that should zoom out.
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

      stringBuilder.Append("IZoomService_ZoomOutMessage { ");
      stringBuilder.Append("InfoscapeKey = ");
      // A null key appends nothing, which leaves "InfoscapeKey = " with no value in the output.
      stringBuilder.Append(InfoscapeKey);
      stringBuilder.Append(" }");

      return (stringBuilder.ToString());
    }
  }
}
