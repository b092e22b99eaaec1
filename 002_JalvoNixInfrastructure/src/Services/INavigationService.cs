/*
 * Moves an infoscape's navigation forward or back by a step count and reports history changes and
 * completion through events, each keyed by InfoscapeKey.
 */
using System;

using JalvoNix.Attributes;
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.DataObjects;

namespace JalvoNix.Infrastructure.Services
{
    [FunctionUnit]
    [Lifetime(Lifetime.Session)]
    public interface INavigationService
    {
        /// <summary>
        /// The step defaults to one when the caller omits it.
        /// </summary>
        void NavigateForward(InfoscapeKey infoscapeKey, int step = 1);

        void NavigateBack(InfoscapeKey infoscapeKey, int step = 1);

        event Action<InfoscapeKey, NavigationHistoryDto> ForwardHistoryChanged;

        event Action<InfoscapeKey, NavigationHistoryDto> BackwardHistoryChanged;

        event Action<InfoscapeKey> NavigationCompleted;
    }
}
