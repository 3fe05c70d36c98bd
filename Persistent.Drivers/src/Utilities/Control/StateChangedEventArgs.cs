/*
 * Event data holding the state before and after a change, typed by T so any kind of state can be
 * reported.
 */
using System;

namespace Persistent.Drivers.Utilities.Control
{
    public class StateChangedEventArgs<T> : EventArgs
    {
        public StateChangedEventArgs(T previousState, T newState)
        {
            PreviousState = previousState;
            NewState = newState;
        }

        public T PreviousState { get; private set; }
        public T NewState { get; private set; }
    }
}
