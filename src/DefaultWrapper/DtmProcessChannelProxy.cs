#region Using Directives

using System;

using OEMFDTContainer.Runtime;


#endregion

namespace LANLAVAN.BRAMENO.Fdt.DefaultWrapper
{
    /// <summary>
    /// The FDT DtmProcessChannelProxy wrapper class.
    /// </summary>
    [CLSCompliant(false)]
    public class DtmProcessChannelProxy : IDtmProcessChannelProxy
    {
        #region Instance Fields

        /// <summary>
        /// Owned by this wrapper. Dispose disposes it, so callers must not use
        /// FdtProcessChannelProxy after disposing.
        /// </summary>
        private readonly IProcessChannelProxy fdtProcessChannelProxy;

        private readonly IFdtContainerHost host;

        private readonly IFdtNetworkTopologyNodeDtm nodeDtm;

        private bool disposed;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="DtmProcessChannelProxy"/> class.
        /// </summary>
        /// <param name="host">
        /// The IFdtContainerHost.
        /// </param>
        /// <param name="nodeDtm">
        /// The nodeDtm.
        /// </param>
        /// <param name="fdtProcessChannelProxy">
        /// The Runtime.IProcessChannelProxy.
        /// </param>
        public DtmProcessChannelProxy(IFdtContainerHost host, IFdtNetworkTopologyNodeDtm nodeDtm, IProcessChannelProxy fdtProcessChannelProxy)
        {
            this.host = host;
            this.nodeDtm = nodeDtm;
            this.fdtProcessChannelProxy = fdtProcessChannelProxy;
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="DtmProcessChannelProxy"/> class. 
        /// </summary>
        ~DtmProcessChannelProxy()
        {
            this.Dispose(false);
        }

        #region Public Properties

        /// <summary>
        /// Gets the Runtime.IProcessChannelProxy.
        /// </summary>
        public IProcessChannelProxy FdtProcessChannelProxy
        {
            get
            {
                return this.fdtProcessChannelProxy;
            }
        }

        /// <summary>
        /// Gets the <see cref="IFdtContainerHost"/>.
        /// </summary>
        public IFdtContainerHost Host
        {
            get
            {
                return this.host;
            }
        }

        /// <summary>
        /// Gets the <see cref="IFdtNetworkTopologyNodeDtm"/>.
        /// </summary>
        public IFdtNetworkTopologyNodeDtm NodeDtm
        {
            get
            {
                return this.nodeDtm;
            }
        }

        #endregion

        /// <summary>
        /// Dispose this instance.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);

            // Cleanup has already run, so the finalizer is not needed.
            GC.SuppressFinalize(this);
        }

        #region Methods

        private void Dispose(bool disposing)
        {
            // The flag ensures repeated Dispose calls dispose the runtime proxy only once.
            if (!this.disposed && disposing)
            {
                this.fdtProcessChannelProxy.Dispose();
            }

            this.disposed = true;
        }

        #endregion
    }
}
