/*
 * Plain enum with implicit values Read=0, Create=1, Delete=2, Edit=3.
 */
namespace JalvoNix.Infrastructure.Security
{
   public enum TablePermission
   {
      Read,
      Create,
      Delete,
      Edit,
   }
}
