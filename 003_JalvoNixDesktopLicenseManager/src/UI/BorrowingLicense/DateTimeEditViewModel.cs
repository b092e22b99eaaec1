using System;
using JalvoNix.Desktop.LicenseManager.Extensions;
using JalvoNix.Desktop.LicenseManager.Services;
using IZLocalization;

namespace JalvoNix.Desktop.LicenseManager.UI.BorrowingLicense
{
    /// <summary>
    /// View model of a date and time edit used for the borrow end: the value in whole minutes, the
    /// time left until it (kept current by a timer), and its validation against now and a longest
    /// period from now.
    /// </summary>
    internal class DateTimeEditViewModel : BindingBase, IDisposable
    {
        private ITimer _timer;
        private DateTime? _value;
        private TimeSpan? _maximumPeriod;

        public DateTimeEditViewModel()
        {
            // Starts one day ahead.
            _value = Program.Now.AddDays(1).FloorSeconds();
        }

        /// <summary>
        /// Attaches the timer whose minute ticks refresh the time left.
        /// </summary>
        public void Initialize(ITimer timer)
        {
            UnsubscribeEvents();
            _timer = timer;
            if (_timer != null)
            {
                _timer.MinuteElapsed += Timer_MinuteElapsed;
            }

            OnPropertyChanged(nameof(RemainingTime));
        }

        private void Timer_MinuteElapsed(object sender, EventArgs e)
        {
            OnPropertyChanged(nameof(RemainingTime));
        }

        private void UnsubscribeEvents()
        {
            if (_timer != null)
            {
                _timer.MinuteElapsed -= Timer_MinuteElapsed;
            }
        }

        public void Dispose()
        {
            UnsubscribeEvents();
            _timer = null;
        }

        /// <summary>
        /// The chosen date and time in local time, without seconds.
        /// </summary>
        public DateTime? Value
        {
            get => _value;
            set
            {
                _value = value?.FloorSeconds();
                OnPropertyChanged(nameof(Value));
                OnPropertyChanged(nameof(RemainingTime));
            }
        }

        /// <summary>
        /// The longest period from now the value may lie ahead; null for no limit. A value beyond
        /// a new limit is pulled back to it.
        /// </summary>
        public TimeSpan? MaximumPeriod
        {
            get => _maximumPeriod;
            set
            {
                _maximumPeriod = value;
                DateTime? maximum = Maximum;
                if (maximum.HasValue && _value.HasValue && _value.Value > maximum.Value)
                {
                    Value = maximum;
                }

                OnPropertyChanged(nameof(MaximumPeriod));
            }
        }

        /// <summary>
        /// The latest allowed value, measured from now.
        /// </summary>
        public DateTime? Maximum => _maximumPeriod.HasValue ? Program.Now + _maximumPeriod.Value : (DateTime?)null;

        /// <summary>
        /// The time left until the value, e.g. "2 days, 3 hours"; empty without a value or once it
        /// has passed.
        /// </summary>
        public string RemainingTime => _value.HasValue ? (_value.Value - Program.Now).Format() : string.Empty;

        /// <summary>
        /// Null when the value lies ahead and within the longest period; otherwise the reason.
        /// </summary>
        public string ValidateValue()
        {
            DateTime now = Program.Now;
            if (!_value.HasValue || _value.Value <= now)
            {
                return IZResourceManager.GetString("LicenseManager.BorrowEndMustBeInTheFuture");
            }

            DateTime? maximum = Maximum;
            if (maximum.HasValue && _value.Value > maximum.Value)
            {
                return string.Format(IZResourceManager.GetString("LicenseManager.BorrowEndAtTheLatestX0"), maximum.Value.ToShortDateTimeString());
            }

            return null;
        }
    }
}
