using System;
using LANLAVAN.BRAMENO.EventArguments;
using LANLAVAN.BRAMENO.Progress;

namespace LANLAVAN.BRAMENO.Tasks
{
    /// <summary>
    /// Base of a task that runs in the background, with its progress item, held by the task handler
    /// from construction until it is disposed.
    /// </summary>
    public abstract class TaskItem : ITaskItem, IProgressProvider, IDisposable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TaskItem"/> class and adds it to the task handler.
        /// </summary>
        /// <param name="taskHandler">The task handler; may be <c>null</c>.</param>
        /// <param name="title">The title of the task.</param>
        /// <param name="initialText">The first text of its progress.</param>
        /// <param name="countTotal">The count that is 100 percent of its progress.</param>
        protected TaskItem(ITaskHandler taskHandler, ITranslatableString title, ITranslatableString initialText, int countTotal)
        {
            this.Id = Guid.NewGuid();
            this.TaskHandler = taskHandler;
            this.Status = AsyncOperationStatus.NotStarted;
            this.ProgressItem = new ProgressItem(null, this, initialText, countTotal, 0);
            if (taskHandler != null)
            {
                taskHandler.Add(this);
            }
        }

        /// <summary>
        /// Gets the id of the task.
        /// </summary>
        public Guid Id { get; private set; }

        /// <summary>
        /// Gets the task handler, or <c>null</c>.
        /// </summary>
        public ITaskHandler TaskHandler { get; private set; }

        /// <summary>
        /// Gets or sets the state of the task.
        /// </summary>
        public AsyncOperationStatus Status { get; protected set; }

        /// <summary>
        /// Gets or sets the exception the task failed with, or <c>null</c>.
        /// </summary>
        public System.Exception ErrorInformation { get; protected set; }

        /// <summary>
        /// Gets the progress of the task.
        /// </summary>
        public IProgressItem ProgressItem { get; private set; }

        /// <summary>
        /// Starts the task.
        /// </summary>
        public abstract void Start();

        /// <summary>
        /// Cancels the task.
        /// </summary>
        /// <returns><c>true</c> if the task ended canceled.</returns>
        public abstract bool Cancel();

        /// <summary>
        /// Ends the progress and removes the task from the task handler.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Ends the progress and removes the task from the task handler.
        /// </summary>
        /// <param name="disposing"><c>true</c> from <see cref="Dispose()"/>.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.ProgressItem.Dispose();
                if (this.TaskHandler != null)
                {
                    this.TaskHandler.Remove(this);
                }
            }
        }
    }
}
