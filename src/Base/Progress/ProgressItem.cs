namespace LANLAVAN.BRAMENO.Progress
{
    using System;
    using LANLAVAN.BRAMENO.Delegates;
    using LANLAVAN.BRAMENO.EventArguments;
    using LANLAVAN.BRAMENO.Helpers;

    /// <summary>
    /// A running operation: it adds itself to its progress handler when made and counts from 0 to
    /// its total until it is completed, cancelled or disposed.
    /// </summary>
    public class ProgressItem : IProgressItem
    {
        private readonly int countTotal;

        private int countCurrent;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProgressItem"/> class and adds it to the handler.
        /// </summary>
        /// <param name="progressHandler">The handler that shows the item.</param>
        /// <param name="progressProvider">The owner of the progress.</param>
        /// <param name="title">The initial text.</param>
        /// <param name="countTotal">The count that means complete.</param>
        public ProgressItem(IProgressHandler progressHandler, IProgressProvider progressProvider, ITranslatableString title, int countTotal)
        {
            this.SetText(title);
            this.countTotal = countTotal;
            this.IsProgressActive = true;

            if (progressHandler != null)
            {
                progressHandler.Add(this);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProgressItem"/> class at a count reached so far and adds it to the handler.
        /// </summary>
        /// <param name="progressHandler">The handler that shows the item.</param>
        /// <param name="progressProvider">The owner of the progress.</param>
        /// <param name="title">The initial text.</param>
        /// <param name="countTotal">The count that means complete.</param>
        /// <param name="countCurrent">The count reached so far.</param>
        public ProgressItem(IProgressHandler progressHandler, IProgressProvider progressProvider, ITranslatableString title, int countTotal, int countCurrent)
            : this(progressHandler, progressProvider, title, countTotal)
        {
            this.CountCurrent = countCurrent;
        }

        /// <summary>
        /// Raised when the text or the percentage changed.
        /// </summary>
        public event EventHandler<ProgressEventArgs> Changed;

        /// <summary>
        /// Raised when the progress was canceled.
        /// </summary>
        public event EventHandler<ProgressEventArgs> Canceled;

        /// <summary>
        /// Raised when the progress was completed.
        /// </summary>
        public event EventHandler<ProgressEventArgs> Completed;

        /// <summary>
        /// Gets or sets a value indicating whether the user may cancel the operation.
        /// </summary>
        public bool CancelEnabled { get; set; }

        /// <summary>
        /// Gets the procedure that cancels the operation, or <c>null</c>.
        /// </summary>
        public CancelProc CancelDelegate { get; private set; }

        /// <summary>
        /// Gets or sets the count reached so far, kept between 0 and the total.
        /// </summary>
        public int CountCurrent
        {
            get { return this.countCurrent; }
            set { this.countCurrent = Math.Max(0, Math.Min(this.countTotal, value)); }
        }

        /// <summary>
        /// Gets a value indicating whether the operation still runs.
        /// </summary>
        public bool IsProgressActive { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the operation has been cancelled.
        /// </summary>
        public bool IsCanceled { get; private set; }

        /// <summary>
        /// Gets or sets the progress in percent of the total.
        /// </summary>
        public int Percentage
        {
            get { return this.countTotal > 0 ? (int)((long)this.CountCurrent * 100 / this.countTotal) : 0; }
            set
            {
                this.CountCurrent = (int)((long)this.countTotal * value / 100);
                this.Raise(this.Changed);
            }
        }



        /// <summary>
        /// Gets or sets the text of the current step.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Gets the text of the current step, translatable.
        /// </summary>
        public ITranslatableString TranslatableText { get; private set; }


        /// <summary>
        /// Ends the progress; the handler is not called, so disposing after its removal is harmless.
        /// </summary>
        public void Dispose()
        {
            this.IsProgressActive = false;
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Sets the procedure that cancels the operation.
        /// </summary>
        /// <param name="cancelDelegate">The cancel procedure.</param>
        public void SetCancelDelegate(CancelProc cancelDelegate)
        {
            this.CancelDelegate = cancelDelegate;
        }

        /// <summary>
        /// Sets the text of the current step.
        /// </summary>
        /// <param name="text">The text.</param>
        public void SetText(ITranslatableString text)
        {
            this.TranslatableText = text;
            this.Text = text != null ? text.ToString() : null;
            this.Raise(this.Changed);
        }

        /// <summary>
        /// Cancels the operation, as the user does: its cancel procedure runs, then the progress ends as cancelled.
        /// </summary>
        public void Cancel()
        {
            if (this.CancelDelegate != null)
            {
                this.CancelDelegate();
            }

            this.SetCanceled();
        }

        /// <summary>
        /// Ends the progress as cancelled.
        /// </summary>
        public void SetCanceled()
        {
            bool wasActive = this.IsProgressActive;
            this.IsCanceled = true;
            this.IsProgressActive = false;
            if (wasActive)
            {
                this.Raise(this.Canceled);
            }
        }

        /// <summary>
        /// Ends the progress as complete: the count reaches the total.
        /// </summary>
        public void SetComplete()
        {
            bool wasActive = this.IsProgressActive;
            this.CountCurrent = this.countTotal;
            this.IsProgressActive = false;
            if (wasActive)
            {
                this.Raise(this.Completed);
            }
        }

        private void Raise(EventHandler<ProgressEventArgs> handlers)
        {
            if (handlers != null)
            {
                handlers(this, new ProgressEventArgs(this));
            }
        }

        /// <summary>
        /// Sets the text of the current step.
        /// </summary>
        /// <param name="text">The text.</param>
        public void SetText(TranslatableString text)
        {
            this.Text = text != null ? text.ToString() : null;
        }
    }
}
