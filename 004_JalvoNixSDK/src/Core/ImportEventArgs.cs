using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace JalvoNix.SDK.Core
{
    /// <summary>
    /// Data of an event raised when an asynchronous operation has completed: its error, if any,
    /// and the state object the caller passed when starting it.
    /// </summary>
    [ComVisible(true)]
    public class BaseAsyncCompletedEventArgs : AsyncCompletedEventArgs
    {
        public BaseAsyncCompletedEventArgs(Exception error, bool cancelled, object userState)
            : base(error, cancelled, userState)
        {
        }
    }

    /// <summary>
    /// Data of <see cref="ITableImporter{TRecord}.ImportProgressChanged"/>: the records imported so
    /// far, and their percentage when the record count was given to Import.
    /// </summary>
    [ComVisible(true)]
    public class ImportProgressChangedEventArgs : ProgressChangedEventArgs
    {
        public ImportProgressChangedEventArgs(int progressPercentage, long importedRecordCount, object userState)
            : base(progressPercentage, userState)
        {
            ImportedRecordCount = importedRecordCount;
        }

        public long ImportedRecordCount { get; private set; }
    }
}
