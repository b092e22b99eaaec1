/*
 * Text sink that ignores all calls; HandlerBaseConfig uses it when no Log is set.
 */
namespace JalvoNix.Desktop.LicenseManager.Wibu.Handlers
{
    internal class NullTextSink : ITextSink
    {
        public void Append(string text)
        {
        }

        public void AppendLine(string text)
        {
        }

        public void Clear()
        {
        }
    }
}
