// Stand-in for the licence runtime's time type (namespace CodeMeter): a UTC date and time kept both
// as calendar fields and as seconds since 01.01.2000, converted for real.
using System;

namespace CodeMeter
{
    public class CmTime
    {
        private static readonly DateTime Epoch = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public CmTime()
        {
        }

        public CmTime(uint secondsSince01_01_2000)
        {
            SetTime(secondsSince01_01_2000);
        }

        public CmTime(CmTime other)
        {
            if (other != null)
            {
                SetTime(other.GetTime());
            }
        }

        public ushort Year { get; set; }

        public ushort Month { get; set; }

        public ushort Day { get; set; }

        public ushort Hours { get; set; }

        public ushort Minutes { get; set; }

        public ushort Seconds { get; set; }

        public uint SecondsSince01_01_2000 { get; set; }

        /// <summary>
        /// Sets the seconds and the calendar fields that belong to them.
        /// </summary>
        public void SetTime(uint secondsSince01_01_2000)
        {
            DateTime value = Epoch.AddSeconds(secondsSince01_01_2000);
            Year = (ushort)value.Year;
            Month = (ushort)value.Month;
            Day = (ushort)value.Day;
            Hours = (ushort)value.Hour;
            Minutes = (ushort)value.Minute;
            Seconds = (ushort)value.Second;
            SecondsSince01_01_2000 = secondsSince01_01_2000;
        }

        /// <summary>
        /// Seconds since 01.01.2000 computed from the calendar fields; without fields the stored
        /// seconds count. A time at or before 01.01.2000 gives 1, the earliest count there is, since
        /// 0 stands for no time at all (no expiry).
        /// </summary>
        public uint GetTime()
        {
            if (Year == 0)
            {
                return SecondsSince01_01_2000;
            }

            DateTime value = new DateTime(Year, Math.Max((ushort)1, Month), Math.Max((ushort)1, Day), 0, 0, 0, DateTimeKind.Utc)
                .AddHours(Hours)
                .AddMinutes(Minutes)
                .AddSeconds(Seconds);
            double seconds = (value - Epoch).TotalSeconds;
            if (seconds < 1)
            {
                return 1;
            }

            return seconds >= uint.MaxValue ? uint.MaxValue : (uint)seconds;
        }

        /// <summary>
        /// The time as a UTC <see cref="DateTime"/>.
        /// </summary>
        public DateTime GetDateTime()
        {
            return Epoch.AddSeconds(GetTime());
        }
    }
}
