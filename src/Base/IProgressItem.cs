using System;

namespace LANLAVAN.BRAMENO
{
    /// <summary>
    /// The progress of one activity: its text, its percentage and whether it ended.
    /// </summary>
    public interface IProgressItem : IDisposable
    {
        /// <summary>
        /// Gets the current text.
        /// </summary>
        ITranslatableString TranslatableText { get; }

        /// <summary>
        /// Gets or sets the progress in percent.
        /// </summary>
        int Percentage { get; set; }

        /// <summary>
        /// Gets a value indicating whether the progress was canceled.
        /// </summary>
        bool IsCanceled { get; }

        /// <summary>
        /// Gets a value indicating whether the progress is still going on, neither canceled nor complete.
        /// </summary>
        bool IsProgressActive { get; }

        /// <summary>
        /// Sets the current text.
        /// </summary>
        /// <param name="text">The text.</param>
        void SetText(ITranslatableString text);

        /// <summary>
        /// Ends the progress as canceled.
        /// </summary>
        void SetCanceled();

        /// <summary>
        /// Ends the progress as complete.
        /// </summary>
        void SetComplete();
    }
}
