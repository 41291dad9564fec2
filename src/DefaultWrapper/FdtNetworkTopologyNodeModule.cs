using System;
using System.Diagnostics.CodeAnalysis;

using LANLAVAN.BRAMENO.Delegates;
using LANLAVAN.BRAMENO.Commands;
using LANLAVAN.BRAMENO.Exception;
using LANLAVAN.BRAMENO.Fdt.Exceptions;
using LANLAVAN.BRAMENO.Fdt.Properties;
using LANLAVAN.BRAMENO.Helpers;
using LANLAVAN.BRAMENO.UI;

using log4net;

namespace LANLAVAN.BRAMENO.Fdt.DefaultWrapper
{
    /// <summary>
    /// This type defines a module DTM node in the FDT plugin.
    /// </summary>
    [CLSCompliant(false)]
    public class FdtNetworkTopologyNodeModule : FdtNetworkTopologyNode, IFdtNetworkTopologyNodeModule
    {
        #region private members

        private bool disposed;
        private IDtmModuleProxy moduleProxy;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="FdtNetworkTopologyNodeModule"/> class.
        /// </summary>        
        /// <param name="host">Default Host.</param>
        /// <param name="name">Name of the node to show in navigation tree.</param>
        /// <param name="moduleProxy">Frame DTM list item.</param>     
        public FdtNetworkTopologyNodeModule(IFdtContainerHost host, string name, IDtmModuleProxy moduleProxy)
            : base(host, name)
        {
            FillCommandProvider();
            // The proxy is set after the commands are filled; FillCommandProvider is empty and
            // does not depend on it.
            ModuleProxy = moduleProxy;
        }

        #region Properties
        /// <summary>
        /// Gets or sets the Module proxy.
        /// </summary>        
        public IDtmModuleProxy ModuleProxy
        {
            get { return moduleProxy; }
            set { moduleProxy = value; }
        }

        #endregion
        #region FdtNetworkTopologyNodeModule Members

        /// <summary>
        /// Prepare a node before deleting it
        /// </summary>
        /// <param name="force">Force Shutdown.</param>
        /// <returns>A value indicating whether the node can be deleted.</returns>
        public override bool PrepareForShutdown(bool force)
        {
            // The proxy is released before the base check, so it is closed even when the base
            // refuses shutdown.
            CloseModuleProxy();
            if (!base.PrepareForShutdown(force))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Dispose object
        /// </summary>
        /// <param name="disposing">True - dispose managed objects.</param>
        protected override void Dispose(bool disposing)
        {
            // The flag makes repeated Dispose calls no-ops, so the proxy is disposed at most once.
            if (!disposed)
            {
                // Always call base
                base.Dispose(disposing);

                // free unmanaged resources
                if (ModuleProxy != null)
                {
                    ModuleProxy.Dispose();
                }

                // Indicate that the instance has been disposed.
                disposed = true;
            }
        }
        #endregion
        #region ProtectedMethods

        private void CloseModuleProxy()
        {
            // releases the provided module proxy in the device tree
            // during this call resources are released on demand
            if (ModuleProxy != null)
            {
                ModuleProxy.Dispose();
                // Clearing the reference stops a later Dispose of the node from disposing the
                // proxy again.
                ModuleProxy = null;
            }
        }

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "Reviewed. Suppression is OK here.")]
        private void FillCommandProvider()
        {
        }
        #endregion
    }
}
