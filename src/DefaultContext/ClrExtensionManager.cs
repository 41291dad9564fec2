using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Fdt;
using Fdt.ClrExtension;
using Fdt.Datatypes;
using Fdt.Deployment;
using Fdt.Dtm;
using Fdt.Dtm.Functions;
using Fdt.Dtm.Ui;
using Fdt.InteractionManagement;
using OEMFDTContainer.Runtime.Callbacks;

namespace LANLAVAN.BRAMENO.Fdt.DefaultContext
{
    /// <summary>
    /// Dummy implementation of FDT2.x IClrExtensionManager.
    /// </summary>
    [CLSCompliant(false)]
    public class ClrExtensionManager : IClrExtensionManager, IObjectLoader, IDisposable
    {
        /// <summary>
        /// Held only to be handed back through Host. Nothing in this class calls into it and
        /// Dispose never releases it, so the caller keeps ownership of the host.
        /// </summary>
        readonly IFdtContainerHost host;
        private bool disposed = false;

        /// <summary>
        /// Initializes a new instance of the <see cref="ClrExtensionManager"/> class.
        /// </summary>
        /// <param name="host">The FDT Container Host that uses this component.</param>
        public ClrExtensionManager(IFdtContainerHost host)
        {
            // No null check: a null host is stored as is, and Host then returns null.
            this.host = host;
        }

        /// <summary>
        /// This finalizer is used only if <see cref="Dispose()"/> is not called.
        /// </summary>
        ~ClrExtensionManager()
        {
            //
            // Do not re-create Dispose clean-up code here.
            // Simply call Dispose(false).
            //
            Dispose(false);
        }

        /// <summary>
        /// Gets the FDT container host.
        /// </summary>
        /// <value>The FDT container host.</value>
        public IFdtContainerHost Host
        {
            get { return host; }
        }

        /// <inheritdoc/>
        public void RequestFocus(HostWindowReference hostWindowReference)
        {
            // Every member other than Host and Dispose throws NotImplementedException, so a host
            // that routes any of these calls here gets that exception instead of a result.
            throw new NotImplementedException();
        }

        /// <inheritdoc/>
        public void ChangeCulture(CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc/>
        public void CloseDtmUserInterface(HostWindowReference hostWindowReference)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc/>
        public IDtmInfoBuilder CreateDtmInfoBuilderProxy(ref String dtmRootPath, DynamicClassReference dtmInfoRef)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc/>
        public IDtm CreateDtmProxy(ref String dtmRootPath, DynamicClassReference dtmRef)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc/>
        public IDtmUiFunction CreateDtmUiFunctionProxy(ref String dtmRootPath, AssemblyInfo assemblyInfo, UiFunctionInfo uiFunctionInfo)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc/>
        public HostWindowReference CreateHostWindow(HostWindowConfiguration hostWindowConfiguration, HostWindowCloseRequest closeRequestHandler, IDtmUiFunction dtmUiFunction, IUiStatusFacade uiStatus)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc/>
        public IStaticFunction CreateStaticFunctionProxy(ref String dtmRootPath, DynamicClassReference staticFunctionRef)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Implementation of IDisposable.
        /// Do not make this method virtual.
        /// A derived class should not be allowed
        /// to override this method.
        /// </summary>
        public void Dispose()
        {
            // Dispose(true) runs before SuppressFinalize, so if it threw, the finalizer would
            // still run later.
            Dispose(true);
            // This object will be cleaned up by the Dispose method.
            // Therefore, you should call GC.SupressFinalize to
            // take this object off the finalization queue
            // and prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// This method is not implemented.
        /// </summary>
        /// <param name="localObjectLoader"></param>
        /// <param name="localUiHost"></param>
        /// <param name="clrExtensionManifests"></param>
        public void Initialize(IObjectLoader localObjectLoader, IUiHost localUiHost, IEnumerable<ClrExtensionManifest> clrExtensionManifests)
        {
            // Both Initialize overloads throw and ignore their arguments, so no object loader, UI
            // host or manifest is ever stored.
            throw new NotImplementedException();
        }

        /// <summary>
        /// This method is not implemented.
        /// </summary>
        /// <param name="localInteractionManager"></param>
        /// <param name="localUiHost"></param>
        /// <param name="clrExtensionManifests"></param>
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", Justification = "OK here.")]
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", Justification = "OK here.")]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "OK here.")]
        public void Initialize(InteractionManager localInteractionManager, IUiHost localUiHost, IEnumerable<ClrExtensionManifest> clrExtensionManifests)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc/>
        public void ShowHostWindow(HostWindowReference hostWindowReference)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Dispose(bool disposing) executes in two distinct scenarios.
        /// <para>If disposing equals <c>true</c>, the method has been called directly or indirectly by a user's code. Managed and unmanaged resources can be disposed.</para>
        /// <para>If disposing equals <c>false</c>, the method has been called by the runtime from inside the finalizer, and you should not reference other objects.</para>
        /// <para>Only unmanaged resources can be disposed.</para>
        /// </summary>
        private void Dispose(bool disposing)
        {
            // Nothing is released on either path. The flag makes repeated calls, and the later
            // finalizer call, no-ops for any clean-up placed inside this block.
            if (!this.disposed)
            {
                // If disposing equals true, dispose all managed
                // and unmanaged resources.
                if (disposing)
                {
                    // Dispose managed resources.
                }
            }
            // Set unconditionally, so it is true after the first call whether or not anything was
            // released.
            disposed = true;
        }
    }
}
