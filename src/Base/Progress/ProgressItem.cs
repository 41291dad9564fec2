using System;
using LANLAVAN.BRAMENO.EventArguments;

namespace LANLAVAN.BRAMENO.Progress
{
    /// <summary>
    /// The progress of an operation of a provider, shown by the progress handler while it is active.
    /// </summary>
    public class ProgressItem : IProgressItem
    {
        private readonly IProgressHandler handler;
        private readonly int countTotal;
        private readonly object sync = new object();
        private int countCurrent;
        private ITranslatableString text;
        private bool active = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProgressItem"/> class and adds it to the handler.
        /// </summary>
        /// <param name="handler">The progress handler; may be <c>null</c>.</param>
        /// <param name="provider">The provider of the progress.</param>
        /// <param name="text">The first text.</param>
        /// <param name="countTotal">The count that is 100 percent.</param>
        /// <param name="countCurrent">The count reached so far.</param>
        public ProgressItem(IProgressHandler handler, IProgressProvider provider, ITranslatableString text, int countTotal, int countCurrent)
        {
            this.handler = handler;
            this.text = text;
            this.countTotal = countTotal <= 0 ? 100 : countTotal;
            this.countCurrent = countCurrent;
            if (this.handler != null)
            {
                this.handler.Add(this);
            }
        }

        /// <inheritdoc/>
        public event EventHandler<ProgressEventArgs> Changed;

        /// <inheritdoc/>
        public event EventHandler<ProgressEventArgs> Canceled;

        /// <inheritdoc/>
        public event EventHandler<ProgressEventArgs> Completed;

        /// <inheritdoc/>
        public int Percentage
        {
            get
            {
                return this.countCurrent * 100 / this.countTotal;
            }

            set
            {
                lock (this.sync)
                {
                    this.countCurrent = Math.Max(0, Math.Min(100, value)) * this.countTotal / 100;
                }

                this.Raise(this.Changed);
            }
        }

        /// <inheritdoc/>
        public ITranslatableString TranslatableText
        {
            get { return this.text; }
        }

        /// <inheritdoc/>
        public bool IsProgressActive
        {
            get { return this.active; }
        }

        /// <inheritdoc/>
        public void SetText(ITranslatableString newText)
        {
            this.text = newText;
            this.Raise(this.Changed);
        }

        /// <inheritdoc/>
        public void SetCanceled()
        {
            if (this.End())
            {
                this.Raise(this.Canceled);
            }
        }

        /// <inheritdoc/>
        public void SetComplete()
        {
            lock (this.sync)
            {
                this.countCurrent = this.countTotal;
            }

            if (this.End())
            {
                this.Raise(this.Completed);
            }
        }

        /// <inheritdoc/>
        public void Cancel()
        {
            this.SetCanceled();
        }

        /// <summary>
        /// Ends the progress as canceled if it is still active.
        /// </summary>
        public void Dispose()
        {
            this.SetCanceled();
        }

        private bool End()
        {
            lock (this.sync)
            {
                if (!this.active)
                {
                    return false;
                }

                this.active = false;
            }

            if (this.handler != null)
            {
                this.handler.Remove(this);
            }

            return true;
        }

        private void Raise(EventHandler<ProgressEventArgs> handlers)
        {
            if (handlers != null)
            {
                handlers(this, new ProgressEventArgs(this));
            }
        }
    }
}
