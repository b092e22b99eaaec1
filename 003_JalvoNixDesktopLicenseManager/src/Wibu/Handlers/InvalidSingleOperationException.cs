using System;
using System.Runtime.Serialization;

namespace JalvoNix.Desktop.LicenseManager.Wibu.Handlers
{
    /// <summary>
    /// Die Exception ist ein Hinweis auf eine gut/zufriedenstellend gelaufene Ausführung.
    /// Dies gilt sowohl für abgeschlossen Prozesse, als auch für Abbrüche.
    /// </summary>
    public class InvalidSingleOperationException : InvalidOperationException
    {
        public InvalidSingleOperationException()
        {
        }

        public InvalidSingleOperationException(string message)
            : base(message)
        {
        }

        public InvalidSingleOperationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected InvalidSingleOperationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
