using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using JalvoNix.Desktop.LicenseManager.Core;
using JalvoNix.Desktop.LicenseManager.Extensions;
using JalvoNix.Desktop.LicenseManager.UI.Mvvm;

namespace JalvoNix.Desktop.LicenseManager.UI.BorrowingLicense
{
    /// <summary>
    /// Edit of a date and time (the borrow end) with the time left until it beside it.
    /// </summary>
    public class DateTimeEditView : MvvmUserControl
    {
        private DateTimePicker dateTimePicker1;
        private Label remainingTimeDisplay;
        private SystemTimer _timer;

        public DateTimeEditView()
        {
            // Created here so ViewModel is never null; the timer is attached later, in
            // InitializeViewModel.
            ViewModel = MvvmUtils.CreateViewModel<DateTimeEditViewModel>();

            InitializeComponent();
        }

        internal DateTimeEditViewModel ViewModel { get; }

        protected override void InitializeViewModel()
        {
            // The view owns this timer and disposes it in OnDisposing.
            _timer = new SystemTimer(() => Program.Now);
            ViewModel.Initialize(_timer);
        }

        protected override void InitializeBindings()
        {
            UpdatePicker();
            UpdateRemainingTime();
        }

        protected override void SubscribeEvents()
        {
            dateTimePicker1.ValueChanged += DateTimePicker1_ValueChanged;
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
        }

        protected override void UnsubscribeEvents()
        {
            dateTimePicker1.ValueChanged -= DateTimePicker1_ValueChanged;
            ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
        }

        protected override void OnDisposing()
        {
            // The view model goes first, so it detaches from the timer before the timer is
            // disposed.
            ViewModel.Dispose();
            _timer?.Dispose();
        }

        private void DateTimePicker1_ValueChanged(object sender, EventArgs e)
        {
            // The setter drops the seconds, and its PropertyChanged comes back to UpdatePicker.
            ViewModel.Value = dateTimePicker1.Value;
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(DateTimeEditViewModel.Value):
                    UpdatePicker();
                    UpdateRemainingTime();
                    break;

                case nameof(DateTimeEditViewModel.RemainingTime):
                    UpdateRemainingTime();
                    break;
            }
        }

        private void UpdatePicker()
        {
            // The picker keeps seconds the view model drops; only a different minute is written
            // back, so typing is not disturbed.
            DateTime? value = ViewModel.Value;
            // e.g. picker 10:42:37 floors to 10:42:00, which equals the value, so the picker keeps
            // its seconds. A null value leaves the picker as it is.
            if (value.HasValue && value.Value != dateTimePicker1.Value.FloorSeconds())
            {
                dateTimePicker1.Value = value.Value;
            }
        }

        private void UpdateRemainingTime()
        {
            // Set from the view model on each value change and each minute tick.
            remainingTimeDisplay.Text = ViewModel.RemainingTime;
        }

        private void InitializeComponent()
        {
            DateTimeFormatInfo format = CultureInfo.CurrentCulture.DateTimeFormat;

            this.dateTimePicker1 = new DateTimePicker();
            this.remainingTimeDisplay = new Label();
            this.SuspendLayout();
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.Format = DateTimePickerFormat.Custom;
            this.dateTimePicker1.CustomFormat = format.ShortDatePattern + " " + format.ShortTimePattern;
            this.dateTimePicker1.Location = new System.Drawing.Point(3, 3);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new System.Drawing.Size(180, 20);
            this.dateTimePicker1.TabIndex = 0;
            // 
            // remainingTimeDisplay
            // 
            this.remainingTimeDisplay.AutoSize = true;
            this.remainingTimeDisplay.Location = new System.Drawing.Point(192, 6);
            this.remainingTimeDisplay.Name = "remainingTimeDisplay";
            this.remainingTimeDisplay.TabIndex = 1;
            // 
            // DateTimeEditView
            // 
            this.Controls.Add(this.dateTimePicker1);
            this.Controls.Add(this.remainingTimeDisplay);
            this.Name = "DateTimeEditView";
            this.Size = new System.Drawing.Size(420, 28);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
