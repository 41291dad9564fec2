namespace LANLAVAN.BRAMENO
{
    /// <summary>
    /// Holds the tasks of the application.
    /// </summary>
    public interface ITaskHandler
    {
        /// <summary>
        /// Adds a task.
        /// </summary>
        /// <param name="taskItem">The task.</param>
        void Add(ITaskItem taskItem);

        /// <summary>
        /// Removes a task.
        /// </summary>
        /// <param name="taskItem">The task.</param>
        void Remove(ITaskItem taskItem);
    }
}
