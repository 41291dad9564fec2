using System;

namespace LANLAVAN.BRAMENO.EventArguments
{
    /// <summary>
    /// Data of a state change of a state machine.
    /// </summary>
    public class StateChangedEventArgs : EventArgs
    {
        private readonly IFsmState oldState;

        /// <summary>
        /// Initializes a new instance of the <see cref="StateChangedEventArgs"/> class.
        /// </summary>
        /// <param name="oldState">The state that was left.</param>
        public StateChangedEventArgs(IFsmState oldState)
        {
            this.oldState = oldState;
        }

        /// <summary>
        /// Gets whether the state that was left is of the given type or of a type derived from it.
        /// </summary>
        /// <param name="stateType">The type of state.</param>
        /// <returns><c>true</c> if the old state is of that type.</returns>
        public bool IsOldState(Type stateType)
        {
            return stateType != null && stateType.IsInstanceOfType(this.oldState);
        }
    }
}
