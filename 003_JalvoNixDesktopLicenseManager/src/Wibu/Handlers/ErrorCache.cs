/*
 * Collects errors in memory for later inspection, storing plain text as
 * InvalidSingleOperationException so both overloads keep the same shape.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvoNix.Desktop.LicenseManager.Wibu.Handlers
{
    public class ErrorCache : IErrorSink
    {
        private readonly List<Exception> _errors = new List<Exception>();

        public void AppendError(Exception error)
        {
            _errors.Add(error);
        }

        public void AppendError(string text)
        {
            _errors.Add(new InvalidSingleOperationException(text));
        }

        public void Clear()
        {
            _errors.Clear();
        }

        public bool HasErrors()
        {
            return _errors.Any();
        }

        /// <summary>
        /// Messages from several errors that read the same are reported once, and the returned list
        /// cannot be modified.
        /// </summary>
        public IList<string> GetDistinctErrorMessages()
        {
            return _errors
                .Select(e => e.Message)
                .Distinct()
                .ToList()
                .AsReadOnly();
        }
    }
}
