/*
 * Turns show and hide progress events from the FDT container runtime into one progress item that
 * is created lazily. A show event creates the item on first use, attaching the optional cancel
 * delegate, then updates its text and count. A hide event marks an active item as complete when
 * progress is 100 and as canceled otherwise, then removes it from the handler, disposes it and
 * forgets it. ProgressItemChanged is raised when the item is created or released, so listeners
 * should re-read ProgressItem. Disposal completes any item that is still open.
 */
namespace LANLAVAN.BRAMENO.Fdt.Progress
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Reflection;
    using LANLAVAN.BRAMENO.Delegates;
    using LANLAVAN.BRAMENO.Fdt.Properties;
    using LANLAVAN.BRAMENO.Helpers;
    using LANLAVAN.BRAMENO.Progress;
    using log4net;
    using OEMFDTContainer.Runtime;

    /// <summary>
    /// Procedure to receive in- and out-event of the FdtContainer and to forward
    /// them to a progress item.
    /// </summary>
    [CLSCompliant(false)]
    [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1649:FileHeaderFileNameDocumentationMustMatchTypeName", Justification = "Should be removed, currently there is an exception at class Logger")]
    public class FdtContainerProgressEventReceiver : IDisposable
    {
        /// <summary>
        /// Used only to trace item changes at debug level.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly CancelProc cancelDelegate;
        private readonly int countTotal;
        private readonly TranslatableString initialText;
        private readonly IProgressHandler progressHandlerHandler;
        private readonly IProgressProvider progressProvider;
        private bool disposed;
        /// <summary>
        /// Stays null until the first show event, and becomes null again once the item is finished,
        /// so at most one item exists at a time.
        /// </summary>
        private IProgressItem progressItem;

        public FdtContainerProgressEventReceiver(IProgressHandler progressHandlerHandler, IProgressProvider progressProvider, TranslatableString initialText, int countTotal)
        {
            this.progressHandlerHandler = progressHandlerHandler;
            this.progressProvider = progressProvider;
            this.initialText = initialText;
            this.countTotal = countTotal;
        }

        public FdtContainerProgressEventReceiver(IProgressHandler progressHandlerHandler, IProgressProvider progressProvider, TranslatableString initialText, int countTotal, CancelProc cancelDelegate)
        {
            this.progressHandlerHandler = progressHandlerHandler;
            this.progressProvider = progressProvider;
            this.initialText = initialText;
            this.countTotal = countTotal;
            this.cancelDelegate = cancelDelegate;
        }

        /// <summary>
        /// Runs when Dispose was never called, and still completes an open item.
        /// </summary>
        ~FdtContainerProgressEventReceiver()
        {
            this.Dispose(false);
        }

        public event EventHandler ProgressItemChanged;

        public IProgressItem ProgressItem
        {
            get
            {
                return this.progressItem;
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// A null args is ignored. For example, Show with Progress 40 creates the item if needed
        /// and sets CountCurrent to 40. A later hide event with Progress 100 calls SetComplete,
        /// while one with 99 calls SetCanceled.
        /// </summary>
        public void HandleProgressEvent(object sender, ProgressEventArgs args)
        {
            if (args == null)
            {
                return;
            }

            if (args.Show)
            {
                if (this.progressItem == null)
                {
                    this.progressItem = new ProgressItem(this.progressHandlerHandler, this.progressProvider, this.initialText, this.countTotal);
                    // The event is raised before the cancel delegate, text and count are set, so
                    // handlers see the item with its initial text.
                    this.OnProgressItemChanged();
                    if (this.cancelDelegate != null)
                    {
                        this.progressItem.SetCancelDelegate(this.cancelDelegate);
                    }
                }

                this.progressItem.Text = args.Message;
                this.progressItem.CountCurrent = args.Progress;
            }
            else
            {
                if (this.progressItem != null)
                {
                    // Only an active item is completed or canceled, but an inactive item is still
                    // removed and disposed.
                    if (this.progressItem.IsProgressActive)
                    {
                        if (args.Progress == 100)
                        {
                            this.progressItem.SetComplete();
                        }
                        else
                        {
                            this.progressItem.SetCanceled();
                        }
                    }

                    // The event is raised while ProgressItem still returns the old item.
                    // SetCanceled and SetComplete raise it only after clearing the field.
                    this.OnProgressItemChanged();
                    // The item is removed from the handler before it is disposed.
                    this.progressHandlerHandler.Remove(this.progressItem);
                    this.progressItem.Dispose();
                    this.progressItem = null;
                }
            }
        }

        /// <summary>
        /// This only affects the current item; with no item the delegate is not stored, and later
        /// items get the constructor's delegate.
        /// </summary>
        public void SetCancelDelegate(CancelProc cancelDelegateToSet)
        {
            if (this.progressItem != null)
            {
                this.progressItem.SetCancelDelegate(cancelDelegateToSet);
            }
        }

        /// <summary>
        /// Unlike a hide event, this does not call Remove on the handler; listeners are notified
        /// with ProgressItem already null.
        /// </summary>
        public void SetCanceled()
        {
            if (this.progressItem != null)
            {
                this.progressItem.SetCanceled();
                this.progressItem.Dispose();
                this.progressItem = null;
                this.OnProgressItemChanged();
            }
        }

        /// <summary>
        /// Same sequence as SetCanceled, but the item is marked complete.
        /// </summary>
        public void SetComplete()
        {
            if (this.progressItem != null)
            {
                this.progressItem.SetComplete();
                this.progressItem.Dispose();
                this.progressItem = null;
                this.OnProgressItemChanged();
            }
        }

        /// <summary>
        /// Both the Dispose and finalizer paths complete an open item; the disposing flag is not
        /// read. Only the first call does any work.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                this.SetComplete();
            }

            this.disposed = true;
        }

        private void OnProgressItemChanged()
        {
            if (Logger.IsDebugEnabled)
            {
                Logger.Debug(Resources.TheProgressItemHasChanged);
            }

            // The handler is copied to a local so that an unsubscribe between the null check and
            // the call cannot make it null.
            EventHandler handler = this.ProgressItemChanged;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }
    }
}
