using System;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using JalvoNix.Desktop.LicenseManager.Wibu.Handlers;
using Xunit;

// The program keeps its services in one static holder, so the tests run one after the other.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace JalvoNix.Desktop.LicenseManager.Tests
{
    /// <summary>
    /// Runs test bodies on one STA thread inside a WinForms message loop, as the program runs.
    /// The thread lives for the whole test run, since Mono's WinForms keeps to one UI thread.
    /// </summary>
    internal static class UiThread
    {
        private static readonly Lazy<SynchronizationContext> Context = new Lazy<SynchronizationContext>(StartThread);

        private static SynchronizationContext StartThread()
        {
            SynchronizationContext context = null;
            var ready = new ManualResetEventSlim();
            var thread = new Thread(() =>
            {
                context = new WindowsFormsSynchronizationContext();
                SynchronizationContext.SetSynchronizationContext(context);
                ready.Set();
                Application.Run();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            ready.Wait();
            return context;
        }

        public static void Run(Func<Task> body, int timeoutSeconds = 60)
        {
            Exception error = null;
            var done = new ManualResetEventSlim();
            Context.Value.Post(async state =>
            {
                try
                {
                    await body();
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                finally
                {
                    done.Set();
                }
            }, null);

            Assert.True(done.Wait(TimeSpan.FromSeconds(timeoutSeconds)), "The UI did not finish in time (a message box may be open).");
            if (error != null)
            {
                ExceptionDispatchInfo.Capture(error).Throw();
            }
        }

        /// <summary>
        /// Waits on the message loop until the condition holds.
        /// </summary>
        public static async Task WaitUntil(Func<bool> condition, int timeoutSeconds = 30)
        {
            DateTime end = DateTime.Now.AddSeconds(timeoutSeconds);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "Condition not reached in time.");
                await Task.Delay(50);
            }
        }
    }

    /// <summary>
    /// Keeps the log lines in memory.
    /// </summary>
    internal class CollectingTextSink : ITextSink
    {
        private readonly System.Text.StringBuilder _text = new System.Text.StringBuilder();

        public string Text
        {
            get { lock (_text) return _text.ToString(); }
        }

        public void Append(string text)
        {
            lock (_text) _text.Append(text);
        }

        public void AppendLine(string text)
        {
            lock (_text) _text.AppendLine(text);
        }

        public void Clear()
        {
            lock (_text) _text.Clear();
        }
    }
}
