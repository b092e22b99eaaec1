/*
 * An empty class with no members or behaviour of its own.
 */
namespace JalvoNix.Infrastructure
{
  public class JalvoNix_Infrastructure_Contracts_Marker
  {
  }
}
