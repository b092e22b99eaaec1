/*
 * Adapts a layout service to the SDK's application interface: reading the main-window layout
 * fetches the service's DTO and copies it into SDK layout types, and writing copies SDK types into
 * a DTO that goes to the service. The injected service is shared by both calls. The two private
 * mappers mirror each other field by field, so a field added on one side must be added to both.
 */
using System.Threading.Tasks;
using JalvoNix.Infrastructure.DataObjects;
using JalvoNix.Infrastructure.Layout;
using JalvoNix.Infrastructure.Services;

namespace JalvoNix.SDK.Core
{
    public class Application : IApplication
    {
        private readonly ILayoutService _layoutService;

        public Application(ILayoutService layoutService)
        {
            _layoutService = layoutService;
        }

        public Task<MainWindowLayout> GetMainWindowLayout()
        {
            // Runs on a thread-pool task that blocks on the service's task through Result, so a
            // service failure surfaces as an AggregateException that faults the returned task. A
            // null nested layout in the DTO throws inside the mapper on that same task.
            return Task.Factory.StartNew(() => MainWindowLayoutFromDto(_layoutService.GetMainWindowLayout().Result));
        }

        public Task SetMainWindowLayout( MainWindowLayout mainWindowLayout )
        {
            // Mapping runs synchronously before the service is called, so a null argument or null
            // nested layout throws straight to the caller instead of through the returned task.
            return _layoutService.SetMainWindowLayout( MainWindowLayoutToDto( mainWindowLayout ) );
        }

        private MainWindowLayoutDto MainWindowLayoutToDto(MainWindowLayout mainWindowLayout)
        {
            return new MainWindowLayoutDto
            {
                WindowLayout = new WindowLayout()
                {
                    RelativeWindowPosition = new JalvoNix.Infrastructure.Layout.WindowPosition()
                    {
                        Left = mainWindowLayout.WindowLayout.RelativeWindowPosition.Left,
                        Top = mainWindowLayout.WindowLayout.RelativeWindowPosition.Top
                    },
                    RelativeWindowSize = new JalvoNix.Infrastructure.Layout.WindowSize()
                    {
                        Width = mainWindowLayout.WindowLayout.RelativeWindowSize.Width,
                        Height = mainWindowLayout.WindowLayout.RelativeWindowSize.Height
                    }
                },
                WindowState = mainWindowLayout.WindowState
            };
        }

        /// <summary>
        /// The reverse of MainWindowLayoutToDto: copies the infrastructure layout field by field
        /// into the SDK's layout types.
        /// </summary>
        private MainWindowLayout MainWindowLayoutFromDto(MainWindowLayoutDto mainWindowLayoutDto)
        {
            return new MainWindowLayout
            {
                WindowLayout = new RelativeWindowLayout()
                {
                    RelativeWindowPosition = new WindowPosition()
                    {
                        Left = mainWindowLayoutDto.WindowLayout.RelativeWindowPosition.Left,
                        Top = mainWindowLayoutDto.WindowLayout.RelativeWindowPosition.Top
                    },
                    RelativeWindowSize = new WindowSize()
                    {
                        Width = mainWindowLayoutDto.WindowLayout.RelativeWindowSize.Width,
                        Height = mainWindowLayoutDto.WindowLayout.RelativeWindowSize.Height
                    }
                },
                WindowState = mainWindowLayoutDto.WindowState
            };
        }
    }

}
