namespace LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineProfibus12X
{
    using System;

    /// <summary>
    /// Zustand "Kommunikation gesetzt" des FSM für den Profibus Scan Online Prozess.
    /// </summary>
    [CLSCompliant(false)]
    public class StateCommunicationSet : ScanOnlineBase.StateCommunicationSet
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StateCommunicationSet"/> class.
        /// </summary>
        /// <param name="fsm">FSM des Scan Online Prozesses.</param>
        public StateCommunicationSet(FsmProfibus12X fsm)
            : base(fsm)
        {
        }
    }
}
