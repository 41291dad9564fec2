using System;
using LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineBase;

namespace LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineHart12X
{
    /// <summary>
    /// It's verified that the FDT/DTM Context has been correctly initialized..
    /// </summary>
    [CLSCompliant(false)]
    public class StateGoingOnline : LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineBase.StateGoingOnline
    {
        /// <summary>
        /// Accepts only an FsmHart12X, so this state serves the HART machine.
        /// </summary>
        public StateGoingOnline(FsmHart12X fsm):base(fsm)
        {
        }
    }
}
