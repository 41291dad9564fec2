namespace LANLAVAN.BRAMENO.Fdt.DefaultWrapper
{
    using System;
    using System.Collections.ObjectModel;
    using System.Data;

    using LANLAVAN.BRAMENO.Fdt.Interfaces;

    using OEMFDTContainer.Runtime;
    using OEMFDTContainer.Runtime.DTMCatalogData;

    /// <summary>
    /// Classification of a device is a string usually used by DTMs to structure their device catalogs.
    /// The DeviceClassificationEntry is a strongly typed entry in a RuntimeDtmCatalogData.
    /// </summary>
    [CLSCompliant(false)]
    public class DtmDeviceClassification : IDtmDeviceClassification
    {
        /// <summary>
        /// The catalog and the factory are kept so that device type wrappers can be created lazily
        /// on first access.
        /// </summary>
        private readonly IDtmCatalog dtmCatalog;
        private readonly IFdtContainerWrapperFactoryDtmCatalog wrapperFactory;
        private Collection<IDtmDeviceTypeInfo> deviceTypes;

        public DtmDeviceClassification(
            IDtmCatalog dtmCatalog,
            IFdtContainerWrapperFactoryDtmCatalog wrapperFactory,
            DeviceClassificationEntry runtimeFrameDeviceClassificationEntry)
        {
            this.dtmCatalog = dtmCatalog;
            this.wrapperFactory = wrapperFactory;
            this.RuntimeFrameDeviceClassificationEntry = runtimeFrameDeviceClassificationEntry;
        }

        #region IDtmDeviceClassification Members

        /// <summary>
        /// Gets the name of the classification.
        /// </summary>
        /// <value>The classification.</value>
        public string Classification
        {
            get
            {
                return this.RuntimeFrameDeviceClassificationEntry.Classification;
            }
        }

        /// <summary>
        /// Gets the device types.
        /// </summary>
        /// <value>The device types.</value>
        public ReadOnlyCollection<IDtmDeviceTypeInfo> DeviceTypes
        {
            get
            {
                // The list is built once, on the first read. The same wrappers are returned
                // afterwards, and later changes to the entry's device types are not reflected.
                if (this.deviceTypes == null)
                {
                    this.deviceTypes = new Collection<IDtmDeviceTypeInfo>();
                    foreach (DeviceTypeInfoEntry runtimeFrameDeviceTypeInfoEntry in this.RuntimeFrameDeviceClassificationEntry.DeviceTypes)
                    {
                        this.deviceTypes.Add(
                            this.wrapperFactory.CreateDtmDeviceType(this.DtmCatalog, runtimeFrameDeviceTypeInfoEntry));
                    }
                }

                // Each read returns a fresh read-only view over the cached list, so callers cannot
                // change it.
                return new ReadOnlyCollection<IDtmDeviceTypeInfo>(this.deviceTypes);
            }
        }

        /// <summary>
        /// Gets the domain the classification belongs to.
        /// </summary>
        /// <value>The domain.</value>
        public string Domain
        {
            get
            {
                // Typed catalog rows throw StrongTypingException when the domain column holds
                // DBNull, and InvalidCastException can surface for an unexpected stored type. Both
                // cases map to an empty string, so callers cannot tell a missing domain from an
                // empty one.
                try
                {
                    return this.RuntimeFrameDeviceClassificationEntry.Domain;
                }
                catch (InvalidCastException)
                {
                    return string.Empty;
                }
                catch (StrongTypingException)
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Gets the DTM catalog the classification belongs to.
        /// </summary>
        /// <value>The DTM catalog.</value>
        public IDtmCatalog DtmCatalog
        {
            get
            {
                return this.dtmCatalog;
            }
        }

        /// <summary>
        /// Gets the FDT container the catalog belongs to.
        /// </summary>
        /// <value>The FDT container.</value>
        public IFdtContainer FdtContainer
        {
            get
            {
                // This is resolved through the catalog on every read rather than stored.
                return this.DtmCatalog.FdtContainer;
            }
        }

        #endregion

        /// <summary>
        /// Gets the runtime frame device classification entry.
        /// </summary>
        /// <value>The runtime frame device classification entry.</value>
        public DeviceClassificationEntry RuntimeFrameDeviceClassificationEntry { get; private set; }
    }
}
