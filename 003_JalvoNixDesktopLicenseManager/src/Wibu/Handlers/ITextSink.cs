namespace JalvoNix.Desktop.LicenseManager.Wibu.Handlers
{
    /// <summary>
    /// Represents a target that collects text.
    /// </summary>
    internal interface ITextSink
    {
        /// <summary>
        /// Append adds no line break; AppendLine ends the text with one.
        /// </summary>
        void Append(string text);

        void AppendLine(string text);

        void Clear();
    }
}
