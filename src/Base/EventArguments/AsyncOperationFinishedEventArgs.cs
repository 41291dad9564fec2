namespace LANLAVAN.BRAMENO.EventArguments
{
    using System;

    /// <summary>
    /// Tells that an asynchronous operation has ended, and how.
    /// </summary>
    public class AsyncOperationFinishedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AsyncOperationFinishedEventArgs"/> class.
        /// </summary>
        /// <param name="status">How the operation ended.</param>
        public AsyncOperationFinishedEventArgs(AsyncOperationStatus status)
        {
            this.Status = status;
        }

        /// <summary>
        /// Gets how the operation ended.
        /// </summary>
        public AsyncOperationStatus Status { get; private set; }
    }
}
