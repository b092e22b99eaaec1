using System.Text;
using JalvoNix.Infrastructure.Common;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
  /// <summary>
  /// Bus message that asks to reset the infoscape named by InfoscapeKey. It carries no further
  /// options.
  /// </summary>
  public class IZoomService_ResetMessage : Message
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

      stringBuilder.Append("IZoomService_ResetMessage { ");
      stringBuilder.Append("InfoscapeKey = ");
      // A null key yields "IZoomService_ResetMessage { InfoscapeKey =  }".
      stringBuilder.Append(InfoscapeKey);
      stringBuilder.Append(" }");

      return (stringBuilder.ToString());
    }
  }
}
