namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// The state of a DTM: the runtime's states and the states the nodes ask for.
    /// </summary>
    public enum DtmState
    {
        /// <summary>
        /// The data set has been uploaded.
        /// </summary>
        DataUploaded,

        /// <summary>
        /// Idle.
        /// </summary>
        Idle,

        /// <summary>
        /// Online and active.
        /// </summary>
        OnlineActive,

        /// <summary>
        /// The online operation is done.
        /// </summary>
        OnlineDone,

        /// <summary>
        /// The online operation failed.
        /// </summary>
        OnlineError,

        /// <summary>
        /// The online operation was interrupted.
        /// </summary>
        OnlineInterrupted,

        /// <summary>
        /// A segment is retransmitted.
        /// </summary>
        SegmentRetransmission,

        /// <summary>
        /// The data set has not been uploaded.
        /// </summary>
        NotUploaded,

        /// <summary>
        /// Busy.
        /// </summary>
        Busy,

        /// <summary>
        /// Online.
        /// </summary>
        Online,

        /// <summary>
        /// Offline.
        /// </summary>
        Offline,

        /// <summary>
        /// A full dialog is open.
        /// </summary>
        FullDialog,

        /// <summary>
        /// A maintenance dialog is open.
        /// </summary>
        MaintenanceDialog,

        /// <summary>
        /// A read-only dialog is open.
        /// </summary>
        ReadOnlyDialog,

        /// <summary>
        /// Disconnected.
        /// </summary>
        Disconnected,
    }
}
