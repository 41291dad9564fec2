// Stand-in for the application's progress display (the LANLAVAN.BRAMENO.IProgressHandler that a WPF
// frame sets on its host, listing the running operations): text mode for the console frame. It keeps
// the running items and prints nothing. Compiled into the frame.
namespace LANLAVAN.BRAMENO.Frame
{
    using System.Collections.Generic;

    /// <summary>
    /// The application's list of running operations.
    /// </summary>
    public class TextProgressHandler : IProgressHandler
    {
        private readonly List<IProgressItem> items = new List<IProgressItem>();

        /// <inheritdoc/>
        public void Add(IProgressItem progressItem)
        {
            lock (this.items)
            {
                this.items.Add(progressItem);
            }
        }

        /// <inheritdoc/>
        public void Remove(IProgressItem progressItem)
        {
            lock (this.items)
            {
                this.items.Remove(progressItem);
            }
        }
    }
}
