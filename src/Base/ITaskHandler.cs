namespace LANLAVAN.BRAMENO
{
    /// <summary>
    /// Keeps the tasks of the application, e.g. to show their progress.
    /// </summary>
    public interface ITaskHandler
    {
        /// <summary>
        /// Adds a task.
        /// </summary>
        /// <param name="taskItem">The task to add.</param>
        void Add(ITaskItem taskItem);

        /// <summary>
        /// Removes a task; a task that is not held is ignored.
        /// </summary>
        /// <param name="taskItem">The task to remove.</param>
        void Remove(ITaskItem taskItem);
    }
}
