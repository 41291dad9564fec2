namespace LANLAVAN.BRAMENO.EventArguments
{
    /// <summary>
    /// The state of an operation that runs in the background.
    /// </summary>
    public enum AsyncOperationStatus
    {
        /// <summary>Not started yet.</summary>
        NotStarted,

        /// <summary>Running.</summary>
        Running,

        /// <summary>Ended successfully.</summary>
        Succeeded,

        /// <summary>Ended with an error.</summary>
        Failed,

        /// <summary>Canceled.</summary>
        Canceled,
    }
}
