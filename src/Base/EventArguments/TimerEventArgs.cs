using System;

namespace LANLAVAN.BRAMENO.EventArguments
{
    /// <summary>
    /// Data of an elapsed timer of a state machine.
    /// </summary>
    public class TimerEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TimerEventArgs"/> class.
        /// </summary>
        /// <param name="name">The name of the timer.</param>
        /// <param name="eventType">The kind of the timer.</param>
        public TimerEventArgs(string name, TimerEventType eventType)
        {
            this.Hint = new TimerEventHint(name, eventType);
        }

        /// <summary>
        /// Gets which timer elapsed.
        /// </summary>
        public TimerEventHint Hint { get; private set; }
    }
}
