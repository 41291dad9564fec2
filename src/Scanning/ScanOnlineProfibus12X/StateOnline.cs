/*
 * Adds Profibus read and write handling to the online state of the scan FSM. Each request goes to
 * the channel as a transaction and, if the channel accepts it, starts a one-shot timer named by
 * the request's invoke id that carries the caller's wait handle. The matching response finds that
 * timer by invoke id, applies its result to the FSM, then sets the handle and removes the timer.
 * If no response arrives, the inherited OnTimerEvent sets the handle and kills the timer, so a
 * later response finds no timer and is ignored.
 */
namespace LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineProfibus12X
{
    using System;
    using System.Data;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Zustand "Online" des FSM für den Profibus Scan Online Prozess.
    /// </summary>
    [CLSCompliant(false)]
    public class StateOnline : ScanOnlineBase.StateOnline
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StateOnline"/> class.
        /// </summary>
        /// <param name="fsm">FSM des Scan Online Prozesses.</param>
        public StateOnline(FsmProfibus12X fsm)
            : base(fsm)
        {
        }

        /// <summary>
        /// This method is called automatically for event ReadRequest.
        /// </summary>
        /// <param name="fsmEvent">The passed FSM event.</param>
        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1126:PrefixCallsCorrectly", Justification = "Reviewed. Suppression is OK here.")]
        public virtual void OnReadRequest(EventReadRequest fsmEvent)
        {
            if (null == fsmEvent)
            {
                throw new ArgumentNullException("fsmEvent");
            }

            // A refused request starts no timer; the else branch releases the waiting caller at
            // once.
            if (this.Fsm.Channel.FdtChannel.TransactionRequest(fsmEvent.InvokeId, fsmEvent.FieldbusFrame))
            {
                PropertyCollection properties = new PropertyCollection();
                // Stored with the timer so that OnReadResponse can pass it on to SetBlock.
                properties.Add("Identifier", fsmEvent.Identifier);
                // The timer links the response to this request by invoke id and limits the wait to
                // TimeoutToWait.
                this.CreateTimer(fsmEvent.InvokeId, fsmEvent.TimeoutToWait, properties, true, fsmEvent.EventToSet);
            }
            else
            {
                fsmEvent.EventToSet.Set();
            }
        }

        /// <summary>
        /// This method is called automatically for event ReadResponse.
        /// </summary>
        /// <param name="fsmEvent">The passed FSM event.</param>
        public virtual void OnReadResponse(EventReadResponse fsmEvent)
        {
            if (null == fsmEvent)
            {
                throw new ArgumentNullException("fsmEvent");
            }

            string timerName = fsmEvent.InvokeId;
            // No timer means the request already timed out or the invoke id is unknown; its caller
            // has been released, so nothing is done.
            if (this.TimerExists(timerName))
            {
                // Read while the timer still exists; this is null when the property is missing or
                // is not a string.
                string identifier = this.GetTimerProperty(timerName, "Identifier") as string;
                // Stopping first keeps a timeout from firing and releasing the caller while the
                // response is processed.
                this.StopTimer(timerName);
                try
                {
                    if (false == fsmEvent.ErrorOccurred())
                    {
                        // Responses from a different communication reference are dropped, but the
                        // finally block still releases the caller.
                        if (this.Fsm.CommunicationReference == fsmEvent.CommunicationReference)
                        {
                            FsmProfibus12X fsmProfibus = this.Fsm as FsmProfibus12X;
                            // A Slot or Index of -1 means the response has no block to store.
                            if (fsmEvent.Slot != -1 && fsmEvent.Index != -1)
                            {
                                if (fsmProfibus != null)
                                {
                                    fsmProfibus.SetBlock(identifier, fsmEvent.Slot, fsmEvent.Index, fsmEvent.ByteArray);
                                }
                            }
                        }
                    }
                }
                finally
                {
                    // Runs even if SetBlock throws, so the caller is never left waiting.
                    // SetTimerEvent reads the handle from the timer's properties, so it must come
                    // before KillTimer.
                    this.SetTimerEvent(timerName);
                    this.KillTimer(timerName);
                }
            }
        }

        /// <summary>
        /// This method is called automatically for event WriteRequest.
        /// </summary>
        /// <param name="fsmEvent">The passed FSM event.</param>
        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1126:PrefixCallsCorrectly", Justification = "Reviewed. Suppression is OK here.")]
        public virtual void OnWriteRequest(EventWriteRequest fsmEvent)
        {
            if (null == fsmEvent)
            {
                throw new ArgumentNullException("fsmEvent");
            }

            if (this.Fsm.Channel.FdtChannel.TransactionRequest(fsmEvent.InvokeId, fsmEvent.FieldbusFrame))
            {
                PropertyCollection properties = new PropertyCollection();
                // No identifier is stored, since a write response only reports success.
                this.CreateTimer(fsmEvent.InvokeId, fsmEvent.TimeoutToWait, properties, true, fsmEvent.EventToSet);
            }
            else
            {
                fsmEvent.EventToSet.Set();
            }
        }

        /// <summary>
        /// This method is called automatically for event WriteResponse.
        /// </summary>
        /// <param name="fsmEvent">The passed FSM event.</param>
        public virtual void OnWriteResponse(EventWriteResponse fsmEvent)
        {
            if (null == fsmEvent)
            {
                throw new ArgumentNullException("fsmEvent");
            }

            // Same order as OnReadResponse: stop the timer, apply the result, then release the
            // caller and remove the timer in finally.
            string timerName = fsmEvent.InvokeId;
            if (this.TimerExists(timerName))
            {
                this.StopTimer(timerName);
                try
                {
                    if (false == fsmEvent.ErrorOccurred())
                    {
                        if (this.Fsm.CommunicationReference == fsmEvent.CommunicationReference)
                        {
                            FsmProfibus12X fsmProfibus = this.Fsm as FsmProfibus12X;
                            if (fsmProfibus != null)
                            {
                                // Stored only for a response with no error on the current
                                // communication; otherwise the previous value stays.
                                fsmProfibus.WriteSucceeded = fsmEvent.WriteSucceeded;
                            }
                        }
                    }
                }
                finally
                {
                    this.SetTimerEvent(timerName);
                    this.KillTimer(timerName);
                }
            }
        }
    }
}
