/*
 * Session-scoped source of catalog entries, returned asynchronously as a sequence of TableDto
 * objects.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using JalvoNix.Attributes;
using JalvoNix.Infrastructure.DataObjects;

namespace JalvoNix.Infrastructure.Services
{
   [FunctionUnit]
   [Lifetime(Lifetime.Session)]
   public interface ICatalogService
   {
      Task<IEnumerable<TableDto>> GetCatalogItems();
   }
}
