/*
 * Turns a TimeSpan into a comma-joined phrase of localized day, hour and minute parts, skipping
 * any part that is zero, so a span under one minute yields an empty string.
 */
using System;
using System.Collections.Generic;
using JalvoNix.Desktop.LicenseManager.Helpers;
using IZLocalization;

namespace JalvoNix.Desktop.LicenseManager.Extensions
{
    internal static class TimeSpanExtensions
    {
        public static string Format(this TimeSpan value)
        {           
            List<string> values = new List<string>();

            // Whole days come from flooring TotalDays, while hours and minutes are the remaining
            // components, so 1.5 days plus 20 minutes gives 1 day, 12 hours and 20 minutes, and
            // seconds are dropped.
            int days = Convert.ToInt32(Math.Floor(value.TotalDays));

            if (days > 0)
            {
                values.Add(UIHelper.Pluralize(days, IZResourceManager.GetString("LicenseManager.In1Day"), IZResourceManager.GetString("LicenseManager.InXDays")));
            }

            int hours = value.Hours;

            if (hours > 0)
            {
                values.Add(UIHelper.Pluralize(hours, IZResourceManager.GetString("LicenseManager.In1Hour"), IZResourceManager.GetString("LicenseManager.InXHours")));
            }
            
            int minutes = value.Minutes;

            if (minutes > 0)
            {
                values.Add(UIHelper.Pluralize(minutes, IZResourceManager.GetString("LicenseManager.In1Minute"), IZResourceManager.GetString("LicenseManager.InXMinutes")));
            }
            
            return string.Join(", ", values);
        }
    }
}
