using System.Collections.Generic;
using System.Text;
using JalvoNix.Infrastructure.Common;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
  /// <summary>
  /// Bus message that zooms one infoscape out on a set of attributes at once.
  /// </summary>
  public class ISDKZoomService_ZoomOutMessage : Message
  {
    /// <summary>
    ///   Gets or sets the infoscape key.
    /// </summary>
    public InfoscapeKey InfoscapeKey { get; set; }

    /// <summary>
    ///   Gets or sets a collection of attribute keys the infoscape should be zoomed out.
    /// </summary>
    public IEnumerable<AttributeKey> AttributeKeys { get; set; }

    /// <summary>
    ///   Returns a string that represents the current object.
    /// </summary>
    /// <returns>
    ///   A string that represents the current object.
    /// </returns>
    public override string ToString()
    {
      var stringBuilder = new StringBuilder();

      stringBuilder.Append("ISDKZoomService_ZoomOutMessage { ");
      stringBuilder.Append("InfoscapeKey = ");
      stringBuilder.Append(InfoscapeKey);
      stringBuilder.Append(", AttributeKeys = ");
      // The collection is passed to Append(object), so its own ToString text is written and its
      // elements are not listed.
      stringBuilder.Append(AttributeKeys);
      stringBuilder.Append(" }");

      return (stringBuilder.ToString());
    }
  }
}
