namespace LANLAVAN.BRAMENO
{
    /// <summary>
    /// A task that runs in the background.
    /// </summary>
    public interface ITaskItem
    {
        /// <summary>
        /// Starts the task.
        /// </summary>
        void Start();
    }
}
