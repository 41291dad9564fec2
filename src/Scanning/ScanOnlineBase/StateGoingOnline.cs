namespace LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineBase
{
    using System;
    using LANLAVAN.BRAMENO.EventArguments;

    /// <summary>
    /// Zustand "Gehe Online" des FSM für den Scan Online Prozess.
    /// </summary>
    [CLSCompliant(false)]
    public class StateGoingOnline : StateBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StateGoingOnline"/> class.
        /// </summary>
        /// <param name="fsm">FSM des Scan Online Prozesses.</param>
        public StateGoingOnline(FsmBase fsm)
            : base(fsm)
        {
        }

        /// <summary>
        /// This method is called automatically for event ConnectResponse.
        /// </summary>
        /// <param name="fsmEvent">The passed FSM event.</param>
        public override void OnConnectResponse(EventConnectResponse fsmEvent)
        {
            if (null == fsmEvent)
            {
                throw new ArgumentNullException("fsmEvent");
            }

            // The response is matched to its request through the timer named by the invoke id.
            // Responses without a live timer are ignored.
            string timerName = fsmEvent.InvokeId;
            if (this.TimerExists(timerName))
            {
                this.KillTimer(timerName);
                // The FSM goes online only on an error-free response that carries a non-empty
                // communication reference. Otherwise it returns to the communication-set state
                // with no reference stored.
                if (false == fsmEvent.CommunicationErrorOccurred)
                {
                    if (fsmEvent.CommunicationReference.Length > 0)
                    {
                        // This stored reference is what later abort, disconnect, read and write
                        // responses are compared against.
                        this.Fsm.CommunicationReference = fsmEvent.CommunicationReference;
                        ChangeState(typeof(StateOnline));
                        return;
                    }
                }

                ChangeState(typeof(StateCommunicationSet));
            }
        }

        /// <summary>
        /// This method is called automatically for event TimerEvent.
        /// </summary>
        /// <param name="e">The passed TimerEvent event args.</param>
        public override void OnTimerEvent(TimerEventArgs e)
        {
            if (null == e)
            {
                throw new ArgumentNullException("e");
            }

            string timerName = e.Hint.Name;
            // On timeout the connect is treated as failed, and the FSM returns to the
            // communication-set state.
            if (e.Hint.Name == timerName && e.Hint.EventType == TimerEventType.Once)
            {
                this.Fsm.TimerHandler.KillTimer(timerName);
                ChangeState(typeof(StateCommunicationSet));
            }
            else
            {
                base.OnTimerEvent(e);
            }
        }
    }
}
