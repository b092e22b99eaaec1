namespace IZLocalization
{
    /// <summary>
    /// Where <see cref="IZDumpManager"/> writes its diagnostics.
    /// </summary>
    public enum DumpMode
    {
        /// <summary>No dump file is open: nothing is written.</summary>
        None,

        /// <summary>A text dump file, opened by the host and handed over by its handle.</summary>
        TextFile
    }
}
