/*
 * Declares only events and no methods. They report changes to an infoscape's selection and
 * restriction descriptions, its attribute count, and its total and qualified record counts. Every
 * event passes the InfoscapeKey first, so one handler can tell which infoscape changed.
 */
using JalvoNix.Attributes;
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.DataObjects;
using System;

namespace JalvoNix.Infrastructure.Services
{
    [FunctionUnit]
    [Lifetime(Lifetime.PerInfoscape)]
    public interface ITableInfoService
    {
        event Action<InfoscapeKey, SelectionDescriptionInfo> SelectionDescriptionChanged;
        event Action<InfoscapeKey, RestrictionDescriptionInfo> RestrictionDescriptionChanged;        
        event Action<InfoscapeKey, int> AttributeCountChanged;
        event Action<InfoscapeKey, int> TotalRecordCountChanged;
        event Action<InfoscapeKey, int> QualifiedRecordCountChanged;
    }
}
