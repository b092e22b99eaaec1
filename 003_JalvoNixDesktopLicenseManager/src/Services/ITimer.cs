using System;


namespace JalvoNix.Desktop.LicenseManager.Services
{
    /// <summary>
    /// Represents a timer that raises events every second and every minute.
    /// </summary>
    internal interface ITimer
    {
        /// <summary>
        /// Implementations raise these with EventArgs.Empty; the sender is the timer itself.
        /// </summary>
        event EventHandler SecondElapsed;

        event EventHandler MinuteElapsed;
    }
}
