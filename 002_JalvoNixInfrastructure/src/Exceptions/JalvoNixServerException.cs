using System;

namespace JalvoNix.Infrastructure.Exceptions
{
    /// <summary>
    /// Carries an Error the server reported to the caller whose call it failed.
    /// </summary>
    public class JalvoNixServerException : Exception
    {
        public JalvoNixServerException(Error error) : base(error == null ? null : error.Message)
        {
            Error = error;
        }

        public Error Error { get; private set; }
    }
}
