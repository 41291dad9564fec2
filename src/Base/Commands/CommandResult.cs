namespace LANLAVAN.BRAMENO.Commands
{
    /// <summary>
    /// The result of a command: whether it succeeded, what it produced and why it failed.
    /// </summary>
    public class CommandResult : ICommandResult
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CommandResult"/> class.
        /// </summary>
        /// <param name="success">A value indicating whether the command succeeded.</param>
        public CommandResult(bool success)
            : this(success, (object)null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CommandResult"/> class.
        /// </summary>
        /// <param name="success">A value indicating whether the command succeeded.</param>
        /// <param name="result">The object the command produced.</param>
        public CommandResult(bool success, object result)
        {
            this.Success = success;
            this.Result = result;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CommandResult"/> class for a failed command.
        /// </summary>
        /// <param name="result">The object the command produced, or <c>null</c>.</param>
        /// <param name="exception">The exception that made the command fail.</param>
        public CommandResult(object result, System.Exception exception)
        {
            this.Result = result;
            this.Exception = exception;
        }

        /// <summary>
        /// Gets the exception that made the command fail, or <c>null</c>.
        /// </summary>
        public System.Exception Exception { get; private set; }

        /// <summary>
        /// Gets the object the command produced, or <c>null</c>.
        /// </summary>
        public object Result { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the command succeeded.
        /// </summary>
        public bool Success { get; private set; }
    }
}
