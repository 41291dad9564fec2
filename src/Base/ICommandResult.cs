namespace LANLAVAN.BRAMENO
{
    /// <summary>
    /// The result of a command.
    /// </summary>
    public interface ICommandResult
    {
        /// <summary>
        /// Gets the exception that made the command fail, or <c>null</c>.
        /// </summary>
        System.Exception Exception { get; }

        /// <summary>
        /// Gets the object the command produced, or <c>null</c>.
        /// </summary>
        object Result { get; }

        /// <summary>
        /// Gets a value indicating whether the command succeeded.
        /// </summary>
        bool Success { get; }
    }
}
