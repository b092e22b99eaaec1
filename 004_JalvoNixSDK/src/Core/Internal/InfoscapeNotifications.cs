/*
 * Relays notifications from a shared SDK notification service to subscribers of one infoscape. It
 * drops any event whose key differs from the key given at construction. The constructor attaches
 * seven private handlers to the service. Each handler checks the key, converts the service's
 * arguments into an SDK notification info object and raises the matching public event. Dispose
 * detaches the same seven handlers.
 */
using System;
using System.Collections.Generic;
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.DataObjects;
using JalvoNix.Infrastructure.Services;
using JalvoNix.SDK.Core.Notifications;
using ZoomType = JalvoNix.Infrastructure.DataObjects.ZoomType;

namespace JalvoNix.SDK.Core.Internal
{
    public class InfoscapeNotifications : IInfoscapeNotifications, IDisposable
    {
        /// <summary>
        /// Only service events whose key compares equal to this one under the != operator are
        /// forwarded.
        /// </summary>
        private readonly InfoscapeKey _infoscapeKey;
        private readonly ISDKNotificationService _sdkNotificationService;

        public InfoscapeNotifications(InfoscapeKey infoscapeKey, ISDKNotificationService sdkNotificationService)
        {
            _infoscapeKey = infoscapeKey;
            _sdkNotificationService = sdkNotificationService;

            // Events can arrive as soon as the constructor returns. Until Dispose runs, the
            // service holds these delegates, so this instance stays reachable and keeps
            // forwarding.
            _sdkNotificationService.AttributeRestrictionStatesChanged += OnAttributeRestrictionStatesChanged;
            _sdkNotificationService.Zoomed += OnZoomed;
            _sdkNotificationService.Resetted += OnReset;
            _sdkNotificationService.SelectionChanged += OnSelectionChanged;
            _sdkNotificationService.Warning += OnWarning;
            _sdkNotificationService.Error += OnError;
            _sdkNotificationService.AttributeSelectionChanged += OnAttributeSelectionChanged;
        }

        /// <summary>
        /// Each event starts with an empty handler, so the handlers below can invoke it without a
        /// null check even when nobody has subscribed. Outside code cannot remove that initial
        /// delegate.
        /// </summary>
        public event Action<ZoomNotificationInfo> Zoomed = param0 => { };

        public event Action<SelectionNotificationInfo> SelectionChanged = param0 => { };

        public event Action<ResetNotificationInfo> Reset = param0 => { };

        public event Action<WarningNotificationInfo> Warning = param0 => { };

        public event Action<ErrorNotificationInfo> Error = param0 => { };

        public event Action<ZoomStateChangedNotificationInfo> AttributeZoomStateChanged = param0 => { };

        public event Action<AttributeSelectionNotificationInfo> AttributeSelectionChanged = param0 => { };

        private void OnZoomed(InfoscapeKey infoscapeKey, ZoomType zoomType)
        {
            if (infoscapeKey != _infoscapeKey)
                return;

            Core.Notifications.ZoomType sdkZoomType;

            // Maps the infrastructure zoom type onto the SDK enum member by member. Any other
            // value throws NotSupportedException inside the service's raising of Zoomed.
            switch (zoomType)
            {
                case ZoomType.ZoomIn:
                    sdkZoomType = Core.Notifications.ZoomType.ZoomIn;
                    break;
                case ZoomType.ZoomOut:
                    sdkZoomType = Core.Notifications.ZoomType.ZoomOut;
                    break;
                case ZoomType.ZoomExclude:
                    sdkZoomType = Core.Notifications.ZoomType.ZoomExclude;
                    break;
                default:
                    throw new NotSupportedException("Unknown ZoomType");
            }

            Zoomed(new ZoomNotificationInfo
            {
                ZoomType = sdkZoomType
            });
        }

        private void OnReset(InfoscapeKey infoscapeKey)
        {
            if (infoscapeKey != _infoscapeKey)
                return;

            Reset(new ResetNotificationInfo());
        }

        private void OnSelectionChanged(InfoscapeKey infoscapeKey)
        {
            if (infoscapeKey != _infoscapeKey)
                return;

            SelectionChanged(new SelectionNotificationInfo());
        }

        private void OnAttributeRestrictionStatesChanged(
                                InfoscapeKey infoscapeKey,
                                IEnumerable<AttributeRestrictionStateDto> restrictionStates)
        {
            if (infoscapeKey != _infoscapeKey)
                return;

            // Raises one AttributeZoomStateChanged per entry, in sequence order. For example,
            // three restriction states yield three events, while an empty sequence yields none.
            foreach (var restrictionState in restrictionStates)
            {
                var zoomStateChangedNotificationInfo = new ZoomStateChangedNotificationInfo
                {
                    AttributeKey = restrictionState.AttributeKey,
                    ZoomState = restrictionState.AttributeRestrictionState.ToZoomState()
                };

                AttributeZoomStateChanged(zoomStateChangedNotificationInfo);
            }
        }

        /// <summary>
        /// Warning and Error both pass the service's message unchanged into their notification
        /// info.
        /// </summary>
        private void OnWarning(InfoscapeKey infoscapeKey, string message)
        {
            if (infoscapeKey != _infoscapeKey)
                return;

            Warning(new WarningNotificationInfo(message));
        }

        private void OnError(InfoscapeKey infoscapeKey, string message)
        {
            if (infoscapeKey != _infoscapeKey)
                return;

            Error(new ErrorNotificationInfo(message));
        }

        private void OnAttributeSelectionChanged(InfoscapeKey infoscapeKey, IEnumerable<AttributeKey> attributeKeys)
        {
            if (infoscapeKey != _infoscapeKey)
                return;

            // Unlike the other notifications, this one also carries the infoscape key alongside
            // the selected attribute keys.
            AttributeSelectionChanged(new AttributeSelectionNotificationInfo
            {
                InfoscapeKey = infoscapeKey,
                SelectedAttributes = attributeKeys
            });
        }

        /// <summary>
        /// Public subscribers stay attached to this instance's events, but once the service
        /// handlers are removed nothing raises those events again.
        /// </summary>
        public void Dispose()
        {
            _sdkNotificationService.Zoomed -= OnZoomed;
            _sdkNotificationService.Resetted -= OnReset;
            _sdkNotificationService.SelectionChanged -= OnSelectionChanged;
            _sdkNotificationService.AttributeRestrictionStatesChanged -= OnAttributeRestrictionStatesChanged;
            _sdkNotificationService.Warning -= OnWarning;
            _sdkNotificationService.Error -= OnError;
            _sdkNotificationService.AttributeSelectionChanged -= OnAttributeSelectionChanged;
        }
    }
}
