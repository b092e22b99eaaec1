using JalvoNix.Infrastructure.Common;
using System.Text;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
  /// <summary>
  /// Request that clears the compressed view selection of the infoscape named by InfoscapeKey.
  /// </summary>
  public class ICompressedViewService_ClearSelectionRequest : Request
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

      stringBuilder.Append("ICompressedViewService_ClearSelectionRequest { InfoscapeKey = ");
      // A null key appends nothing before the closing brace.
      stringBuilder.Append(InfoscapeKey);
      stringBuilder.Append("}");

      return (stringBuilder.ToString());
    }
  }
}
