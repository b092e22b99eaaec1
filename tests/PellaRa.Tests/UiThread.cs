using System;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The forms share one UI thread and the controller keeps static state: the tests run one after the other.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PellaRa.Tests
{
    /// <summary>
    /// Runs test bodies on one STA thread inside a WinForms message loop, as the host runs the
    /// designer. The thread lives for the whole test run, since Mono's WinForms keeps to one UI thread.
    /// </summary>
    internal static class UiThread
    {
        private static readonly Lazy<SynchronizationContext> Context = new Lazy<SynchronizationContext>(StartThread);

        private static SynchronizationContext StartThread()
        {
            SynchronizationContext context = null;
            ManualResetEventSlim ready = new ManualResetEventSlim();
            Thread thread = new Thread(() =>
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

        /// <summary>
        /// Runs the body on the UI thread and rethrows what it threw.
        /// </summary>
        public static void Run(Action body, int timeoutSeconds = 60)
        {
            Exception error = null;
            ManualResetEventSlim done = new ManualResetEventSlim();
            Context.Value.Post(state =>
            {
                try
                {
                    body();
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

            Assert.True(done.Wait(TimeSpan.FromSeconds(timeoutSeconds)), "The UI did not finish in time (a dialog may be open).");
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }
    }
}
