namespace LANLAVAN.BRAMENO.Fsm
{
    /// <summary>
    /// An event received by a <see cref="FiniteStateMachine"/>; it acts on the current state.
    /// </summary>
    public abstract class FsmEvent
    {
        /// <summary>
        /// Gets a text that describes the event, for logging.
        /// </summary>
        public virtual string Message
        {
            get
            {
                return this.GetType().Name + ":";
            }
        }

        /// <summary>
        /// Handles the event in the current state.
        /// </summary>
        /// <param name="fsmState">The current state.</param>
        public abstract void Execute(IFsmState fsmState);
    }
}
