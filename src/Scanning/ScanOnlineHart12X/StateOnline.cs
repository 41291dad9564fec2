using System;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineBase;
using Fdt.Interfaces;

namespace LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineHart12X
{
    /// <summary>
    /// The online representation of the available device. It's not connected to the transport layer.
    /// </summary>
    [CLSCompliant(false)]
    public class StateOnline : LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineBase.StateOnline
    {
        public StateOnline(FsmHart12X fsm):base(fsm)
        {
        }

        /// <summary>
        /// This event creates a timer and sends a transaction request to the selected device. It waits
        /// then for a response or timeout which raises a <i>Failed</i> event and go offline.
        /// </summary>
        /// <param name="fsmEvent">Represents the <see cref="IFsmEvent.EventType"/> <see cref="EventType.TransactionRequest"/>.</param>
        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1126:PrefixCallsCorrectly", Justification = "Reviewed. Suppression is OK here.")]
        public override void OnTransactionRequest(ScanOnlineBase.EventTransactionRequest fsmEvent)
        {
            if (fsmEvent == null)
            {
                throw new ArgumentNullException("fsmEvent");
            }

            // If the channel refuses the request, the waiter is released at once. No response is
            // stored, so the reader counts the attempt as failed.
            if (this.Fsm.Channel.FdtChannel.TransactionRequest(fsmEvent.InvokeId, fsmEvent.FieldbusFrame))
            {
                PropertyCollection propertyCollection = new PropertyCollection();
                // The timer is keyed by InvokeId, so that the matching response can find and stop
                // it.
                this.CreateTimer(fsmEvent.InvokeId,
                    fsmEvent.TimeoutToWait,
                    propertyCollection,
                    true,
                    fsmEvent.EventToSet);
            }
            else
            {
                fsmEvent.EventToSet.Set();
            }
        }

        /// <summary>
        /// Stops the currently activated timer to prevent raising a <i>Failed</i> event.
        /// </summary>
        public override void OnTransactionResponse(ScanOnlineBase.EventTransactionResponse fsmEvent)
        {
            if (fsmEvent == null)
            {
                throw new ArgumentNullException("fsmEvent");
            }

            string invokeId = fsmEvent.InvokeId;

            // A response with no live timer, such as one arriving after its timeout, is ignored.
            // It then cannot overwrite the table or set the event twice.
            if (this.TimerExists(invokeId))
            {
                this.StopTimer(invokeId);

                try
                {
                    if (!fsmEvent.ErrorOccurred())
                    {
                        // Only answers on the current communication reference are stored.
                        if (this.Fsm.CommunicationReference == fsmEvent.CommunicationReference)
                        {
                            FsmHart12X hartFsm = this.Fsm as FsmHart12X;
                            EventTransactionResponse t = fsmEvent as EventTransactionResponse;

                            // Negative command numbers are never stored.
                            if (hartFsm != null && t != null && t.Command >= 0)
                            {
                                // An existing entry is overwritten, because Add would throw on a
                                // duplicate command.
                                if (hartFsm.CommandResponseMessages.ContainsKey(t.Command))
                                {
                                    hartFsm.CommandResponseMessages[t.Command] = t.ByteArray;
                                }
                                else
                                {
                                    hartFsm.CommandResponseMessages.Add(t.Command, t.ByteArray);
                                }
                            }
                        }
                    }
                }
                finally
                {
                    // The answer is stored before the event is set, so the woken reader finds it.
                    // The finally block still wakes the reader and removes the timer if storing
                    // throws.
                    this.SetTimerEvent(invokeId);
                    this.KillTimer(invokeId);
                }
            }
        }
    }
}
