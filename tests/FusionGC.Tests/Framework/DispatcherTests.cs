/*
 * Tests ActiveDispatcher, which runs queued delegates on a thread of its own once Start is called.
 * Invoke queues a delegate with its arguments and returns an IInvokeResult to wait on; an
 * exception in the delegate is both rethrown through ThrowExceptionIfAny and raised on
 * OnException, and the dispatcher keeps serving later requests. InvokePeriodically takes its time
 * from the static Timeserver.MainServer, which the last test swaps for a FakeTimeserver so that
 * time moves only when IncrementTime is called.
 */
namespace FusionGC.Tests.Framework
{
    using System;
    using System.Threading;
    using Persistent.Drivers.Utilities;
    using Persistent.Drivers.Utilities.Control;
    using Xunit;

    public class DispatcherTests
    {
        [Fact]
        public void InvokedRequestRunsOnTheDispatcherThreadAndReturnsItsResult()
        {
            using (var dispatcher = new ActiveDispatcher())
            {
                dispatcher.Start();
                // The delegate returns the thread it ran on and the sum of its arguments, 2 + 3 =
                // 5; comparing that thread with the test's own thread shows the call ran
                // elsewhere.
                IInvokeResult result = dispatcher.Invoke(args => new[] { Thread.CurrentThread.ManagedThreadId, (int)args[0] + (int)args[1] }, 2, 3);

                // WaitForCompletion returns false if the request is not done within 5000 ms, which
                // fails the test instead of hanging it.
                Assert.True(result.WaitForCompletion(5000));
                // Checked before Result is read, so a failure in the delegate shows up as its own
                // exception rather than as an invalid cast.
                result.ThrowExceptionIfAny();
                var values = (int[])result.Result;
                Assert.NotEqual(Thread.CurrentThread.ManagedThreadId, values[0]);
                Assert.Equal(5, values[1]);
            }
        }

        [Fact]
        public void ExceptionInARequestReachesTheCallerAndTheOnExceptionEvent()
        {
            using (var dispatcher = new ActiveDispatcher())
            {
                Exception reported = null;
                dispatcher.OnException += (sender, e) => reported = e.CaughtException;
                dispatcher.Start();
                IInvokeResult result = dispatcher.Invoke(args => { throw new InvalidOperationException("boom"); });

                Assert.True(result.WaitForCompletion(5000));
                var thrown = Assert.Throws<InvalidOperationException>(() => result.ThrowExceptionIfAny());
                // Waiting on the dispatcher itself gives the OnException handler time to run
                // before reported is compared.
                Assert.True(dispatcher.WaitForCompletion(5000));
                // Assert.Same demands the very same exception object on both paths, not an equal
                // copy.
                Assert.Same(thrown, reported);

                // The dispatcher goes on with the next request.
                IInvokeResult next = dispatcher.Invoke(args => "ok");
                Assert.True(next.WaitForCompletion(5000));
                Assert.Equal("ok", next.Result);
            }
        }

        [Fact]
        public void PeriodicRequestRunsEachPeriodOfServerTimeUntilCanceled()
        {
            var time = new FakeTimeserver(new DateTime(2020, 1, 1));
            // MainServer is static and shared by every test, so the finally block resets it even
            // when an assertion fails.
            Timeserver.MainServer = time;
            try
            {
                using (var ran = new AutoResetEvent(false))
                using (var dispatcher = new ActiveDispatcher())
                {
                    dispatcher.Start();
                    IInvokePeriodicallyResult periodic = dispatcher.InvokePeriodically(TimeSpan.FromSeconds(10), false, args => ran.Set());
                    // Fake time has not moved yet, so no run within 300 ms shows the first run
                    // waits for a full period instead of starting at once.
                    Assert.False(ran.WaitOne(300));

                    for (int i = 0; i < 3; i++)
                    {
                        // Each 10-second step of fake time must give one run; the AutoResetEvent
                        // clears after each WaitOne, so every run is counted once.
                        time.IncrementTime(TimeSpan.FromSeconds(10));
                        Assert.True(ran.WaitOne(5000));
                    }

                    periodic.Cancel();
                    // After Cancel, a full period of fake time passes with no run within 500 ms.
                    time.IncrementTime(TimeSpan.FromSeconds(10));
                    Assert.False(ran.WaitOne(500));
                }
            }
            finally
            {
                Timeserver.Reset();
            }
        }
    }
}
