using LANLAVAN.BRAMENO.Exception;
using System.Collections.ObjectModel;
using Fdt;
using Fdt.Deployment;

namespace LANLAVAN.BRAMENO.Fdt.DefaultWrapper
{
    /// <summary>
    /// See base class interface.
    /// </summary>
    [System.CLSCompliant(false)]
    public class DtmVendor : IDtmVendor
    {
        /// <summary>
        /// The factory used for instantiation of this instance.
        /// </summary>
        private readonly IFdtContainerWrapperFactoryDtmCatalog wrapperFactory;

        /// <summary>
        /// The DtmCatalog that owns this instance.
        /// </summary>
        private readonly IDtmCatalog dtmCatalog;

        /// <summary>
        /// Cache for DtmInfos the first time they are accessed.
        /// </summary>
        private Collection<IDtmInfo> dtmInfos;

        /// <summary>
        /// Initializes a new instance of the <see cref="DtmVendor"/> class.
        /// </summary>
        /// <param name="dtmCatalog">The <see cref="DtmCatalog"/> this instance is part of.</param>
        /// <param name="wrapperFactory">The factory used for instantiation of this instance.</param>
        /// <param name="runtimeFrameDtmVendorEntry">The underlying RuntimeFrame instance.</param>
        public DtmVendor(IDtmCatalog dtmCatalog, IFdtContainerWrapperFactoryDtmCatalog wrapperFactory, OEMFDTContainer.Runtime.DTMCatalogData.DTMVendorEntry runtimeFrameDtmVendorEntry)
        {
            this.dtmCatalog = dtmCatalog;
            this.wrapperFactory = wrapperFactory;
            this.RuntimeFrameDtmVendorEntry = runtimeFrameDtmVendorEntry;
        }

        #region Implementation of IDtmVendor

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
        public ReadOnlyCollection<IDtmInfo> DtmInfos
        {
            get
            {
                if (dtmInfos == null)
                {
                    // The cache is set before the runtime list is read, so an exception thrown
                    // while wrapping leaves a partial list that later reads return.
                    dtmInfos = new Collection<IDtmInfo>();
                    foreach (var info in RuntimeFrameDtmVendorEntry.DtmInfos)
                    {
                        // Each info is created against this vendor's catalog, not against the
                        // vendor itself.
                        dtmInfos.Add(wrapperFactory.CreateDtmInfo(DtmCatalog, info));
                    }
                }
                // Every call returns a new read-only view over the same cached collection.
                return new ReadOnlyCollection<IDtmInfo>(dtmInfos);
            }
        }

        /// <summary>
        /// See base class interface.
        /// </summary>
        public IFdtContainer FdtContainer
        {
            get
            {
                return DtmCatalog.FdtContainer;
            }
        }

        /// <summary>
        /// See base class interface.
        /// </summary>
        public string Name
        {
            get
            {
                return RuntimeFrameDtmVendorEntry.Name;
            }
        }

        /// <summary>
        /// Gets the RuntimeFrame instance.
        /// </summary>
        /// <value>The RuntimeFrame instance.</value>
        public OEMFDTContainer.Runtime.DTMCatalogData.DTMVendorEntry RuntimeFrameDtmVendorEntry { get; private set; }

        #endregion
    }
}
