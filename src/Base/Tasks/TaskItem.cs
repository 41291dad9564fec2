using System;
using LANLAVAN.BRAMENO.EventArguments;
using LANLAVAN.BRAMENO.Progress;

namespace LANLAVAN.BRAMENO.Tasks
{
    /// <summary>
    /// Base of the tasks that run in the background: registers with the task handler, holds the
    /// status, the error and the progress of the task.
    /// </summary>
    public abstract class TaskItem : ITaskItem
    {
        private volatile AsyncOperationStatus status;

        private bool disposed;

        /// <summary>
        /// Initializes a new instance of the <see cref="TaskItem"/> class and adds it to the task handler.
        /// </summary>
        /// <param name="taskHandler">The task handler, or null.</param>
        /// <param name="title">The title of the task.</param>
        /// <param name="initialText">The first progress text.</param>
        /// <param name="countTotal">The count that means complete.</param>
        protected TaskItem(ITaskHandler taskHandler, ITranslatableString title, ITranslatableString initialText, int countTotal)
        {
            this.Id = Guid.NewGuid();
            this.status = AsyncOperationStatus.NotStarted;
            this.TaskHandler = taskHandler;
            this.ProgressItem = new ProgressItem(null, null, initialText, countTotal);
            if (taskHandler != null)
            {
                taskHandler.Add(this);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TaskItem"/> class and adds it to the task handler.
        /// </summary>
        /// <param name="taskHandler">The task handler, or null.</param>
        /// <param name="title">The title of the task.</param>
        /// <param name="initialText">The first progress text.</param>
        /// <param name="progressMode">How the progress is measured; determined progress counts in percent.</param>
        protected TaskItem(ITaskHandler taskHandler, ITranslatableString title, ITranslatableString initialText, BasicProgressMode progressMode)
            : this(taskHandler, title, initialText, 100)
        {
        }

        /// <summary>
        /// Gets the id of the task.
        /// </summary>
        public Guid Id { get; }

        /// <summary>
        /// Gets the task handler the task is registered with, or null.
        /// </summary>
        public ITaskHandler TaskHandler { get; }

        /// <summary>
        /// Gets the progress of the task.
        /// </summary>
        public IProgressItem ProgressItem { get; }

        /// <summary>
        /// Gets or sets the status of the task.
        /// </summary>
        public AsyncOperationStatus Status
        {
            get { return this.status; }
            protected set { this.status = value; }
        }

        /// <summary>
        /// Gets or sets the exception the task failed with, or null.
        /// </summary>
        public System.Exception ErrorInformation { get; protected set; }

        /// <summary>
        /// Starts the task.
        /// </summary>
        public abstract void Start();

        /// <summary>
        /// Cancels the task.
        /// </summary>
        /// <returns>True if the task was canceled.</returns>
        public abstract bool Cancel();

        /// <summary>
        /// Releases the task: ends its progress and removes it from the task handler.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the task.
        /// </summary>
        /// <param name="disposing">True when called from <see cref="Dispose()"/>.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing && !this.disposed)
            {
                this.disposed = true;
                this.ProgressItem.Dispose();
                if (this.TaskHandler != null)
                {
                    this.TaskHandler.Remove(this);
                }
            }
        }
    }
}
