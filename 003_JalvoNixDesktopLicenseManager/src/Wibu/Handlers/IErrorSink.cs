using System;


namespace JalvoNix.Desktop.LicenseManager.Wibu.Handlers
{
    /// <summary>
    /// Represents a target that collects errors.
    /// </summary>
    public interface IErrorSink
    {
        /// <summary>
        /// Both overloads add to the same collection, which Clear empties.
        /// </summary>
        void AppendError(Exception error);

        void AppendError(string text);

        void Clear();
    }
}
