/*
 * Asks the SDK service to create an infoscape for a table, then wraps the returned key in an
 * Infoscape that carries the given parent table and the six services passed to the constructor.
 * Removal is passed straight to the service. The factory keeps no state beyond those services.
 */
using System.Threading.Tasks;
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.Services;

namespace JalvoNix.SDK.Core.Internal
{
    /// <summary>
    /// Opens infoscapes on the server and binds each to the services of one connection.
    /// </summary>
    public class InfoscapeFactory : IInfoscapeFactory
    {
        private readonly ISDKService _sdkService;
        private readonly ISDKSelectionService _sdkSelectionService;
        private readonly ISDKZoomService _sdkZoomService;
        private readonly ISDKExportService _sdkExportService;
        private readonly ISDKNotificationService _sdkNotificationService;
        private readonly ISDKSearchService _sdkSearchService;

        public InfoscapeFactory(ISDKService sdkService, ISDKSelectionService sdkSelectionService, ISDKZoomService sdkZoomService, ISDKExportService sdkExportService, ISDKNotificationService sdkNotificationService, ISDKSearchService sdkSearchService)
        {
            _sdkService = sdkService;
            _sdkSelectionService = sdkSelectionService;
            _sdkZoomService = sdkZoomService;
            _sdkExportService = sdkExportService;
            _sdkNotificationService = sdkNotificationService;
            _sdkSearchService = sdkSearchService;
        }

        public Task<IInfoscape<TRecord>> CreateInfoscape<TRecord>(TableKey tableKey, ISDKTable<TRecord> parentTable) where TRecord : new()
        {
            var t = _sdkService.CreateInfoscape(tableKey);
            // GetResult rethrows the creation's own exception, so a failed server call faults the
            // returned task and no Infoscape is built.
            return t.ContinueWith(task => (IInfoscape<TRecord>)new Infoscape<TRecord>(task.GetAwaiter().GetResult(), parentTable,
                _sdkService, _sdkSelectionService, _sdkZoomService, _sdkExportService, _sdkNotificationService, _sdkSearchService));
        }

        public Task RemoveInfoscape(InfoscapeKey infoscapeKey)
        {
            return _sdkService.RemoveInfoscape(infoscapeKey);
        }
    }
}
