using System;
using System.Threading;

namespace Persistent.Drivers.Utilities.Control
{
    public class ActiveDispatcher : IActiveDispatcher
    {
        /// <summary>
        /// Upon construction, create and start thread. Ends when class is destroyed.
        /// </summary>
        /// <param name="obj">The dispatcher that will start</param>
        private static void ParameterizedThreadStart(object obj)
        {
            var active = (ActiveDispatcher)obj;
            // Each DoOnce waits at most 100 ms, so termination is noticed within about that time
            // plus the length of the running job.
            while (!active.mTerminated)
            {
                active.DoOnce();
            }
            //Do once again after the termination to ensure the dispatcher is empty
            active.DoOnce();
        }

        /// <summary>
        /// Handles at most one request per queue in each pass. The empty event is set only after a
        /// wait that finds nothing queued, which is what WaitForCompletion waits on.
        /// </summary>
        internal void DoOnce()
        {
            WaitAnyResult result = mDispatcher.WaitAny(100);
            if ((result & WaitAnyResult.OneShotRequest) == WaitAnyResult.OneShotRequest)
            {
                mEmptyEvent.Reset();
                mDispatcher.ProcessNextRequest();
            }
            if ((result & WaitAnyResult.TimedRequest) == WaitAnyResult.TimedRequest)
            {
                mEmptyEvent.Reset();
                mDispatcher.ProcessNextTimedRequest();
            }
            if ((result & WaitAnyResult.PeriodicRequest) == WaitAnyResult.PeriodicRequest)
            {
                mEmptyEvent.Reset();
                mDispatcher.ProcessNextPeriodicRequest();
            }

            // Any ready queue keeps the event reset, so completion is reported only after a 100 ms
            // wait in which no queue became ready.
            if (result == WaitAnyResult.None)
            {
                mEmptyEvent.Set();
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ActiveDispatcher"/> Class with a default dispatcher.
        /// </summary>
        public ActiveDispatcher()
            : this(new Dispatcher())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ActiveDispatcher"/> Class with a default dispatcher.
        /// </summary>
        /// <param name="dispatcherThreadName">Thread Name.</param>
        /// <param name="threadPriority">Thread Priority.</param>
        public ActiveDispatcher(string dispatcherThreadName, ThreadPriority threadPriority)
            : this(new Dispatcher(), dispatcherThreadName, threadPriority)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ActiveDispatcher"/> Class with a default dispatcher.
        /// </summary>
        /// <param name="dispatcherThreadName">Thread Name.</param>
        public ActiveDispatcher(string dispatcherThreadName)
            : this(new Dispatcher(), dispatcherThreadName, System.Threading.Thread.CurrentThread.Priority)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ActiveDispatcher"/> Class, which dispatches to the specified dispatcher
        /// </summary>
        /// <param name="dispatcher">Dispatcher.</param>
        internal ActiveDispatcher(IInternalDispatcher dispatcher)
            : this(dispatcher, "Dispatcher thread", System.Threading.Thread.CurrentThread.Priority)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ActiveDispatcher"/> Class, which dispatches to the specified dispatcher
        /// </summary>
        /// <param name="dispatcher">Dispatcher</param>
        /// <param name="threadName">Thread Name</param>
        /// <param name="threadPriority">Thread Priority</param>
        internal ActiveDispatcher(IInternalDispatcher dispatcher, string threadName, ThreadPriority threadPriority)
        {
            mDispatcher = dispatcher;
            mTerminated = false;
            // The event starts signalled, so WaitForCompletion returns at once if no work has run
            // yet.
            mEmptyEvent = new ManualResetEvent(true);
            mThreadName = threadName;
            mThreadPriority = threadPriority;
        }

        /// <summary>
        /// a destroyed class will clear its managed resources
        /// </summary>
        ~ActiveDispatcher()
        {
            Dispose(false);
        }

        /// <summary>
        /// Upon construction, create and start thread. Ends when class is destroyed.
        /// </summary>
        public void Start()
        {
            // The thread is created here and not in the constructor. Calling Start twice would
            // start a second loop on the same dispatcher.
            mThread = new System.Threading.Thread(ParameterizedThreadStart);
            mThread.Priority = mThreadPriority;
            mThread.Name = mThreadName;
            mThread.Start(this);
        }

        public void WaitForCompletion()
        {
            // Returns once the queues stay idle for one wait period. It does not mean that
            // periodic requests have ended.
            mEmptyEvent.WaitOne();
        }

        public bool WaitForCompletion(int millisecondsTimeout)
        {
            var result = mEmptyEvent.WaitOne(millisecondsTimeout);
            return result;
        }

        public IInvokeResult Invoke(DispatcherRequest request, params object[] args)
        {
            mEmptyEvent.Reset();
            return mDispatcher.Invoke(request, args);
        }

        public IInvokeAtResult InvokeAt(DateTime time, DispatcherRequest request, params object[] args)
        {
            return mDispatcher.InvokeAt(time, request, args);
        }

        public IInvokePeriodicallyResult InvokePeriodically(TimeSpan period, bool startImmediately, DispatcherRequest request, params object[] args)
        {
            return mDispatcher.InvokePeriodically(period, startImmediately, request, args);
        }

        public IInvokePeriodicallyResult InvokePeriodically(TimeSpan period, TimeSpan safeDelay, bool startImmediately, DispatcherRequest request, params object[] args)
        {
            return mDispatcher.InvokePeriodically(period, safeDelay, startImmediately, request, args);
        }

        public event EventHandler<OnExceptionEventArgs> OnException
        {
            add { mDispatcher.OnException += value; }
            remove { mDispatcher.OnException -= value; }
        }

        protected virtual void Dispose(bool cleanManaged)
        {
            if (cleanManaged)
            {
                // Termination is signalled before Join, so the loop can leave and make its final
                // pass. The event and dispatcher are closed only after the thread has stopped
                // using them.
                mTerminated = true;
                if (mThread != null)
                {
                    mThread.Join();
                }
                mEmptyEvent.Close();
                mDispatcher.Dispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private IInternalDispatcher mDispatcher;
        private System.Threading.Thread mThread;
        private string mThreadName;
        private ThreadPriority mThreadPriority;
        private ManualResetEvent mEmptyEvent;

        //managed
        private volatile bool mTerminated;
    }
}
