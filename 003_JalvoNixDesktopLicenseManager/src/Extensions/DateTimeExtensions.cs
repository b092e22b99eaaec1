/*
 * Two DateTime helpers: one drops seconds and sub-second ticks by integer-dividing the tick count
 * by one minute's ticks (10:42:37.5 becomes 10:42:00), the other joins the short date and short
 * time with a space.
 */
using System;

namespace JalvoNix.Desktop.LicenseManager.Extensions
{
    internal static class DateTimeExtensions
    {
        private static readonly TimeSpan SingleMinute = TimeSpan.FromMinutes(1);

        public static DateTime FloorSeconds(this DateTime value)
        {
            return new DateTime((value.Ticks / SingleMinute.Ticks) * SingleMinute.Ticks);
        }

        public static string ToShortDateTimeString(this DateTime value)
        {            
            return value.ToShortDateString() + " " + value.ToShortTimeString();
        }
    }
}
