namespace LANLAVAN.BRAMENO.EventArguments
{
    /// <summary>
    /// Says which timer elapsed.
    /// </summary>
    public class TimerEventHint
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TimerEventHint"/> class.
        /// </summary>
        /// <param name="name">The name of the timer.</param>
        /// <param name="eventType">The kind of the timer.</param>
        public TimerEventHint(string name, TimerEventType eventType)
        {
            this.Name = name;
            this.EventType = eventType;
        }

        /// <summary>
        /// Gets the name of the timer.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets the kind of the timer.
        /// </summary>
        public TimerEventType EventType { get; private set; }
    }
}
