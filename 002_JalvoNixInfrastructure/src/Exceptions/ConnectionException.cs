using System;

namespace JalvoNix.Infrastructure.Exceptions
{
    /// <summary>
    /// Connect or disconnect did not complete: a timeout, or a refusal without an error.
    /// </summary>
    public class ConnectionException : Exception
    {
        public ConnectionException(string message) : base(message)
        {
        }
    }
}
