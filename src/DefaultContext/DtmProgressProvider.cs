using System;
using System.Reflection;
using LANLAVAN.BRAMENO.Helpers;
using LANLAVAN.BRAMENO.Progress;
using Fdt;
using Fdt.Frame.Ui;
using LANLAVAN.BRAMENO.Delegates;
using LANLAVAN.BRAMENO.Fdt.Properties;
using Resources = LANLAVAN.BRAMENO.Fdt.Properties.Resources;

namespace LANLAVAN.BRAMENO.Fdt.DefaultContext
{
    /// <summary>
    /// Implements IProgressUi, IProgressProvider and <see cref="System.IDisposable"/>.
    /// </summary>
    [CLSCompliant(false)]
    public class DtmProgressProvider : IProgressUi, IProgressProvider, IDisposable
    {
        private readonly IFdtContainerHost host;
        private readonly ProgressItem progressItem;
        private bool disposed = false;

        /// <summary>
        /// The cancel callback function.
        /// </summary>
        public CancelEventHandler CancelCallback { get; private set; }

        /// <summary>
        /// The progress caption.
        /// </summary>
        public string Caption { get; private set; }

        /// <summary>
        /// The id of the calling DTM.
        /// </summary>
        public string DtmId { get; private set; }

        /// <summary>
        /// Gets the FDT container host.
        /// </summary>
        /// <value>The FDT container host.</value>
        public IFdtContainerHost Host
        {
            get { return host; }
        }

        /// <summary>
        /// Gets the progress UI instance.
        /// </summary>
        /// <value>The progress UI instance.</value>
        public object ProgressContext
        {
            get { return this; }
        }

        /// <inheritdoc/>
        public ITranslatableString ProgressTitle
        {
            get
            {
                // A new title is built from Caption on every read, with no resource name or
                // assembly, unlike the progress item text.
                return new TranslatableString(Caption, null, null);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DtmProgressProvider"/> class.
        /// </summary>
        /// <param name="host">The FDT Container Host that uses this component.</param>
        /// <param name="dtmId">The id of the calling DTM.</param>
        /// <param name="caption"></param>
        /// <param name="cancelCallback"></param>
        public DtmProgressProvider(IFdtContainerHost host, string dtmId, String caption, CancelEventHandler cancelCallback)
        {
            this.host = host;
            DtmId = dtmId;
            Caption = caption;
            CancelCallback = cancelCallback;
            // The host must not be null: progressItem is only created here, yet the cancel setup
            // below and UpdateProgress use it without a check.
            if (host != null)
            {
                // The resource key, resource base name and this assembly's full name let the
                // progress display look up the text itself. dtmId is passed along as its argument.
                var ts = new TranslatableString("StartingProgressForDtmWithId_", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName, dtmId);
                progressItem = new ProgressItem(host.ProgressHandler, this, ts, 100);
            }
            // CancelPressed is registered only when a callback exists, which is what lets it call
            // CancelCallback without a null check.
            if (CancelCallback != null)
            {
                progressItem.CancelEnabled = true;
                progressItem.SetCancelDelegate(CancelPressed);
            }
            else
            {
                progressItem.CancelEnabled = false;
            }
        }

        /// <summary>
        /// This finalizer is used only if <see cref="Dispose()"/> is not called.
        /// </summary>
        ~DtmProgressProvider()
        {
            //
            // Do not re-create Dispose clean-up code here.
            // Simply call Dispose(false).
            //
            Dispose(false);
        }

        /// <summary>
        /// This method will be called by the Progress object
        /// in case user pressed 'Cancel'.
        /// The method then in turn will call the callback function
        /// delivered to the constructor.
        /// </summary>
        public bool CancelPressed()
        {
            // BeginInvoke followed at once by EndInvoke runs the callback on a thread-pool thread
            // while this thread waits for it. EndInvoke returns its result and rethrows any
            // exception it raised. BeginInvoke needs a delegate with exactly one target.
            var ar = CancelCallback.BeginInvoke(null, null);
            return CancelCallback.EndInvoke(ar);
        }

        /// <summary>
        /// Implementation of <see cref="System.IDisposable"/>.
        /// Do not make this method virtual.
        /// A derived class should not be allowed
        /// to override this method.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // This object will be cleaned up by the Dispose method.
            // Therefore, you should call GC.SupressFinalize to
            // take this object off the finalization queue
            // and prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }

        /// <inheritdoc/>
        public void UpdateProgress(ProgressInfo progressInfo)
        {
            if (progressInfo == null)
            {
                throw new ArgumentNullException("progressInfo");
            }
            // Both values are copied on every update, and nothing else from progressInfo is kept.
            progressItem.Text = progressInfo.Message;
            progressItem.Percentage = progressInfo.PercentComplete;
        }

        /// <summary>
        /// Dispose(bool disposing) executes in two distinct scenarios.
        /// <para>If disposing equals <c>true</c>, the method has been called directly or indirectly by a user's code. Managed and unmanaged resources can be disposed.</para>
        /// <para>If disposing equals <c>false</c>, the method has been called by the runtime from inside the finalizer, and you should not reference other objects.</para>
        /// <para>Only unmanaged resources can be disposed.</para>
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                // If disposing equals true, dispose all managed
                // and unmanaged resources.
                if (disposing)
                {
                    // Dispose managed resources.
                    progressItem.Dispose();
                }
            }
            // If progressItem.Dispose throws, this line is not reached and a later call tries
            // again.
            disposed = true;
        }
    }
}
