namespace LANLAVAN.BRAMENO
{
    using System;
    using LANLAVAN.BRAMENO.Delegates;
    using LANLAVAN.BRAMENO.EventArguments;
    using LANLAVAN.BRAMENO.Helpers;

    /// <summary>
    /// One running operation shown by an <see cref="IProgressHandler"/>: its text, its percentage and whether it ended.
    /// </summary>
    public interface IProgressItem : IDisposable
    {
        /// <summary>
        /// Gets or sets the text of the current step.
        /// </summary>
        string Text { get; set; }

        /// <summary>
        /// Gets the current text, translatable.
        /// </summary>
        ITranslatableString TranslatableText { get; }

        /// <summary>
        /// Gets or sets the count reached so far.
        /// </summary>
        int CountCurrent { get; set; }

        /// <summary>
        /// Gets or sets the progress in percent.
        /// </summary>
        int Percentage { get; set; }

        /// <summary>
        /// Gets a value indicating whether the progress was canceled.
        /// </summary>
        bool IsCanceled { get; }

        /// <summary>
        /// Gets a value indicating whether the operation still runs, neither canceled nor complete.
        /// </summary>
        bool IsProgressActive { get; }

        /// <summary>
        /// Sets the procedure that cancels the operation.
        /// </summary>
        /// <param name="cancelDelegate">The cancel procedure.</param>
        void SetCancelDelegate(CancelProc cancelDelegate);

        /// <summary>
        /// Sets the current text.
        /// </summary>
        /// <param name="text">The text.</param>
        void SetText(ITranslatableString text);

        /// <summary>
        /// Ends the progress as cancelled.
        /// </summary>
        void SetCanceled();

        /// <summary>
        /// Ends the progress as complete.
        /// </summary>
        void SetComplete();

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
        /// Cancels the progress, as the user does.
        /// </summary>
        void Cancel();
    }
}
