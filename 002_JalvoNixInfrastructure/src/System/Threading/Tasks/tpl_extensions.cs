using System;
using System.Threading.Tasks;


namespace System.Threading.Tasks
{
    public class teltaRix_Libs_Task_Extensions_Marker {}

    public static class TPLExtensions
    {
        // WhenSucceeded and WhenFaulted

        // Add a continuation that only runs if the antecedent has finished
        // successfully.
        public static Task WhenSucceeded(this Task task, Action continuation)
        {
            // The returned task completes normally even when the antecedent faults or is
            // cancelled. It faults only if the continuation throws.
            return task.ContinueWith(t => {
                if (!t.IsFaulted && !t.IsCanceled)
                    continuation();
            });
        }

        // Add a continuation that only runs if the antecedent has faulted.
        public static Task WhenFaulted(this Task task, Action<AggregateException> continuation)
        {
            // task and t are the same instance here. Reading Exception marks the fault as
            // observed.
            return task.ContinueWith(t => {
                if (t.IsFaulted)
                    continuation(task.Exception);
            });
        }

        // Add a continuation that only runs if the antecedent has finished
        // successfully, with a return value.
        public static Task WhenSucceeded<T>(this Task<T> task, Action<T> continuation)
        {
            return task.ContinueWith(t => {
                // Status is checked first, so t.Result returns without blocking or rethrowing.
                if (!t.IsFaulted && !t.IsCanceled)
                    continuation(t.Result);
            });
        }
    }
}
