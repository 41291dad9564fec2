namespace LANLAVAN.BRAMENO.EventArguments
{
    /// <summary>
    /// The state in which an asynchronous operation has ended.
    /// </summary>
    public enum AsyncOperationStatus
    {
        /// <summary>
        /// The operation ran to its end.
        /// </summary>
        Completed,

        /// <summary>
        /// The operation was stopped before its end.
        /// </summary>
        Canceled,
    }
}
