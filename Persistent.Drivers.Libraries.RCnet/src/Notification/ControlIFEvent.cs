/*
 * Immutable pair of an event kind and a state value stored as int, so one queue can carry all four
 * state kinds.
 */
namespace Persistent.Drivers.Libraries.RCnet.Notification
{
    internal class ControlIFEvent
    {
        public ControlIFEvent(EventType eventType, int eventValue)
        {
            Event = eventType;
            EventValue = eventValue;
        }

        public EventType Event { get; private set; }
        public int EventValue { get; private set; }
    }
}
