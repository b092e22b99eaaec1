/*
 * Provides property-change notification that nested BeginUpdate/EndUpdate calls can mute, plus
 * data-annotation validation of the whole object or of one member. The update counter drives
 * IsUpdating, and OnPropertyChanged checks it before raising. Every Validate and IsValid overload
 * runs full object validation, can filter the results by member, and joins the error messages into
 * one string.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;

namespace JalvoNix.Desktop.LicenseManager.UI
{
    internal class BindingBase : INotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// Nesting depth of BeginUpdate calls. Notifications are muted while it is above zero.
        /// </summary>
        private int _updateCounter = 0;

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Properties

        public bool IsUpdating { get { return _updateCounter > 0; } }

        #endregion

        #region Members

        /// <summary>
        /// Synchronized on an instance method locks this instance, so concurrent Begin and End
        /// calls do not lose counter updates.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void BeginUpdate()
        {
            _updateCounter++;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void EndUpdate()
        {
            // Decrements and then clamps at zero, so an extra EndUpdate cannot leave the counter
            // negative. For example, Begin, End, End gives 0, and the next BeginUpdate mutes again
            // at 1.
            _updateCounter--;

            if (_updateCounter < 0)
                _updateCounter = 0;
        }

        public void RaisePropertyChanged(string propertyName)
        {
            OnPropertyChanged(propertyName);
        }

        #region OnBeginUpdate

        protected virtual void OnBeginUpdate()
        {
        }

        #endregion

        #region OnEndUpdate

        protected virtual void OnEndUpdate()
        {
        }

        #endregion

        #region OnPropertyChanged

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Changes made while muted are dropped, not queued, and EndUpdate raises nothing on
            // its own.
            if (IsUpdating) return;

            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion


        #region IsValid

        internal bool IsValid()
        {
            // Each result appends at least a line break, so the text is empty only when validation
            // produced no results at all.
            return Validate().Length == 0;
        }

        internal bool IsValid(string memberName)
        {
            return Validate(memberName).Length == 0;
        }

        #endregion

        #region Validate

        internal string Validate(string memberName)
        {
            var errors = ValidateCore(memberName);

            return FormatValidationResults(errors);
        }

        internal string Validate()
        {
            var errors = ValidateCore();

            return FormatValidationResults(errors);
        }

        #endregion

        #region ValidateCore

        private System.Collections.Generic.List<ValidationResult> ValidateCore()
        {
            var validationContext = new ValidationContext(this);
            var validations = new System.Collections.Generic.List<ValidationResult>();

            Validator.TryValidateObject(this, validationContext, validations, validateAllProperties: true);

            return validations;
        }

        private System.Collections.Generic.List<ValidationResult> ValidateCore(string memberName)
        {
            // Validates the whole object and keeps only the results that list this member.
            // Object-level results with no member names are left out.
            return ValidateCore().Where(e => e.MemberNames.Contains(memberName)).ToList();
        }

        #endregion

        #region FormatValidationResults

        private string FormatValidationResults(System.Collections.Generic.IEnumerable<ValidationResult> errors)
        {
            var sb = new StringBuilder();

            foreach (var error in errors)
                sb.AppendLine(error.ErrorMessage);

            return sb.ToString();
        }

        #endregion

        #endregion
    }
}
