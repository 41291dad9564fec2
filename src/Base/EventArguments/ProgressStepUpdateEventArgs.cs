using System;

namespace LANLAVAN.BRAMENO.EventArguments
{
    /// <summary>
    /// Data of a step of progress: a text that says what is going on.
    /// </summary>
    public class ProgressStepUpdateEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProgressStepUpdateEventArgs"/> class.
        /// </summary>
        /// <param name="message">The text of the step.</param>
        public ProgressStepUpdateEventArgs(string message)
        {
            this.Message = message;
        }

        /// <summary>
        /// Gets the text of the step.
        /// </summary>
        public string Message { get; private set; }
    }
}
