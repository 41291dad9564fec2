namespace LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineBase
{
    using System;
    using System.Data;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Zustand "Online" des FSM für den Scan Online Prozess.
    /// </summary>
    [CLSCompliant(false)]
    public class StateOnline : StateBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StateOnline"/> class.
        /// </summary>
        /// <param name="fsm">FSM des Scan Online Prozesses.</param>
        public StateOnline(FsmBase fsm)
            : base(fsm)
        {
        }

        /// <summary>
        /// This method is called automatically for event DisconnectRequest.
        /// </summary>
        /// <param name="fsmEvent">The passed FSM event.</param>
        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1126:PrefixCallsCorrectly", Justification = "Reviewed. Suppression is OK here.")]
        public override void OnDisconnectRequest(EventDisconnectRequest fsmEvent)
        {
            if (null == fsmEvent)
            {
                throw new ArgumentNullException("fsmEvent");
            }

            // The timer and the state change depend on the channel accepting the disconnect. The
            // timer carries no wait handle: the caller is released when the FSM leaves
            // StateGoingOffline on the response or the timeout.
            if (this.Fsm.Channel.FdtChannel.DisconnectRequest(fsmEvent.InvokeId, fsmEvent.FieldbusFrame))
            {
                PropertyCollection properties = new PropertyCollection();
                this.CreateTimer(fsmEvent.InvokeId, fsmEvent.TimeoutToWait, properties, true, null);
                ChangeState(typeof(StateGoingOffline));
            }
            else
            {
                // When the channel rejects the disconnect, the caller is released at once and the
                // FSM stays online.
                fsmEvent.EventToSet.Set();
            }
        }
    }
}
