/*
 * Moves kernel state changes and error logs onto one background thread that raises the
 * RapidControl events. The Kernel*Changed and KernelLogError methods convert each value, push it
 * on one of two queues and signal an AutoResetEvent; DoWork waits for that signal and, on each
 * wakeup, forwards all pending logs and then all pending state events. Each state kind remembers
 * the last value it forwarded, so repeated values are dropped. StopThread sets a flag and waits
 * for the thread, which keeps running until both queues are empty, and Dispose calls it before
 * releasing the event and the queues.
 */
using Agilent.RapidControl.ControlInterfaces;
using Agilent.RapidControl.Types;
using NLog;
using Persistent.Drivers.Utilities.Thread;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Threading;

namespace Persistent.Drivers.Libraries.RCnet.Notification
{
    public class KernelToControlIFEventsDispatcher : IKernelEventsDispatcher, IDisposable
    {
        /// <summary>
        /// Filled by KernelLogError on the caller's thread and emptied only by DispatchLogs on the
        /// dispatcher thread.
        /// </summary>
        private QueueThreadSafe<ErrorMessage> mErrorQueue;
        /// <summary>
        /// Filled by the four Kernel*Changed methods and emptied only by DispatchStateEvents on the
        /// dispatcher thread.
        /// </summary>
        private QueueThreadSafe<ControlIFEvent> mEventQueue;
        private Thread mThread;
        /// <summary>
        /// Set to 1 by StopThread; while it is 0, the loop in DoWork keeps waiting even when both
        /// queues are empty.
        /// </summary>
        private int mTerminated;
        /// <summary>
        /// Signalled after every push and by StopThread; it resets on each wait, and several pushes
        /// before one wakeup are all handled by the single drain that follows.
        /// </summary>
        private AutoResetEvent mAutoResetEvent;
        private Logger mLogger;
        /// <summary>
        /// Last value handed to each state event, stored as int; it holds -1 until the first event
        /// of that kind is processed.
        /// </summary>
        private int mLastReadyStateFired;
        private int mLastRunStateFired;
        private int mLastConnectionStateFired;
        private int mLastErrorStateFired;

        private void LogInfo(string message, params object[] args)
        {
            if (mLogger != null)
                mLogger.Info(CultureInfo.InvariantCulture, message, args);
        }

        /// <summary>
        /// Forwards an error state only when it differs from the last one processed. The stored
        /// value is updated even when nobody is subscribed, so a handler added later first hears of
        /// this state only after it changes again.
        /// </summary>
        private static void ProcessErrorState(KernelToControlIFEventsDispatcher eventDispatcher, ControlIFEvent myEvent)
        {
            if (eventDispatcher.mLastErrorStateFired != myEvent.EventValue)
            {
                if (eventDispatcher.SetDeviceErrorState != null)
                {
                    // The int was produced from an EDeviceErrorStates in KernelErrorStateChanged,
                    // so this cast restores the original value.
                    eventDispatcher.SetDeviceErrorState((EDeviceErrorStates)myEvent.EventValue);

                    ////Log
                    eventDispatcher.LogInfo("Error state changed from {0} to {1}", (EDeviceErrorStates)eventDispatcher.mLastErrorStateFired, (EDeviceErrorStates)myEvent.EventValue);
                }

                // This line runs only after the handler returns; if the handler throws, it is
                // skipped, so the same value is not treated as a repeat next time.
                eventDispatcher.mLastErrorStateFired = myEvent.EventValue;
            }
        }

        /// <summary>
        /// Uses the same repeat check and recording rule as ProcessErrorState, applied to
        /// connection states.
        /// </summary>
        private static void ProcessConnectionState(KernelToControlIFEventsDispatcher eventDispatcher, ControlIFEvent myEvent)
        {
            if (eventDispatcher.mLastConnectionStateFired != myEvent.EventValue)
            {
                if (eventDispatcher.SetDeviceConnectionState != null)
                {
                    eventDispatcher.SetDeviceConnectionState((EDeviceConnectionStates)myEvent.EventValue);
                    //Log
                    eventDispatcher.LogInfo("Connection state changed from {0} to {1}" , (EDeviceConnectionStates)eventDispatcher.mLastConnectionStateFired , (EDeviceConnectionStates)myEvent.EventValue);
                }
                eventDispatcher.mLastConnectionStateFired = myEvent.EventValue;
            }
        }

        /// <summary>
        /// Uses the same repeat check and recording rule as ProcessErrorState, applied to run
        /// states.
        /// </summary>
        private static void ProcessRunState(KernelToControlIFEventsDispatcher eventDispatcher, ControlIFEvent myEvent)
        {
            if (eventDispatcher.mLastRunStateFired != myEvent.EventValue)
            {
                if (eventDispatcher.SetDeviceRunState != null)
                {
                    eventDispatcher.SetDeviceRunState((EDeviceRunStates)myEvent.EventValue);

                    //Log
                    eventDispatcher.LogInfo("Run state changed from {0} to {1}", (EDeviceRunStates)eventDispatcher.mLastRunStateFired, (EDeviceRunStates)myEvent.EventValue);
                }
                eventDispatcher.mLastRunStateFired = myEvent.EventValue;
            }
        }

        /// <summary>
        /// Uses the same repeat check and recording rule as ProcessErrorState, applied to ready
        /// states.
        /// </summary>
        private static void ProcessReadyState(KernelToControlIFEventsDispatcher eventDispatcher, ControlIFEvent myEvent)
        {
            if (eventDispatcher.mLastReadyStateFired != myEvent.EventValue)
            {
                if (eventDispatcher.SetDeviceReadyState != null)
                {
                    eventDispatcher.SetDeviceReadyState((EDeviceReadyStates)myEvent.EventValue);
                    //Log
                    eventDispatcher.LogInfo("Ready state changed from {0} to {1}" , (EDeviceReadyStates)eventDispatcher.mLastReadyStateFired , (EDeviceReadyStates)myEvent.EventValue);
                }
                eventDispatcher.mLastReadyStateFired = myEvent.EventValue;
            }
        }

        private static void DispatchStateEvents(KernelToControlIFEventsDispatcher eventDispatcher)
        {
            // Drains until the queue is empty, so events pushed during the drain are handled in
            // the same pass.
            while (eventDispatcher.mEventQueue.Count > 0)
            {
                ControlIFEvent myEvent = eventDispatcher.mEventQueue.Pop();

                // An event kind without a case here is popped and ignored.
                switch (myEvent.Event)
                {
                    case EventType.ReadyStateEvent:
                        ProcessReadyState(eventDispatcher, myEvent);
                        break;
                    case EventType.RunStateEvent:
                        ProcessRunState(eventDispatcher, myEvent);
                        break;
                    case EventType.ConnectionStateEvent:
                        ProcessConnectionState(eventDispatcher, myEvent);
                        break;
                    case EventType.ErrorStateEvent:
                        ProcessErrorState(eventDispatcher, myEvent);
                        break;
                }
            }
        }

        private static void DispatchLogs(KernelToControlIFEventsDispatcher eventDispatcher)
        {
            while (eventDispatcher.mErrorQueue.Count > 0)
            {
                ErrorMessage myErrorMessage = eventDispatcher.mErrorQueue.Pop();

                // Without a LogError subscriber, messages are still popped, so they are discarded
                // rather than kept for a later subscriber.
                if (eventDispatcher.LogError != null)
                {
                    eventDispatcher.LogError(myErrorMessage.ErrorCode, myErrorMessage.DisplayMessage, myErrorMessage.InvariantMessage);
                }
            }
        }

      

        /// <summary>
        /// With no logger, LogInfo and the error logging in DoWork do nothing.
        /// </summary>
        public KernelToControlIFEventsDispatcher()
            : this(null)
        {
        }

        public KernelToControlIFEventsDispatcher(Logger logger)
        {
            mLogger = logger;
            // Using -1 to mean that nothing has fired yet lets the first event of each kind pass
            // the repeat check, as long as its converted value is not itself -1.
            mLastReadyStateFired = -1;
            mLastConnectionStateFired = -1;
            mLastRunStateFired = -1;
            mLastErrorStateFired = -1;
            mAutoResetEvent = new AutoResetEvent(false);
            mErrorQueue = new QueueThreadSafe<ErrorMessage>(16);
            mEventQueue = new QueueThreadSafe<ControlIFEvent>(64);
            // The thread starts here, before any handler can be attached; events processed before
            // a handler subscribes are dropped but still recorded as last fired.
            mThread = new Thread(DoWork);
            mThread.Name = "Unified ControlIFEventsDispatcher thread";
            // DoWork is static, so the instance is passed as the thread argument to reach its
            // queues and fields.
            mThread.Start(this);
        }

        #region IKernelEventsDispatcher Members

        public void KernelReadyStateChanged(ReadyStateType newState)
        {
            // Converting before queuing means the repeat check compares RapidControl values, not
            // driver values.
            mEventQueue.Push(new ControlIFEvent(EventType.ReadyStateEvent, (int)newState.DriverToRCNet()));
            // Wakes the dispatcher thread; without this signal the queued event would stay queued
            // until another push or StopThread sets it.
            mAutoResetEvent.Set();
        }

        public void KernelRunStateChanged(RunStateType newState)
        {
            mEventQueue.Push(new ControlIFEvent(EventType.RunStateEvent, (int)newState.DriverToRCNet()));
            mAutoResetEvent.Set();
        }

        public void KernelCommunicationStateChanged(CommunicationStateType newState)
        {
            // Example: a kernel sequence of Connecting then Offline converts to Offline twice, so
            // the second one is dropped as a repeat.
            mEventQueue.Push(new ControlIFEvent(EventType.ConnectionStateEvent, (int)newState.DriverToRCNet()));
            mAutoResetEvent.Set();
        }

        public void KernelErrorStateChanged(ErrorStateType newState)
        {
            mEventQueue.Push(new ControlIFEvent(EventType.ErrorStateEvent, (int)newState.DriverToRCNet()));
            mAutoResetEvent.Set();
        }

        public void KernelLogError(LogType logType, string localizedMessage, string englishMessage)
        {
            // The log type is mapped to an RC error code, for example LogWarningMessage to
            // Warning; the two texts are stored unchanged.
            mErrorQueue.Push(new ErrorMessage(logType.DriverToRCNet(), localizedMessage, englishMessage));
            mAutoResetEvent.Set();

        }

        #endregion

        /// <summary>
        /// Dispatching thread loop 
        /// wait on mAutoResetEvent, for 500ms or event then, pop all info/error messages and forward them
        /// </summary>
        /// <param name="argument"></param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public static void DoWork(object argument)
        {
            KernelToControlIFEventsDispatcher eventDispatcher = (KernelToControlIFEventsDispatcher)argument;

            try
            {
                // After StopThread sets mTerminated, the loop still runs until both queues are
                // empty, so pending logs and states are delivered before the thread ends.
                while ((eventDispatcher.mTerminated == 0) ||
                    (eventDispatcher.mErrorQueue.Count > 0) ||
                    (eventDispatcher.mEventQueue.Count > 0))
                {
                    // The 500 ms timeout lets the loop recheck mTerminated and the queue counts; a
                    // timeout on its own dispatches nothing.
                    if (eventDispatcher.mAutoResetEvent.WaitOne(500))
                    {
                        try
                        {
                            DoWorkOnce(eventDispatcher);
                        }
                        catch (Exception handlerException)
                        {
                            // A failing handler must not stop dispatching; re-signal so the rest of the queues is drained.
                            if (eventDispatcher.mLogger != null)
                            {
                                eventDispatcher.mLogger.Error("Exception in ControlIFEventsHandler.DoWorkOnce()", handlerException);
                            }
                            eventDispatcher.mAutoResetEvent.Set();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                //if something goes really bad here, just exit: we may have destroyed the connection
                if (eventDispatcher.mLogger != null)
                {
                    // Reached only when something outside DoWorkOnce throws, such as the wait
                    // itself; the thread then ends and nothing further is dispatched.
                    eventDispatcher.mLogger.Error("Exception in ControlIFEventsHandler.DoWork()", e);
                }
            }
        }

        internal static void DoWorkOnce(KernelToControlIFEventsDispatcher eventDispatcher)
        {
            // Logs go first: when a log and a state change are both pending at one wakeup, the log
            // reaches LogError before the state event is raised, whatever order they were pushed
            // in.
            DispatchLogs(eventDispatcher);

            DispatchStateEvents(eventDispatcher);
        }

        public void StopThread()
        {
            // A second call, such as the one from Dispose after an explicit stop, returns without
            // waiting again.
            if (mTerminated == 0)
            {
                Interlocked.Exchange(ref mTerminated, 1);

                // Wakes the thread at once instead of leaving it to wait up to 500 ms for the
                // timeout.
                mAutoResetEvent.Set();

                //10 seconds should be a lot more than enough
                mThread.Join(10000);
            }
        }

        /// <summary>
        /// Raised only on the dispatcher thread, never on the thread that reported the change; a
        /// handler that throws loses the event being processed, but dispatching continues.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1009:DeclareEventHandlersCorrectly")]
        public event ConnectionStateEventHandler SetDeviceConnectionState;

        [SuppressMessage("Microsoft.Design", "CA1009:DeclareEventHandlersCorrectly")]
        public event LogErrorEventHandler LogError;

        [SuppressMessage("Microsoft.Design", "CA1009:DeclareEventHandlersCorrectly")]
        public event RunStateEventHandler SetDeviceRunState;

        [SuppressMessage("Microsoft.Design", "CA1009:DeclareEventHandlersCorrectly")]
        public event ReadyStateEventHandler SetDeviceReadyState;

        [SuppressMessage("Microsoft.Design", "CA1009:DeclareEventHandlersCorrectly")]
        public event ErrorStateEventHandler SetDeviceErrorState;

        #region IDisposable Members
        /// <summary>
        /// Default finalizer if not disposed already
        /// </summary>
        ~KernelToControlIFEventsDispatcher()
        {
            // Passes false, so nothing is stopped or closed when the object is finalized.
            Dispose(false);
        }

        /// <summary>
        /// Clean up dispatcher class
        /// </summary>
        /// <param name="cleanManaged">Clean up .NET memory managed objects</param>
        protected virtual void Dispose(bool cleanManaged)
        {
            if (cleanManaged)
            {
                // Stops and waits for the thread first, because the thread still uses the event
                // and the queues that are closed below.
                StopThread();

                mAutoResetEvent.Close();
                mErrorQueue.Dispose();
                mEventQueue.Dispose();
            }
        }

        /// <summary>
        /// Clean up dispatcher class
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

    }
}
