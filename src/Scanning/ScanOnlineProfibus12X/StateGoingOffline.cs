namespace LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineProfibus12X
{
    using System;

    /// <summary>
    /// Zustand "Gehe Offline" des FSM für den Profibus Scan Online Prozess.
    /// </summary>
    [CLSCompliant(false)]
    public class StateGoingOffline : ScanOnlineBase.StateGoingOffline
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StateGoingOffline"/> class.
        /// </summary>
        /// <param name="fsm">FSM des Scan Online Prozesses.</param>
        public StateGoingOffline(FsmProfibus12X fsm)
            : base(fsm)
        {
        }
    }
}
