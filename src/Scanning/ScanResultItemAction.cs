using System;

namespace LANLAVAN.BRAMENO.Fdt.Scanning
{
    /// <summary>
    /// Available action which can be performed for a scan result item
    /// </summary>
    [CLSCompliant(false)]
    public abstract class ScanResultItemAction : IScanResultItemAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ScanResultItemAction"/> class.
        /// </summary>
        /// <param name="host">The host.</param>
        /// <param name="scanResultItem">The scan result item.</param>
        protected ScanResultItemAction(IFdtContainerHost host, IScanResultItem scanResultItem)
        {
            // Base for every action offered on a scan result. It keeps the host and the owning
            // item for subclasses, which reach them through the properties.
            this.host = host;
            this.scanResultItem = scanResultItem;
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="ScanResultItemAction"/> class.
        /// </summary>
        ~ScanResultItemAction()
        {
            // Passing false means nothing is released from the finalizer. Only the disposed flag
            // is set.
            Dispose(false);
        }

        /// <summary>
        /// Gets the host.
        /// </summary>
        /// <value>
        /// The host.
        /// </value>
        public IFdtContainerHost Host
        {
            get
            {
                return host;
            }
        }

        /// <summary>
        /// Gets the scan result item.
        /// </summary>
        /// <value>
        /// The scan result item.
        /// </value>
        public IScanResultItem ScanResultItem
        {
            get
            {
                return scanResultItem;
            }
        }

        /// <summary>
        /// Gets the text.
        /// </summary>
        /// <value>
        /// The text.
        /// </value>
        public abstract string Text { get; }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Performs the action.
        /// </summary>
        public abstract void PerformAction();

        private bool disposed;
        private IFdtContainerHost host;
        private IScanResultItem scanResultItem;
        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    // After disposal, Host and ScanResultItem return null, so PerformAction must
                    // not run on a disposed action.
                    host = null;
                    scanResultItem = null;
                }
            }

            disposed = true;
        }
    }
}
