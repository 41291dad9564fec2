/*
 * Ties the shared abort event to the Hart12X scanning state machine and adds no behaviour of its
 * own.
 */
using LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineBase;

namespace LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineHart12X
{
    /// <summary>
    /// The abort event.
    /// </summary>
    [System.CLSCompliant(false)]
    public class EventAbort : ScanOnlineBase.EventAbort
    {
        /// <summary>
        /// Internal, so only this assembly can create it; the fsm and reference pass unchanged to
        /// the base.
        /// </summary>
        internal EventAbort(FsmHart12X fsm, string communicationReference)
            : base(fsm, communicationReference)
        {
        }
    }
}
