using System.Text;
using JalvoNix.Infrastructure.Common;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
  /// <summary>
  /// Bus message for a plain text search in one infoscape. The options and the case flag are
  /// carried as given and are not checked here.
  /// </summary>
  public class ISDKSearchService_SearchMessage : Message
  {
    /// <summary>
    ///   Gets or sets the infoscape key.
    /// </summary>
    public InfoscapeKey InfoscapeKey { get; set; }

    /// <summary>
    ///   Gets or sets the search text.
    /// </summary>
    public string SearchText { get; set; }

    /// <summary>
    ///   Gets or sets the search option.
    /// </summary>
    public SearchOptions SearchOptions { get; set; }

    /// <summary>
    ///   Gets or sets the ignore case flag.
    /// </summary>
    public bool IgnoreCase { get; set; }

    /// <summary>
    ///   Returns a string that represents the current object.
    /// </summary>
    /// <returns>
    ///   A string that represents the current object.
    /// </returns>
    public override string ToString()
    {
      var stringBuilder = new StringBuilder();

      stringBuilder.Append("ISDKSearchService_SearchMessage { ");
      stringBuilder.Append("InfoscapeKey = ");
      stringBuilder.Append(InfoscapeKey);
      stringBuilder.Append(", SearchText = ");
      // A null or empty SearchText appends nothing, so both cases produce the same log text.
      stringBuilder.Append(SearchText);
      stringBuilder.Append(", SearchOptions = ");
      stringBuilder.Append(SearchOptions);
      stringBuilder.Append(", IgnoreCase = ");
      // Append(bool) writes "True" or "False". For example, IgnoreCase = true shows as "IgnoreCase
      // = True".
      stringBuilder.Append(IgnoreCase);
      stringBuilder.Append(" }");

      return (stringBuilder.ToString());
    }
  }
}
