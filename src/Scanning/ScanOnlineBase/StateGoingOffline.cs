namespace LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineBase
{
    using System;
    using LANLAVAN.BRAMENO.EventArguments;

    /// <summary>
    /// Zustand "Gehe Offline" des FSM für den Scan Online Prozess.
    /// </summary>
    [CLSCompliant(false)]
    public class StateGoingOffline : StateBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StateGoingOffline"/> class.
        /// </summary>
        /// <param name="fsm">FSM des Scan Online Prozesses.</param>
        public StateGoingOffline(FsmBase fsm)
            : base(fsm)
        {
        }

        /// <summary>
        /// This method is called automatically for event DisconnectResponse.
        /// </summary>
        /// <param name="fsmEvent">The passed FSM event.</param>
        public override void OnDisconnectResponse(EventDisconnectResponse fsmEvent)
        {
            if (null == fsmEvent)
            {
                throw new ArgumentNullException("fsmEvent");
            }

            // The response is matched to its request through the timer named by the invoke id. A
            // response with no live timer, such as a late one after the timeout, is ignored.
            string timerName = fsmEvent.InvokeId;
            if (this.TimerExists(timerName))
            {
                this.KillTimer(timerName);
                // The FSM leaves the online state only on an error-free response for the current
                // reference. Any error or mismatched reference falls back to online, because the
                // link is still considered up.
                if (false == fsmEvent.CommunicationErrorOccurred)
                {
                    if (this.Fsm.CommunicationReference == fsmEvent.CommunicationReference)
                    {
                        this.Fsm.CommunicationReference = string.Empty;
                        ChangeState(typeof(StateCommunicationSet));
                        return;
                    }
                }

                ChangeState(typeof(StateOnline));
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
            // On timeout the disconnect is treated as failed, and the FSM returns to online with
            // its reference kept.
            if (e.Hint.Name == timerName && e.Hint.EventType == TimerEventType.Once)
            {
                this.Fsm.TimerHandler.KillTimer(timerName);
                ChangeState(typeof(StateOnline));
            }
            else
            {
                base.OnTimerEvent(e);
            }
        }
    }
}
