using System.Text;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
  /// <summary>
  /// Request with no fields, so its text form is a fixed string.
  /// </summary>
  public class ICatalogService_GetCatalogItemsRequest : Request
  {
    /// <summary>
    ///   Returns a string that represents the current object.
    /// </summary>
    /// <returns>
    ///   A string that represents the current object.
    /// </returns>
    public override string ToString()
    {
      var stringBuilder = new StringBuilder();

      // The builder always holds just this constant text.
      stringBuilder.Append("ICatalogService_GetCatalogItemsRequest { }");

      return (stringBuilder.ToString());
    }
  }
}
