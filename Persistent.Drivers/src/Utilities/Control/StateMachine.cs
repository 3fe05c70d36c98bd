/*
 * Tracks one current state of type T and drives its lifecycle hooks through IState, so every state
 * passed in must implement IState. Initialize sets the first state, raises StateChanged with a
 * null previous state, then enters it. ChangeState leaves the old state, swaps states, raises the
 * event, then enters the new one, so handlers see the new CurrentState before its EnterState runs.
 * Disposing leaves the current state.
 */
namespace Persistent.Drivers.Utilities.Control
{
    using System;

    public class StateMachine<T> : IStateMachine<T> where T : class
    {
        private event EventHandler<StateChangedEventArgs<T>> mStateChanged;

        private void EnterState()
        {
            (CurrentState as IState).EnterState();
        }

        private void LeaveState()
        {
            if (CurrentState != null)
            {
                (CurrentState as IState).LeaveState();
            }
        }

        protected void OnStateChanged(T previousState, T newState)
        {
            if (mStateChanged != null)
            {
                mStateChanged(this, new StateChangedEventArgs<T>(previousState, newState));
            }
        }

        ~StateMachine()
        {
            Dispose(false);
        }

        public void Initialize(T initialState)
        {
            CurrentState = initialState;
            OnStateChanged(null, CurrentState);
            EnterState();
        }

        public T CurrentState { get; private set; }

        public event EventHandler<StateChangedEventArgs<T>> StateChanged
        {
            add { mStateChanged += value; }
            remove { mStateChanged -= value; } 
        }

        public void ChangeState(T newState)
        {
            T previousState = CurrentState;
            LeaveState();
            CurrentState = newState;
            OnStateChanged(previousState, CurrentState);
            EnterState();
        }

        protected virtual void Dispose(bool cleanManaged)
        { 
            // The finalizer passes false, so state hooks run only on an explicit Dispose and never
            // on the finalizer thread.
            if (cleanManaged)
            {
                LeaveState();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
