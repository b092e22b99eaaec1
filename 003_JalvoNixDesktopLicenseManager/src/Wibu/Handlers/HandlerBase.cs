/*
 * Gives every handler its config and log. Configs lazily create do-nothing sinks, so Log and
 * ErrorLog never return null.
 */
namespace JalvoNix.Desktop.LicenseManager.Wibu.Handlers
{
    internal abstract class HandlerBase<T> where T : HandlerBaseConfig
    {
        protected HandlerBase(T config)
        {
            this.Config = config;
        }

        protected T Config { get; }

        protected ITextSink Log => Config.Log;
    }

    internal class HandlerBaseConfig
    {
        private ITextSink _log;
        private IErrorSink _errorLog;

        public ITextSink Log
        {
            // Assigning null brings back a fresh NullTextSink on the next read.
            get { return _log ?? (_log = new NullTextSink()); }
            set { _log = value; }
        }

        public IErrorSink ErrorLog
        {
            get { return _errorLog ?? (_errorLog = new NullErrorSink()); }
            set { _errorLog = value; }
        }
    }
}
