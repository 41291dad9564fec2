using System;
using LANLAVAN.BRAMENO.EventArguments;

namespace LANLAVAN.BRAMENO
{
    /// <summary>
    /// A task that runs in the background and reports its outcome.
    /// </summary>
    public interface ITaskItem : IDisposable
    {
        /// <summary>
        /// Gets the status of the task.
        /// </summary>
        AsyncOperationStatus Status { get; }

        /// <summary>
        /// Gets the exception the task failed with, or null.
        /// </summary>
        System.Exception ErrorInformation { get; }

        /// <summary>
        /// Starts the task.
        /// </summary>
        void Start();

        /// <summary>
        /// Cancels the task.
        /// </summary>
        /// <returns>True if the task was canceled.</returns>
        bool Cancel();
    }
}
