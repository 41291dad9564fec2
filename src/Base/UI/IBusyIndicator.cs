namespace LANLAVAN.BRAMENO.UI
{
    using System;

    /// <summary>
    /// Shows that the application is busy, with the progress of the operation, until it is disposed.
    /// </summary>
    public interface IBusyIndicator : IDisposable
    {
        /// <summary>
        /// Gets or sets the progress shown.
        /// </summary>
        IProgressItem ProgressItem { get; set; }
    }
}
