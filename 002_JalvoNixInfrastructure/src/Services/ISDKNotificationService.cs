/*
 * Declares events only, each carrying the InfoscapeKey it concerns, through which SDK callers hear
 * about selection, zoom, reset, warnings, errors, and attribute restriction or selection changes;
 * it has no methods to raise them.
 */
using System;
using System.Collections.Generic;

using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.DataObjects;

namespace JalvoNix.Infrastructure.Services
{
    public interface ISDKNotificationService
    {
        event Action<InfoscapeKey> SelectionChanged;

        event Action<InfoscapeKey, ZoomType> Zoomed;

        event Action<InfoscapeKey> Resetted;

        event Action<InfoscapeKey, string> Warning;

        event Action<InfoscapeKey, string> Error;

        event Action<InfoscapeKey, IList<AttributeRestrictionStateDto>> AttributeRestrictionStatesChanged;

        event Action<InfoscapeKey, IList<AttributeKey>> AttributeSelectionChanged;
    }
}
