/*
 * Tests KernelToControlIFEventsDispatcher, which turns kernel notifications into host events on a
 * thread of its own. Communication and run states arrive converted to the host's enums and only
 * when they change; log errors arrive with an error code and both the displayed and the invariant
 * text. Results are checked after the using block, once Dispose has drained the queues.
 */
namespace FusionGC.Tests.Glue
{
    using System.Collections.Generic;
    using Agilent.RapidControl.Types;
    using Persistent.Drivers.Libraries.RCnet.Notification;
    using Xunit;

    public class KernelToControlIFEventsDispatcherTests
    {
        [Fact]
        public void StatesReachTheHostConvertedAndOnlyWhenTheyChange()
        {
            var connection = new List<EDeviceConnectionStates>();
            var run = new List<EDeviceRunStates>();
            // Dispose drains both queues before the dispatching thread ends.
            using (var dispatcher = new KernelToControlIFEventsDispatcher())
            {
                dispatcher.SetDeviceConnectionState += connection.Add;
                dispatcher.SetDeviceRunState += run.Add;
                dispatcher.KernelCommunicationStateChanged(CommunicationStateType.Connecting);
                dispatcher.KernelCommunicationStateChanged(CommunicationStateType.Offline);
                // Three kernel states yield only Offline and Online, so Connecting gives no
                // separate host event.
                dispatcher.KernelCommunicationStateChanged(CommunicationStateType.Online);
                dispatcher.KernelRunStateChanged(RunStateType.PreRun);
                // The repeated PreRun is not a change and yields no second event.
                dispatcher.KernelRunStateChanged(RunStateType.PreRun);
                dispatcher.KernelRunStateChanged(RunStateType.Run);
            }

            // Compared as text: under Mono, xunit sees the elements of an enum array as Int32.
            Assert.Equal("Offline Online", string.Join(" ", connection));
            Assert.Equal("PreRun Run", string.Join(" ", run));
        }

        [Fact]
        public void LogMessagesReachTheHostWithItsErrorCodeAndBothTexts()
        {
            var logs = new List<string>();
            using (var dispatcher = new KernelToControlIFEventsDispatcher())
            {
                // The error code is joined as its enum name, so the expected entries read "Error"
                // and "Warning".
                dispatcher.LogError += (code, display, invariant) => logs.Add(code + " " + display + " " + invariant);
                // A host handler that throws does not stop the messages after it.
                dispatcher.LogError += (code, display, invariant) =>
                {
                    if (display == "Fehler")
                    {
                        throw new System.InvalidOperationException(display);
                    }
                };
                // LogAndAbortSequenceAfterRunCompletes arrives as Error and LogWarningMessage as
                // Warning; the first handler records each message before the second throws on
                // "Fehler", and the warning still arrives afterwards.
                dispatcher.KernelLogError(LogType.LogAndAbortSequenceAfterRunCompletes, "Fehler", "failure");
                dispatcher.KernelLogError(LogType.LogWarningMessage, "Achtung", "warning");
            }

            Assert.Equal(new[] { "Error Fehler failure", "Warning Achtung warning" }, logs);
        }
    }
}
