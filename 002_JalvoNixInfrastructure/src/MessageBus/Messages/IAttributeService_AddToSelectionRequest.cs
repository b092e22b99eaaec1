using JalvoNix.Infrastructure.Common;
using System.Text;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
  /// <summary>
  /// Request that adds one attribute to the current selection of the infoscape.
  /// </summary>
  public class IAttributeService_AddToSelectionRequest : Request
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

      stringBuilder.Append("IAttributeService_AddToSelectionRequest {");
      stringBuilder.Append(" InfoscapeKey = ");
      stringBuilder.Append(InfoscapeKey);
      stringBuilder.Append(",AttributeKey = ");
      // A null key appends nothing before the closing brace.
      stringBuilder.Append(AttributeKey);
      stringBuilder.Append("}");

      return (stringBuilder.ToString());
    }
  }
}
