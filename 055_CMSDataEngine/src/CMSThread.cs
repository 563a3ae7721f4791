using System;
using System.Threading;

using CMS.EventLog;
using CMS.GlobalHelper;

namespace CMS.DataEngine
{
    /// <summary>
    /// A background thread of the application, counted while it runs; an exception it ends with is logged.
    /// </summary>
    public class CMSThread
    {
        private readonly ThreadStart mStart;

        [ThreadStatic]
        private static bool mEmptyContextAllowed;


        /// <summary>
        /// True if the code of the current thread may run without the context of a request.
        /// </summary>
        public static bool EmptyContextAllowed
        {
            get
            {
                return mEmptyContextAllowed;
            }
        }


        /// <summary>
        /// Threads running now (health monitoring counter).
        /// </summary>
        public static CMSPerformanceCounter RunningThreads { get; } = new CMSPerformanceCounter();


        /// <summary>
        /// The system thread that runs the method.
        /// </summary>
        public Thread InnerThread { get; }


        /// <summary>
        /// Thread that runs the method in the background.
        /// </summary>
        public CMSThread(ThreadStart start)
            : this(start, false, ThreadModeEnum.Async)
        {
        }


        /// <summary>
        /// Thread that runs the method in the background.
        /// </summary>
        /// <param name="start">Method to run</param>
        /// <param name="allowEmptyContext">True if the method may run without the context of a request</param>
        /// <param name="mode">How the thread was asked to run</param>
        public CMSThread(ThreadStart start, bool allowEmptyContext, ThreadModeEnum mode)
        {
            mStart = start;
            InnerThread = new Thread(Run) { IsBackground = true };
            mAllowEmptyContext = allowEmptyContext;
        }

        private readonly bool mAllowEmptyContext;


        /// <summary>
        /// Lets the code of the current thread run without the context of a request (a thread the
        /// system started, such as a file watcher's).
        /// </summary>
        public static void AllowEmptyContext()
        {
            mEmptyContextAllowed = true;
        }


        /// <summary>
        /// Starts the thread.
        /// </summary>
        public void Start()
        {
            Start(false);
        }


        /// <summary>
        /// Starts the thread; waits for its end when wait is true.
        /// </summary>
        public void Start(bool wait)
        {
            InnerThread.Start();
            if (wait)
            {
                InnerThread.Join();
            }
        }


        /// <summary>
        /// Stops the thread: aborts it with the state "stop", which Stopped recognizes.
        /// </summary>
        public void Stop()
        {
            InnerThread.Abort("stop");
        }


        /// <summary>
        /// True if the abort was caused by Stop (its state is "stop").
        /// </summary>
        public static bool Stopped(ThreadAbortException ex)
        {
            return (ex != null) && ((ex.ExceptionState as string) == "stop");
        }


        private void Run()
        {
            RunningThreads.Increment(1);
            mEmptyContextAllowed = mAllowEmptyContext;
            try
            {
                mStart();
            }
            catch (ThreadAbortException ex) when (Stopped(ex))
            {
                Thread.ResetAbort();
            }
            catch (Exception ex)
            {
                // An exception leaving a thread would end the application
                EventLogProvider.LogException("Thread", "EXCEPTION", ex);
            }
            finally
            {
                RunningThreads.Increment(-1);
            }
        }
    }


    /// <summary>
    /// How a thread was asked to run.
    /// </summary>
    public enum ThreadModeEnum
    {
        /// <summary>
        /// In the background, for the caller's work (such as a queue).
        /// </summary>
        Async,

        /// <summary>
        /// In the background, on behalf of the original request.
        /// </summary>
        Original
    }
}
