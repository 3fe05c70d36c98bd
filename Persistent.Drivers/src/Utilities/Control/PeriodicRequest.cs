/*
 * Recurring dispatcher request whose Time is moved forward after every run, measured from when
 * that run started. A safe delay keeps the next run at least that far from the moment the current
 * run ends.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Persistent.Drivers.Utilities.Control
{
    internal class PeriodicRequest : BaseTimedRequest
    {
        public PeriodicRequest(DispatcherRequest request, object[] args, TimeSpan period, bool startImmediately)
            : this(request, args, period, new TimeSpan(0), startImmediately)
        {
        }

        /// <summary>
        /// The first Time is either now or one period from now.
        /// </summary>
        public PeriodicRequest(DispatcherRequest request, object[] args, TimeSpan period, TimeSpan safeDelay, bool startImmediately)
            : base(request, args, (startImmediately ? Timeserver.MainServer.Now : Timeserver.MainServer.Now + period))
        {
            mResult = new InvokePeriodicallyResult(this);
            mPeriod = period;
            mSafeDelay = safeDelay;
        }

        /// <summary>
        /// Example: period 1000 ms, safe delay 200 ms, run started at t=0 and ended at t=900; next
        /// is t=1000, only 100 ms away, so it becomes t=1100. With a zero delay, a run longer than
        /// its period is due again immediately.
        /// </summary>
        private void UpdateTime(DateTime start)
        {
            var now = Timeserver.MainServer.Now;
            var next = start + mPeriod;
            if (next - now < mSafeDelay)
            {
                next = now + mSafeDelay;
            }
            Time = next;
        }

        /// <summary>
        /// Execute the request if the time has passed or the request wasn't canceled before
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "The executed request is outside of the scope of this framework, then any kind of exception can be raised")]
        public override void DoRequest()
        {
            // A canceled request does nothing; ProcessNextPeriodicRequest then sees Canceled and
            // drops it.
            if (!Canceled)
            {
                object result = null;
                var start = Timeserver.MainServer.Now;
                try
                {
                    result = Execute();
                }
                catch (Exception e)
                {
                    // Time is moved forward before rethrowing, so the request is re-queued for its
                    // next slot rather than its past one.
                    UpdateTime(start);
                    mResult.OnException(e);
                    throw;
                }
                UpdateTime(start);
                mResult.OnCompleted(result);
            }
        }

        public IInvokePeriodicallyResult Result
        {
            get
            {
                return mResult;
            }
        }

        private InvokePeriodicallyResult mResult;
        private TimeSpan mPeriod;
        private TimeSpan mSafeDelay;
    }
}
