using System.Text;
using JalvoNix.Infrastructure.Common;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
  /// <summary>
  /// Bus message for a search by regular expression. The pattern is held as a plain string and is
  /// not parsed or validated in this type.
  /// </summary>
  public class ISDKSearchService_SearchWithRegExMessage : Message
  {
    /// <summary>
    ///   Gets or sets the infoscape key.
    /// </summary>
    public InfoscapeKey InfoscapeKey { get; set; }

    /// <summary>
    ///   Gets or sets the regular expression.
    /// </summary>
    public string Regex { get; set; }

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

      stringBuilder.Append("ISDKSearchService_SearchWithRegExMessage { ");
      stringBuilder.Append("InfoscapeKey = ");
      stringBuilder.Append(InfoscapeKey);
      stringBuilder.Append(", Regex = ");
      // The pattern is logged as written, without escaping. Braces or commas in it can look like
      // field separators in the log text.
      stringBuilder.Append(Regex);
      stringBuilder.Append(", SearchOptions = ");
      stringBuilder.Append(SearchOptions);
      stringBuilder.Append(", IgnoreCase = ");
      // Append(bool) writes "True" or "False".
      stringBuilder.Append(IgnoreCase);
      stringBuilder.Append(" }");

      return (stringBuilder.ToString());
    }
  }
}
