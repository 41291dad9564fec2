using System;

namespace LANLAVAN.BRAMENO.Progress
{
    /// <summary>
    /// The progress of one activity: title, current text, count towards a total, and whether it
    /// was canceled or completed.
    /// </summary>
    public class ProgressItem : IProgressItem
    {
        private readonly object syncRoot = new object();

        private readonly int countTotal;

        private int countCurrent;

        private ITranslatableString text;

        private bool isCanceled;

        private bool isProgressActive = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProgressItem"/> class.
        /// </summary>
        /// <param name="title">The title of the activity.</param>
        /// <param name="text">The first text.</param>
        /// <param name="countTotal">The count that means complete.</param>
        public ProgressItem(ITranslatableString title, ITranslatableString text, int countTotal)
        {
            this.Title = title;
            this.text = text;
            this.countTotal = countTotal;
        }

        /// <summary>
        /// Gets the title of the activity.
        /// </summary>
        public ITranslatableString Title { get; }

        /// <summary>
        /// Gets the current text.
        /// </summary>
        public ITranslatableString TranslatableText
        {
            get
            {
                lock (this.syncRoot)
                {
                    return this.text;
                }
            }
        }

        /// <summary>
        /// Gets or sets the progress in percent of the total count.
        /// </summary>
        public int Percentage
        {
            get
            {
                lock (this.syncRoot)
                {
                    return this.countTotal > 0 ? this.countCurrent * 100 / this.countTotal : 0;
                }
            }

            set
            {
                lock (this.syncRoot)
                {
                    this.countCurrent = Math.Max(0, Math.Min(100, value)) * this.countTotal / 100;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the progress was canceled.
        /// </summary>
        public bool IsCanceled
        {
            get
            {
                lock (this.syncRoot)
                {
                    return this.isCanceled;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the progress is still going on.
        /// </summary>
        public bool IsProgressActive
        {
            get
            {
                lock (this.syncRoot)
                {
                    return this.isProgressActive;
                }
            }
        }

        /// <summary>
        /// Sets the current text.
        /// </summary>
        /// <param name="text">The text.</param>
        public void SetText(ITranslatableString text)
        {
            lock (this.syncRoot)
            {
                this.text = text;
            }
        }

        /// <summary>
        /// Ends the progress as canceled.
        /// </summary>
        public void SetCanceled()
        {
            lock (this.syncRoot)
            {
                this.isCanceled = true;
                this.isProgressActive = false;
            }
        }

        /// <summary>
        /// Ends the progress as complete, at the total count.
        /// </summary>
        public void SetComplete()
        {
            lock (this.syncRoot)
            {
                this.countCurrent = this.countTotal;
                this.isProgressActive = false;
            }
        }

        /// <summary>
        /// Ends the progress.
        /// </summary>
        public void Dispose()
        {
            lock (this.syncRoot)
            {
                this.isProgressActive = false;
            }
        }
    }
}
