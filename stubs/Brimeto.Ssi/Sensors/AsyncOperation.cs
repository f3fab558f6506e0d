// Stand-in for the instrument SDK: the plumbing of the Begin/End pairs that a sensor's interfaces share.
namespace Brimeto.Ssi.Sensors
{
    using System;
    using System.Threading;

    /// <summary>
    /// An operation that runs on another thread: when it ends it calls the callback, and End
    /// waits for it and returns its result or rethrows its exception.
    /// </summary>
    public sealed class AsyncOperation : IAsyncResult
    {
        private readonly ManualResetEvent _done = new ManualResetEvent(false);
        private object _result;
        private Exception _error;

        private AsyncOperation(object state)
        {
            AsyncState = state;
        }

        public object AsyncState { get; }

        public WaitHandle AsyncWaitHandle => _done;

        public bool CompletedSynchronously => false;

        public bool IsCompleted { get; private set; }

        public static IAsyncResult Run<T>(Func<T> work, AsyncCallback callback, object state = null)
        {
            var operation = new AsyncOperation(state);
            ThreadPool.QueueUserWorkItem(_ =>
            {
                try
                {
                    operation._result = work();
                }
                catch (Exception e)
                {
                    operation._error = e;
                }
                operation.IsCompleted = true;
                operation._done.Set();
                callback?.Invoke(operation);
            });
            return operation;
        }

        public static IAsyncResult Run(Action work, AsyncCallback callback, object state = null)
        {
            return Run<object>(() => { work(); return null; }, callback, state);
        }

        public static T End<T>(IAsyncResult asyncResult)
        {
            var operation = (AsyncOperation)asyncResult;
            operation._done.WaitOne();
            if (operation._error != null)
            {
                throw operation._error;
            }
            return (T)operation._result;
        }

        public static void End(IAsyncResult asyncResult)
        {
            End<object>(asyncResult);
        }
    }
}
