/*
 * Error sink that discards everything; HandlerBaseConfig uses it when no ErrorLog is set.
 */
using System;

namespace JalvoNix.Desktop.LicenseManager.Wibu.Handlers
{
    internal class NullErrorSink : IErrorSink
    {
        public void AppendError(Exception error)
        {
        }

        public void AppendError(string text)
        {
        }

        public void Clear()
        {
        }
    }
}
