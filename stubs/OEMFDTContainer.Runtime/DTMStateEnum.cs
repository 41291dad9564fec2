// Stand-in for the FDT container runtime's state of a DTM (OEMFDTContainer.Runtime.DTMStateEnum).
namespace OEMFDTContainer.Runtime
{
    /// <summary>The FDT container runtime's state of a DTM.</summary>
    public enum DTMStateEnum
    {
        /// <summary>Data uploaded.</summary>
        DTMState_DataUploaded,

        /// <summary>Idle.</summary>
        DTMState_Idle,

        /// <summary>Online and active.</summary>
        DTMState_OnlineActive,

        /// <summary>Online operation done.</summary>
        DTMState_OnlineDone,

        /// <summary>Online error.</summary>
        DTMState_OnlineError,

        /// <summary>Online operation interrupted.</summary>
        DTMState_OnlineInterrupted,

        /// <summary>Segment retransmission.</summary>
        DTMState_SegmentRetransmission,
    }
}
