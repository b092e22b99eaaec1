using System.Collections.Generic;
using System.Runtime.InteropServices;
using JalvoNix.Infrastructure.Common;

namespace JalvoNix.SDK.Core.Notifications
{
    /// <summary>
    /// Passed with <see cref="IInfoscapeNotifications.Zoomed"/>: which zoom operation took place.
    /// </summary>
    [ComVisible(true)]
    public class ZoomNotificationInfo
    {
        public ZoomType ZoomType { get; internal set; }
    }

    /// <summary>
    /// Passed with <see cref="IInfoscapeNotifications.SelectionChanged"/>; the event itself is the news.
    /// </summary>
    [ComVisible(true)]
    public class SelectionNotificationInfo
    {
    }

    /// <summary>
    /// Passed with <see cref="IInfoscapeNotifications.Reset"/>; the event itself is the news.
    /// </summary>
    [ComVisible(true)]
    public class ResetNotificationInfo
    {
    }

    /// <summary>
    /// Passed with <see cref="IInfoscapeNotifications.Warning"/>: the server's warning text.
    /// </summary>
    [ComVisible(true)]
    public class WarningNotificationInfo
    {
        public WarningNotificationInfo(string message)
        {
            Message = message;
        }

        public string Message { get; private set; }
    }

    /// <summary>
    /// Passed with <see cref="IInfoscapeNotifications.Error"/>: the server's error text.
    /// </summary>
    [ComVisible(true)]
    public class ErrorNotificationInfo
    {
        public ErrorNotificationInfo(string message)
        {
            Message = message;
        }

        public string Message { get; private set; }
    }

    /// <summary>
    /// Passed with <see cref="IInfoscapeNotifications.AttributeZoomStateChanged"/>: one attribute and
    /// its new zoom state.
    /// </summary>
    [ComVisible(true)]
    public class ZoomStateChangedNotificationInfo
    {
        public AttributeKey AttributeKey { get; internal set; }
        public AttributeZoomState ZoomState { get; internal set; }
    }

    /// <summary>
    /// Passed with <see cref="IInfoscapeNotifications.AttributeSelectionChanged"/>: the infoscape and
    /// the attributes now selected in it.
    /// </summary>
    [ComVisible(true)]
    public class AttributeSelectionNotificationInfo
    {
        public InfoscapeKey InfoscapeKey { get; internal set; }
        public IEnumerable<AttributeKey> SelectedAttributes { get; internal set; }
    }
}
