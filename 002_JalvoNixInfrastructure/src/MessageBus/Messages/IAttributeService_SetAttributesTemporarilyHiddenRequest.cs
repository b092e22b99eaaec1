using JalvoNix.Infrastructure.Common;
using System.Collections.Generic;
using System.Text;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
  /// <summary>
  /// Request that hides the listed attributes temporarily when HideTemporarily is true, and makes
  /// them visible again when it is false.
  /// </summary>
  public class IAttributeService_SetAttributesTemporarilyHiddenRequest : Request
  {
    /// <summary>
    ///   Gets or sets the infoscape key.
    /// </summary>
    public InfoscapeKey InfoscapeKey { get; set; }

    /// <summary>
    ///   Gets or sets a collection of attribute keys that should be hidden temporarily or made visible.
    /// </summary>
    public IEnumerable<AttributeKey> Attributes { get; set; }

    /// <summary>
    ///   Gets or sets a flag indicating whether the attributes should be hidden temporarily or made visible
    /// </summary>
    public bool HideTemporarily { get; set; }

    /// <summary>
    ///   Returns a string that represents the current object.
    /// </summary>
    /// <returns>
    ///   A string that represents the current object.
    /// </returns>
    public override string ToString()
    {
      var stringBuilder = new StringBuilder();

      stringBuilder.Append("IAttributeService_SetAttributesTemporarilyHiddenRequest {");
      stringBuilder.Append(" InfoscapeKey = ");
      stringBuilder.Append(InfoscapeKey);
      stringBuilder.Append(",Attributes = ");
      // The collection is passed to Append(object), so its own ToString text is written and its
      // elements are not listed.
      stringBuilder.Append(Attributes);
      stringBuilder.Append(",HideTemporarily = ");
      // The flag is written as "True" or "False".
      stringBuilder.Append(HideTemporarily);
      stringBuilder.Append("}");

      return (stringBuilder.ToString());
    }
  }
}
