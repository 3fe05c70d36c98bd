/*
 * Declares the state enums passed when kernel ready, run, communication and error states change,
 * the log kinds for kernel errors, and the dispatcher interface that delivers these notifications.
 * The dispatcher also exposes StopThread and Dispose for shutting it down.
 */
using System;

namespace Persistent.Drivers.Libraries.RCnet.Notification
{
    public enum ReadyStateType
    {
        NotReady = 0,
        Ready = 1
    }

    public enum RunStateType
    {
        Idle = 0,
        Download = 1,
        PreRun = 2,
        Injection = 3,
        Run = 4,
        PostRun = 5
    }

    public enum CommunicationStateType
    {
        Offline = 0,
        Connecting = 1,
        Online = 2
    }

    public enum LogType
    {
        /// <summary>
        /// Values are explicit, so casting an integer code maps to the same member even if members
        /// are reordered.
        /// </summary>
        LogAndAbortSequence = 0,   
        LogAndAbortCurrentRunOnly = 1,    
        LogAndAbortSequenceAfterRunCompletes = 2, 
        LogWarningMessage = 3,   
        LogInformationMessage = 4,   
        LogDataAuditTrailEntry = 5,    
        LogAndUserStoppedCurrentRun = 6,  
        Unknown = 7,
    }

    public enum ErrorStateType
    {
        /// <summary>
        /// Unknown is zero, so an unset ErrorStateType reads as Unknown, not Error or NoError.
        /// </summary>
        Unknown = 0,
        Error = 1,
        NoError = 2,
    }

    /// <summary>
    /// Internal, so it is not visible to code outside this assembly.
    /// </summary>
    internal enum EventType
    {
        
        ReadyStateEvent = 0 ,
        RunStateEvent = 1 ,
        ConnectionStateEvent = 2 ,
        ErrorStateEvent = 3 ,
    }

    public interface IKernelEventsDispatcher : IDisposable
    {
        void KernelReadyStateChanged(ReadyStateType newState);
        void KernelRunStateChanged(RunStateType newState);
        void KernelCommunicationStateChanged(CommunicationStateType newState);
        /// <summary>
        /// Both a localized message and an English one are passed with each logged error.
        /// </summary>
        void KernelLogError(LogType logType, string localizedMessage, string englishMessage);
        void KernelErrorStateChanged(ErrorStateType newState);
        void StopThread();
    }
}
