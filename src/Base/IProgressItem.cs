namespace LANLAVAN.BRAMENO
{
    using System;
    using LANLAVAN.BRAMENO.Delegates;
    using LANLAVAN.BRAMENO.Helpers;

    /// <summary>
    /// One running operation shown by an <see cref="IProgressHandler"/>.
    /// </summary>
    public interface IProgressItem : IDisposable
    {
        /// <summary>
        /// Gets or sets the text of the current step.
        /// </summary>
        string Text { get; set; }

        /// <summary>
        /// Gets or sets the count reached so far.
        /// </summary>
        int CountCurrent { get; set; }

        /// <summary>
        /// Gets a value indicating whether the operation still runs.
        /// </summary>
        bool IsProgressActive { get; }

        /// <summary>
        /// Sets the procedure that cancels the operation.
        /// </summary>
        /// <param name="cancelDelegate">The cancel procedure.</param>
        void SetCancelDelegate(CancelProc cancelDelegate);

        /// <summary>
        /// Ends the progress as cancelled.
        /// </summary>
        void SetCanceled();

        /// <summary>
        /// Ends the progress as complete.
        /// </summary>
        void SetComplete();

        /// <summary>
        /// Gets or sets the progress in percent of the total.
        /// </summary>
        int Percentage { get; set; }

        /// <summary>
        /// Sets the text of the current step.
        /// </summary>
        /// <param name="text">The text.</param>
        void SetText(TranslatableString text);
    }
}
