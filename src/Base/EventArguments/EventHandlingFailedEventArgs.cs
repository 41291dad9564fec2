using System;
using LANLAVAN.BRAMENO.Fsm;

namespace LANLAVAN.BRAMENO.EventArguments
{
    /// <summary>
    /// Data of an event that a state machine failed to handle.
    /// </summary>
    public class EventHandlingFailedEventArgs : EventArgs
    {
        private readonly IFsmState currentState;

        /// <summary>
        /// Initializes a new instance of the <see cref="EventHandlingFailedEventArgs"/> class.
        /// </summary>
        /// <param name="fsmEvent">The event that failed.</param>
        /// <param name="currentState">The state that handled it.</param>
        public EventHandlingFailedEventArgs(FsmEvent fsmEvent, IFsmState currentState)
        {
            this.FsmEvent = fsmEvent;
            this.currentState = currentState;
        }

        /// <summary>
        /// Gets the event that failed.
        /// </summary>
        public FsmEvent FsmEvent { get; private set; }

        /// <summary>
        /// Gets whether the state that handled the event is of the given type or of a type derived from it.
        /// </summary>
        /// <param name="stateType">The type of state.</param>
        /// <returns><c>true</c> if the state is of that type.</returns>
        public bool IsCurrentState(Type stateType)
        {
            return stateType != null && stateType.IsInstanceOfType(this.currentState);
        }
    }
}
