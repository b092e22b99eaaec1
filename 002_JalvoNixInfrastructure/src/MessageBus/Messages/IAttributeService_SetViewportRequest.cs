using JalvoNix.Infrastructure.Common;
using System.Text;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
  /// <summary>
  /// Request that sets the attribute viewport, given as a first attribute plus a count of
  /// attributes. No range check on the count is made here.
  /// </summary>
  public class IAttributeService_SetViewportRequest : Request
  {
    /// <summary>
    ///   Gets or sets the infoscape key.
    /// </summary>
    public InfoscapeKey InfoscapeKey { get; set; }

    /// <summary>
    ///   Gets or sets the attribute key of the first attribute in the viewport.
    /// </summary>
    public AttributeKey FirstAttribute { get; set; }

    /// <summary>
    ///   Gets or sets the number of attributes that may be contained in the viewport.
    /// </summary>
    public int AttributesCount { get; set; }

    /// <summary>
    ///   Returns a string that represents the current object.
    /// </summary>
    /// <returns>
    ///   A string that represents the current object.
    /// </returns>
    public override string ToString()
    {
      var stringBuilder = new StringBuilder();

      stringBuilder.Append("IAttributeService_SetViewportRequest {");
      // The separators here have no space after the comma, unlike the messages above, so log
      // patterns differ between the two groups.
      stringBuilder.Append(" InfoscapeKey = ");
      stringBuilder.Append(InfoscapeKey);
      stringBuilder.Append(",FirstAttribute = ");
      stringBuilder.Append(FirstAttribute);
      stringBuilder.Append(",AttributesCount = ");
      // The int is written in the current culture's format.
      stringBuilder.Append(AttributesCount);
      stringBuilder.Append("}");

      return (stringBuilder.ToString());
    }
  }
}
