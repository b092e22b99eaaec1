/*
 * Forwards each text sink call to every sink in a fixed list, in list order, so one log can feed
 * several outputs.
 */
using System;
using System.Collections.Generic;

namespace JalvoNix.Desktop.LicenseManager.Wibu.Handlers
{
    internal class AggregatedTextSink : ITextSink
    {
        private readonly IList<ITextSink> _sinks;

        public AggregatedTextSink(IEnumerable<ITextSink> sinks)
        {
            if (sinks == null)
            {
                throw new ArgumentNullException(nameof(sinks));
            }

            // An incoming IList is kept by reference, so later changes to it reach this sink; any
            // other sequence is copied once.
            _sinks = sinks as IList<ITextSink> ?? new List<ITextSink>(sinks);
        }

        public void Append(string text)
        {
            foreach (var sink in _sinks)
            {
                sink.Append(text);
            }
        }

        public void AppendLine(string text)
        {
            foreach (var sink in _sinks)
            {
                sink.AppendLine(text);
            }
        }

        public void Clear()
        {
            foreach (var sink in _sinks)
            {
                sink.Clear();
            }
        }
    }
}
