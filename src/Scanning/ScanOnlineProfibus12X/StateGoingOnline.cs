namespace LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineProfibus12X
{
    using System;

    /// <summary>
    /// Zustand "Gehe Online" des FSM für den Profibus Scan Online Prozess.
    /// </summary>
    [CLSCompliant(false)]
    public class StateGoingOnline : ScanOnlineBase.StateGoingOnline
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StateGoingOnline"/> class.
        /// </summary>
        /// <param name="fsm">FSM des Scan Online Prozesses.</param>
        public StateGoingOnline(FsmProfibus12X fsm)
            : base(fsm)
        {
        }
    }
}
