/*
 * Timer driven by a fake time server instead of the clock. It checks its due time each time the
 * server raises TimeChanged, and once Now has reached that time it runs the callback
 * asynchronously through the delegate's BeginInvoke. ChangeTimer sets the due time relative to the
 * server's Now and checks at once, so a zero due time fires immediately.
 */
namespace Persistent.Drivers.Utilities
{
    using System;
    using System.Threading;

    internal sealed class DriverTimerFake : IDriverTimer
    {
        private TimeSpan mPeriod;
        private DateTime mNextDueTime;
        private FakeTimeserver mTimeserver;
        private TimerCallback mCallback;
        private object mCallbackParameter;
        private object mLock;

        private void mTimeserver_TimeChanged(object sender, EventArgs e)
        {
            lock (mLock)
            {
                if (mNextDueTime <= mTimeserver.Now)
                {
                    // A period of -1 tick marks a one-shot timer, which parks the due time at
                    // DateTime.MaxValue. Otherwise the due time advances one period per firing:
                    // for example, a timer due at 5 s with a 2 s period next fires at 7 s, even if
                    // the clock jumped past several periods.
                    if (mPeriod.Ticks != -1)
                    {
                        mNextDueTime += mPeriod;
                    }
                    else
                    {
                        mNextDueTime = DateTime.MaxValue;
                    }

                    AsyncCallback callbackEnd = new AsyncCallback(EndCallback);
                    mCallback.BeginInvoke(mCallbackParameter, callbackEnd, mCallback);
                }
            }
        }

        private void EndCallback(IAsyncResult ar)
        {
            // EndInvoke completes the asynchronous call and rethrows here any exception the
            // callback raised.
            TimerCallback callback = (TimerCallback)ar.AsyncState;
            callback.EndInvoke(ar);
        }

        public DriverTimerFake(TimerCallback callback, object callbackParameter, FakeTimeserver timeserver)
        {
            mLock = new object();
            mCallback = callback;
            mCallbackParameter = callbackParameter;
            mTimeserver = timeserver;
            mNextDueTime = DateTime.MaxValue;
            mTimeserver.TimeChanged += new EventHandler<EventArgs>(mTimeserver_TimeChanged);
        }

        public void ChangeTimer(TimeSpan dueTime, TimeSpan period)
        {
            lock (mLock)
            {
                mNextDueTime = mTimeserver.Now + dueTime;
                mPeriod = period;
                mTimeserver_TimeChanged(this, null);
            }
        }

        public void ChangeTimer(TimeSpan dueTime)
        {
            ChangeTimer(dueTime, new TimeSpan(-1));
        }

        public void StopTimer()
        {
            lock (mLock)
            {
                mNextDueTime = DateTime.MaxValue;
                mPeriod = new TimeSpan(-1);
            }
        }

        public void Dispose()
        {
            StopTimer();
            mTimeserver.TimeChanged -= new EventHandler<EventArgs>(mTimeserver_TimeChanged);
            GC.SuppressFinalize(this);
        }
    }
}
