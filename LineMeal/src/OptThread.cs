/*
 * Runs one Action on a background thread and exposes its outcome through flags that callers poll.
 * Each Run aborts any thread started by an earlier Run, then starts a new one.
 */
using System;
using System.Threading;

namespace LineMeal
{
    public class OptThread
    {
        public bool IsCompleted { get; set; }
        public bool IsError { get; set; }
        public Exception Error { get; set; }
        private Thread mThread;

        /// <summary>
        /// Flags are reset before the old thread is aborted. Error is not cleared here, so read it
        /// only when IsError is true.
        /// </summary>
        public void Run(Action task)
        {
            IsCompleted = false;
            IsError = false;
            if (mThread != null)
            {
                mThread.Abort();
            }

            mThread = new Thread(() =>
            {
                try
                {
                    task();
                }
                catch (Exception e) when (!(e is ThreadAbortException))
                {
                    IsError = true;
                    Error = e;
                }

                IsCompleted = true;
            });
            mThread.Start();
        }
    }
}
