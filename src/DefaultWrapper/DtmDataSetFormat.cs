namespace LANLAVAN.BRAMENO.Fdt.DefaultWrapper
{
    using System;
    using System.Collections.ObjectModel;

    using LANLAVAN.BRAMENO.Fdt.Interfaces;

    using OEMFDTContainer.Runtime;
    using OEMFDTContainer.Runtime.DTMCatalogData;

    /// <summary>
    /// Represents a data set format like EDD that is either supported or used by a DTM.
    /// DataSetFormatEntry is a strongly typed entry in a RuntimeDtmCatalogData.
    /// </summary>
    [CLSCompliant(false)]
    public class DtmDataSetFormat : IDtmDataSetFormat
    {
        /// <summary>
        /// The catalog and the factory are kept so that device type wrappers can be created lazily.
        /// Neither is checked for null here.
        /// </summary>
        private readonly IDtmCatalog dtmCatalog;
        private readonly IFdtContainerWrapperFactoryDtmCatalog wrapperFactory;
        private Collection<IDtmDeviceTypeInfo> deviceTypesUsingFormat;

        public DtmDataSetFormat(
            IDtmCatalog dtmCatalog,
            IFdtContainerWrapperFactoryDtmCatalog wrapperFactory,
            DataSetFormatEntry runtimeFrameDataSetFormatEntry)
        {
            this.dtmCatalog = dtmCatalog;
            this.wrapperFactory = wrapperFactory;
            this.RuntimeFrameDataSetFormatEntry = runtimeFrameDataSetFormatEntry;
        }

        #region IDtmDataSetFormat Members

        /// <summary>
        /// Gets the description of the data set format.
        /// </summary>
        /// <value>The description.</value>
        public string Description
        {
            get
            {
                return this.RuntimeFrameDataSetFormatEntry.Description;
            }
        }

        /// <summary>
        /// Gets the device types using the format.
        /// </summary>
        /// <value>The device types using format.</value>
        public ReadOnlyCollection<IDtmDeviceTypeInfo> DeviceTypesUsingFormat
        {
            get
            {
                // The wrapper list is built on the first read only. Later reads reuse the same
                // wrapper objects, so changes to the underlying entry after that are not picked
                // up.
                if (this.deviceTypesUsingFormat == null)
                {
                    this.deviceTypesUsingFormat = new Collection<IDtmDeviceTypeInfo>();
                    foreach (DeviceTypeInfoEntry runtimeFrameDeviceTypeInfoEntry in this.RuntimeFrameDataSetFormatEntry.DeviceTypesUsingFormat)
                    {
                        this.deviceTypesUsingFormat.Add(
                            this.wrapperFactory.CreateDtmDeviceType(this.DtmCatalog, runtimeFrameDeviceTypeInfoEntry));
                    }
                }

                // Each read returns a new read-only view over the cached list, so callers cannot
                // add or remove device types.
                return new ReadOnlyCollection<IDtmDeviceTypeInfo>(this.deviceTypesUsingFormat);
            }
        }

        /// <summary>
        /// Gets the DTM catalog the data set format belongs to.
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
                // This is resolved through the catalog on every read rather than stored, so it
                // always follows the catalog's container.
                return this.DtmCatalog.FdtContainer;
            }
        }

        /// <summary>
        /// Gets the ID of the data set format.
        /// </summary>
        /// <value>The id.</value>
        public Guid Id
        {
            get
            {
                // This is read straight from the catalog entry on every call; nothing is cached.
                return this.RuntimeFrameDataSetFormatEntry.Id;
            }
        }

        #endregion

        /// <summary>
        /// Gets the runtime frame data set format entry.
        /// </summary>
        /// <value>The runtime frame data set format entry.</value>
        public DataSetFormatEntry RuntimeFrameDataSetFormatEntry { get; private set; }
    }
}
