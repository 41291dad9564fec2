namespace LANLAVAN.BRAMENO.EventArguments
{
    /// <summary>
    /// The status of an asynchronous operation. The files name some states several ways; those
    /// names are aliases of one value.
    /// </summary>
    public enum AsyncOperationStatus
    {
        /// <summary>
        /// Created, not started yet.
        /// </summary>
        NotStarted,

        /// <summary>
        /// Created, not started yet (alias of <see cref="NotStarted"/>).
        /// </summary>
        Scheduled = NotStarted,

        /// <summary>
        /// Running.
        /// </summary>
        Running,

        /// <summary>
        /// Running (alias of <see cref="Running"/>).
        /// </summary>
        Working = Running,

        /// <summary>
        /// Running (alias of <see cref="Running"/>).
        /// </summary>
        Started = Running,

        /// <summary>
        /// Ended successfully.
        /// </summary>
        Completed,

        /// <summary>
        /// Ended successfully (alias of <see cref="Completed"/>).
        /// </summary>
        Succeeded = Completed,

        /// <summary>
        /// Ended successfully (alias of <see cref="Completed"/>).
        /// </summary>
        Success = Completed,

        /// <summary>
        /// Ended successfully (alias of <see cref="Completed"/>).
        /// </summary>
        CompletedSuccessfully = Completed,

        /// <summary>
        /// Ended by cancellation.
        /// </summary>
        Canceled,

        /// <summary>
        /// Ended with an error.
        /// </summary>
        Failed,

        /// <summary>
        /// Ended with an error (alias of <see cref="Failed"/>).
        /// </summary>
        Error = Failed,
    }
}
