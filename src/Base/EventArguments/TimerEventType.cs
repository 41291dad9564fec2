namespace LANLAVAN.BRAMENO.EventArguments
{
    /// <summary>
    /// The kind of a timer that elapsed.
    /// </summary>
    public enum TimerEventType
    {
        /// <summary>
        /// A timer that elapses once.
        /// </summary>
        Once,
    }
}
