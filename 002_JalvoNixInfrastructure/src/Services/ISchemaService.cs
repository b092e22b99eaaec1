/*
 * Declares one asynchronous lookup of a table's attributes by TableKey, with the same signature as
 * ISDKService.GetAttributes, under the FunctionUnit and per-infoscape Lifetime attributes.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using JalvoNix.Attributes;
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.DataObjects;

namespace JalvoNix.Infrastructure.Services
{
    [FunctionUnit]
    [Lifetime(Lifetime.PerInfoscape)]
    public interface ISchemaService
    {
        Task<IEnumerable<AttributeDto>> GetAttributes(TableKey tableKey);                
    }
}
