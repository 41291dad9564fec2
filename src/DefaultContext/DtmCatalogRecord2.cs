using System;
using System.Collections.ObjectModel;
using OEMFDTContainer.Runtime.Callbacks;
using LANLAVAN.BRAMENO.Fdt.Properties;
using Resources = LANLAVAN.BRAMENO.Fdt.Properties.Resources;

namespace LANLAVAN.BRAMENO.Fdt.DefaultContext
{
    /// <summary>
    /// Represents an implementation of <see cref="IDTMCatalogRecord2"/>.
    /// </summary>
    [CLSCompliant(false)]
    public class DtmCatalogRecord2 : DbRecord2, IDTMCatalogRecord2
    {
        /// <summary>
        /// This is separate from any disposal state of DbRecord2. This class's Dispose neither
        /// reads nor updates the base.
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// Initializes a new instance of the <see cref="DtmCatalogRecord2"/> class.
        /// </summary>
        /// <param name="host">The FDT Container Host that uses this component.</param>
        public DtmCatalogRecord2(IFdtContainerHost host)
            : base(host)
        {
        }

        /// <summary>
        /// This finalizer is used only if <see cref="Dispose()"/> is not called.
        /// </summary>
        ~DtmCatalogRecord2()
        {
            //
            // Do not re-create Dispose clean-up code here.
            // Simply call Dispose(false).
            //
            Dispose(false);
        }

        /// <summary>
        /// Clears all icons.
        /// </summary>
        public virtual void ClearAllIcons()
        {
            // Each catalog method forwards straight to the host's catalog manager. This record
            // keeps no copy of catalog data or icons between calls.
            Host.FdtDtmCatalogManager.ClearAllIcons();
        }

        /// <summary>
        /// Implementation of IDisposable.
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

        /// <summary>
        /// Retrieves the contents of dtm_catalog.xml.
        /// </summary>
        /// <returns>Locally stored content as string.</returns>
        public virtual string Load()
        {
            return Host.FdtDtmCatalogManager.LoadDtmCatalogData();
        }

        /// <inheritdoc/>
        public virtual ReadOnlyCollection<DTMCatalogIcon> LoadIcons()
        {
            return Host.FdtDtmCatalogManager.LoadIcons();
        }

        /// <summary>
        /// Rewrites dtm_catalog.xml with the content transferred with the method's parameter.
        /// </summary>
        /// <param name="content">The content to be saved as string.</param>
        public virtual void Save(string content)
        {
            // The write comes first, so the data-changed event is raised only after
            // SaveDtmCatalogData returns. If it throws, no event is raised.
            Host.FdtDtmCatalogManager.SaveDtmCatalogData(content);
            // The saved content itself travels with the event, together with a resource message.
            TriggerDataChangedEvent(content, Resources.DtmCatalogDataHasBeenWritten);
        }

        /// <inheritdoc/>
        public virtual void SaveIcons(ReadOnlyCollection<DTMCatalogIcon> icons)
        {
            // Unlike Save, writing icons raises no data-changed event.
            Host.FdtDtmCatalogManager.SaveIcons(icons);
        }

        /// <summary>
        /// Dispose(bool disposing) executes in two distinct scenarios.
        /// <para>If disposing equals <c>true</c>, the method has been called directly or indirectly by a user's code. Managed and unmanaged resources can be disposed.</para>
        /// <para>If disposing equals <c>false</c>, the method has been called by the runtime from inside the finalizer, and you should not reference other objects.</para>
        /// <para>Only unmanaged resources can be disposed.</para>
        /// </summary>
        private void Dispose(bool disposing)
        {
            // Nothing is released on either path, and repeated calls only set the flag again.
            if (!disposed)
            {
                // If disposing equals true, dispose all managed
                // and unmanaged resources.
                if (disposing)
                {
                    // Dispose managed resources.
                }
            }
            disposed = true;
        }
    }
}
