namespace LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineBase
{
    using System;
    using System.Data;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Zustand "Kommunikation gesetzt" des FSM für den Scan Online Prozess.
    /// </summary>
    [CLSCompliant(false)]
    public class StateCommunicationSet : StateBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StateCommunicationSet"/> class.
        /// </summary>
        /// <param name="fsm">FSM des Scan Online Prozesses.</param>
        public StateCommunicationSet(FsmBase fsm)
            : base(fsm)
        {
        }

        /// <summary>
        /// This method is called automatically for event ConnectRequest.
        /// </summary>
        /// <param name="fsmEvent">The passed FSM event.</param>
        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1126:PrefixCallsCorrectly", Justification = "Reviewed. Suppression is OK here.")]
        public override void OnConnectRequest(EventConnectRequest fsmEvent)
        {
            if (null == fsmEvent)
            {
                throw new ArgumentNullException("fsmEvent");
            }

            // The timeout timer is armed, and the state changed, only when the channel accepted
            // the request. A rejected request leaves the state unchanged.
            if (this.Fsm.Channel.FdtChannel.ConnectRequest(this.Fsm, fsmEvent.InvokeId, this.Fsm.ProtocolId, fsmEvent.FieldbusFrame))
            {
                PropertyCollection properties = new PropertyCollection();
                // The caller's wait handle goes into the timer. It is released either by the
                // timeout or by the matching response, whichever comes first.
                this.CreateTimer(fsmEvent.InvokeId, fsmEvent.TimeoutToWait, properties, true, fsmEvent.EventToSet);
                ChangeState(typeof(StateGoingOnline));
            }
            else
            {
                // When the channel rejects the request, the caller is released at once, since no
                // response or timeout will follow.
                fsmEvent.EventToSet.Set();
            }
        }
    }
}
