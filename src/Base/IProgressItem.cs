using System;
using LANLAVAN.BRAMENO.EventArguments;

namespace LANLAVAN.BRAMENO
{
    /// <summary>
    /// The progress of an operation: a text and a percentage, active until it is completed or canceled.
    /// </summary>
    public interface IProgressItem : IDisposable
    {
        /// <summary>
        /// Raised when the text or the percentage changed.
        /// </summary>
        event EventHandler<ProgressEventArgs> Changed;

        /// <summary>
        /// Raised when the progress was canceled.
        /// </summary>
        event EventHandler<ProgressEventArgs> Canceled;

        /// <summary>
        /// Raised when the progress was completed.
        /// </summary>
        event EventHandler<ProgressEventArgs> Completed;

        /// <summary>
        /// Gets or sets the percentage (0 to 100).
        /// </summary>
        int Percentage { get; set; }

        /// <summary>
        /// Gets the text.
        /// </summary>
        ITranslatableString TranslatableText { get; }

        /// <summary>
        /// Gets whether the progress is neither completed nor canceled.
        /// </summary>
        bool IsProgressActive { get; }

        /// <summary>
        /// Sets the text.
        /// </summary>
        /// <param name="text">The text.</param>
        void SetText(ITranslatableString text);

        /// <summary>
        /// Ends the progress as canceled.
        /// </summary>
        void SetCanceled();

        /// <summary>
        /// Ends the progress as completed.
        /// </summary>
        void SetComplete();

        /// <summary>
        /// Cancels the progress, as the user does.
        /// </summary>
//        void Cancel();
    }
}
