using System;
using System.Runtime.InteropServices;


namespace JalvoNix.SDK.Core.Notifications
{
    /// <summary>
    /// An infoscape notifies users about important changes via events. 
    /// Whenever changes occur, the opportunity to submit notifications will arise.
    /// </summary>
    [ComVisible(true)]
    public interface IInfoscapeNotifications
    {

        /// <summary>
        /// This event is called when the 'zoom out' or 'zoom exclude' operation took place.
        /// </summary>
        event Action<ZoomNotificationInfo> Zoomed;

        /// <summary>
        /// This event is called when the selection state of an infoscape has changed.
        /// </summary>
        event Action<SelectionNotificationInfo> SelectionChanged;

        /// <summary>
        /// This event is called when the infoscape was reset.
        /// </summary>
        event Action<ResetNotificationInfo> Reset;

        /// <summary>
        /// This event is called when a warning was thrown during a costly operation
        /// (for e.g when a spezial order had to be disabled for an attribute)
        /// </summary>
        event Action<WarningNotificationInfo> Warning;

        /// <summary>
        /// This event is called when an error was encountered during a costly operation
        /// </summary>
        event Action<ErrorNotificationInfo> Error;

        /// <summary>
        /// This event is called when an attribute was zoomed and the change has persisted in server.
        /// </summary>
        event Action<ZoomStateChangedNotificationInfo> AttributeZoomStateChanged;

        /// <summary>
        /// Raised when the selection state of a single attribute changes, as distinct from
        /// SelectionChanged, which covers the whole infoscape.
        /// </summary>
        event Action<AttributeSelectionNotificationInfo> AttributeSelectionChanged;
    }

    /// <summary>
    /// The Zoomed event documents only ZoomOut and ZoomExclude operations, yet ZoomIn is also
    /// listed here.
    /// </summary>
    [ComVisible(true)]
    public enum ZoomType
    {
        /// <summary>
        /// The declaration order sets the underlying values 0, 1 and 2. Because the enum is
        /// ComVisible, COM clients may depend on those numbers, so new members belong at the end.
        /// </summary>
        ZoomIn,
        ZoomOut,
        ZoomExclude
    }
}
