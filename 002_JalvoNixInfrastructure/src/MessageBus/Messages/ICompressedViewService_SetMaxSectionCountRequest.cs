using JalvoNix.Infrastructure.Common;
using System.Text;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
  /// <summary>
  /// Request that sets the maximum number of sections for the compressed view of one infoscape. No
  /// range check on the number is made here.
  /// </summary>
  public class ICompressedViewService_SetMaxSectionCountRequest : Request
  {
    /// <summary>
    ///   Gets or sets the infoscape key.
    /// </summary>
    public InfoscapeKey InfoscapeKey { get; set; }

    /// <summary>
    ///   Gets or sets the maximum number of sections.
    /// </summary>
    public int MaxSectionCount { get; set; }

    /// <summary>
    ///   Returns a string that represents the current object.
    /// </summary>
    /// <returns>
    ///   A string that represents the current object.
    /// </returns>
    public override string ToString()
    {
      var stringBuilder = new StringBuilder();

      stringBuilder.Append("ICompressedViewService_SetMaxSectionCountRequest {");
      stringBuilder.Append(" InfoscapeKey = ");
      stringBuilder.Append(InfoscapeKey);
      stringBuilder.Append(",MaxSectionCount = ");
      // The int is written in the current culture's format.
      stringBuilder.Append(MaxSectionCount);
      stringBuilder.Append("}");

      return (stringBuilder.ToString());
    }
  }
}
