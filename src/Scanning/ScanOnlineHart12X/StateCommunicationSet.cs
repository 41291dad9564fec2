using System;
using LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineBase;

namespace LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineHart12X
{
    /// <summary>
    /// <para>This state represents the final state of the state machine to
    /// configure the communication. Most commands can be send in this state.</para>
    ///
    /// <para><see cref="StateOnline.OnTransactionRequest"/></para>
    /// </summary>
    [CLSCompliant(false)]
    public class StateCommunicationSet : LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineBase.StateCommunicationSet
    {
        /// <summary>
        /// Accepts only an FsmHart12X, so this state belongs to the HART machine.
        /// </summary>
        public StateCommunicationSet(FsmHart12X fsm):base(fsm)
        {
        }
    }
}
