/*
 * A Hart-specific going-offline state that only ties the base going-offline behaviour to an
 * FsmHart12X machine.
 */
using System;
using LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineBase;

namespace LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineHart12X
{
    [CLSCompliant(false)]
    public class StateGoingOffline : LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineBase.StateGoingOffline
    {
        public StateGoingOffline(FsmHart12X fsm):base(fsm)
        {
        }
    }
}
