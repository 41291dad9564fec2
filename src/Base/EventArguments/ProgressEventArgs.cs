using System;

namespace LANLAVAN.BRAMENO.EventArguments
{
    /// <summary>
    /// Data of an event of a progress item.
    /// </summary>
    public class ProgressEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProgressEventArgs"/> class.
        /// </summary>
        /// <param name="item">The progress item.</param>
        public ProgressEventArgs(IProgressItem item)
        {
            this.Item = item;
        }

        /// <summary>
        /// Gets the progress item.
        /// </summary>
        public IProgressItem Item { get; private set; }
    }
}
