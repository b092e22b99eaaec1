using System;
using System.Windows.Forms;

using JalvoNix.Desktop.LicenseManager.Services;


namespace JalvoNix.Desktop.LicenseManager.Core
{
    /// <summary>
    /// Represents a system timer that raises events every second and whenever the minute of the current time changes.
    /// </summary>
    internal class SystemTimer : ITimer, IDisposable
    {
        private readonly Func<DateTime> _getNow;
        private readonly Timer _timer;

        private int? _minute;

        /// <summary>
        /// Initializes a new instance of the <see cref="SystemTimer"/> class.
        /// </summary>
        public SystemTimer(Func<DateTime> getNow)
        {
            _getNow = getNow;
            // A Windows Forms timer ticks on the UI thread, so handlers may touch controls but a
            // slow handler delays the next tick.
            _timer = new Timer() { Interval = 1000 };
            _timer.Tick += _timer_Tick;
            _timer.Start();
        }

        /// <summary>
        /// Raised every second.
        /// </summary>
        public event EventHandler SecondElapsed;

        /// <summary>
        /// Raised when the minute of the current time changes.
        /// </summary>
        public event EventHandler MinuteElapsed;

        private void _timer_Tick(object sender, EventArgs e)
        {
            SecondElapsed?.Invoke(this, EventArgs.Empty);

            // Only the minute field is compared, so a change from 10:05 to 11:05 between ticks
            // would go unnoticed; with one-second ticks this cannot happen.
            int minute = _getNow().Minute;
            // On the first tick _minute is null, so MinuteElapsed fires once right away to let
            // listeners initialize.
            if (!_minute.HasValue || minute != _minute.Value)
            {
                _minute = minute;
                MinuteElapsed?.Invoke(this, EventArgs.Empty);
            }
        }

        public void Dispose()
        {
            _timer?.Dispose();
        }
    }
}
