using System;
using LANLAVAN.BRAMENO.Exception;
using Fdt;
using Fdt.Deployment;

namespace LANLAVAN.BRAMENO.Fdt.DefaultWrapper
{
    /// <summary>
    /// See base class interface.
    /// </summary>
    [CLSCompliant(false)]
    public class DtmUIManifest : IDtmUIManifest
    {
        /// <summary>
        /// The DtmCatalog that owns this instance.
        /// </summary>
        private readonly IDtmCatalog dtmCatalog;

        /// <summary>
        /// Initializes a new instance of the <see cref="DtmUIManifest"/> class.
        /// </summary>
        /// <param name="dtmCatalog">The <see cref="DtmCatalog"/> this instance is part of.</param>
        /// <param name="runtimeFrameUIManifestEntry">The underlying RuntimeFrame instance.</param>
        public DtmUIManifest(IDtmCatalog dtmCatalog, OEMFDTContainer.Runtime.DTMCatalogData.UiManifestEntry runtimeFrameUIManifestEntry)
        {
            // The manifest keeps only the catalog and the runtime entry; every other value is read
            // through to them on each access.
            this.dtmCatalog = dtmCatalog;
            this.RuntimeFrameUIManifestEntry = runtimeFrameUIManifestEntry;
        }

        #region Implementation of IDtmUIManifest

        /// <summary>
        /// See base class interface.
        /// </summary>
        public IDtmCatalog DtmCatalog
        {
            get
            {
                return dtmCatalog;
            }
        }

        /// <summary>
        /// See base class interface.
        /// </summary>
        public DtmUiManifest DtmUIManifestFdt
        {
            get
            {
                // The runtime's manifest object is handed out directly, with no wrapping or
                // caching.
                return RuntimeFrameUIManifestEntry.DtmUiManifest;
            }
        }

        /// <summary>
        /// See base class interface.
        /// </summary>
        public IFdtContainer FdtContainer
        {
            get
            {
                // Resolved through the catalog on every read, so a null catalog fails here rather
                // than in the constructor.
                return DtmCatalog.FdtContainer;
            }
        }

        /// <summary>
        /// Gets the RuntimeFrame instance.
        /// </summary>
        /// <value>The RuntimeFrame instance.</value>
        public OEMFDTContainer.Runtime.DTMCatalogData.UiManifestEntry RuntimeFrameUIManifestEntry { get; private set; }

        #endregion
    }
}
