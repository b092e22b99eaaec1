using System;
using System.Runtime.InteropServices;

namespace JalvoNix.SDK.Core
{
    /// <summary>
    /// Data of the events of <see cref="ITableExporter{TRecord}"/>: one exported record and the
    /// state object the caller passed when starting the export.
    /// </summary>
    [ComVisible(true)]
    public class ExportRecordsEventArgs<TRecord> : BaseAsyncCompletedEventArgs
    {
        public ExportRecordsEventArgs(TRecord record, object userState, Exception error)
            : base(error, false, userState)
        {
            Record = record;
        }

        public TRecord Record { get; private set; }
    }

    /// <summary>
    /// Data of the export events of <see cref="ITableExporter"/>: the values of one exported
    /// record and the caller's state object.
    /// </summary>
    [ComVisible(true)]
    public class ExportObjectRecordsEventArgs : EventArgs
    {
        public ExportObjectRecordsEventArgs(object[] values, object userState)
        {
            Values = values;
            UserState = userState;
        }

        public object[] Values { get; private set; }
        public object UserState { get; private set; }
    }

    /// <summary>
    /// Data of a record exported or projected as object values, with the caller's state object.
    /// </summary>
    [ComVisible(true)]
    public class ObjectRecordsEventArgs : EventArgs
    {
        public ObjectRecordsEventArgs(object[] values, object userState)
        {
            Values = values;
            UserState = userState;
        }

        public object[] Values { get; private set; }
        public object UserState { get; private set; }
    }

    /// <summary>
    /// Data of a record exported or projected as strings, with the caller's state object.
    /// </summary>
    [ComVisible(true)]
    public class StringRecordsEventArgs : EventArgs
    {
        public StringRecordsEventArgs(string[] values, object userState)
        {
            Values = values;
            UserState = userState;
        }

        public string[] Values { get; private set; }
        public object UserState { get; private set; }
    }
}
