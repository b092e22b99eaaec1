using JalvoNix.Infrastructure.Common;
using System.Collections.Generic;
using System.Text;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
  /// <summary>
  /// Request that expands the listed attribute groups when Expand is true, or collapses them when
  /// it is false. The whole list gets the same flag.
  /// </summary>
  public class IAttributeService_SetAttributeGroupsExpandedRequest : Request
  {
    /// <summary>
    ///   Gets or sets the infoscape key.
    /// </summary>
    public InfoscapeKey InfoscapeKey { get; set; }

    /// <summary>
    ///   Gets or sets the collection of attribute keys of the attribute groups that should be expanded or collapsed.
    /// </summary>
    public IEnumerable<AttributeKey> AttributeGroups { get; set; }

    /// <summary>
    ///   Gets or sets a flag indicating whether the specified attribute groups should be expanded (true) or collapsed (false).
    /// </summary>
    public bool Expand { get; set; }

    /// <summary>
    ///   Returns a string that represents the current object.
    /// </summary>
    /// <returns>
    ///   A string that represents the current object.
    /// </returns>
    public override string ToString()
    {
      var stringBuilder = new StringBuilder();

      stringBuilder.Append("IAttributeService_SetAttributeGroupsExpandedRequest {");
      stringBuilder.Append(" InfoscapeKey = ");
      stringBuilder.Append(InfoscapeKey);
      stringBuilder.Append(",AttributeGroups = ");
      // The collection is passed to Append(object), so its own ToString text is written and its
      // elements are not listed.
      stringBuilder.Append(AttributeGroups);
      stringBuilder.Append(",Expand = ");
      // The flag is written as "True" or "False".
      stringBuilder.Append(Expand);
      stringBuilder.Append("}");

      return (stringBuilder.ToString());
    }
  }
}
