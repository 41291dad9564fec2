using System;
using System.Collections.ObjectModel;
using LANLAVAN.BRAMENO.Exception;
using Fdt;
using Fdt.Dtm;

namespace LANLAVAN.BRAMENO.Fdt.DefaultWrapper
{
    /// <summary>
    /// See base class interface.
    /// </summary>
    [CLSCompliant(false)]
    public class DtmType : IDtmType
    {
        /// <summary>
        /// The DtmCatalog this instance is part of.
        /// </summary>
        private readonly IDtmCatalog dtmCatalog;

        /// <summary>
        /// Factory for instances of this class.
        /// </summary>
        private readonly IFdtContainerWrapperFactoryDtmCatalog wrapperFactory;

        /// <summary>
        /// Cache for DeviceTypes on first use only.
        /// </summary>
        private Collection<IDtmDeviceTypeInfo> deviceTypes;

        /// <summary>
        /// Initializes a new instance of the <see cref="DtmType"/> class.
        /// </summary>
        /// <param name="dtmCatalog">The <see cref="DtmCatalog"/> this instance is part of.</param>
        /// <param name="wrapperFactory">The factory used to create instances of this class.</param>
        /// <param name="runtimeFrameDtmTypeEntry">The underlying RuntimeFrame instance.</param>
        public DtmType(IDtmCatalog dtmCatalog, IFdtContainerWrapperFactoryDtmCatalog wrapperFactory, OEMFDTContainer.Runtime.DTMCatalogData.DTMTypeEntry runtimeFrameDtmTypeEntry)
        {
            this.dtmCatalog = dtmCatalog;
            this.wrapperFactory = wrapperFactory;
            this.RuntimeFrameDtmTypeEntry = runtimeFrameDtmTypeEntry;
        }

        #region Implementation of IDtmType

        /// <summary>
        /// See base class interface.
        /// </summary>
        public ReadOnlyCollection<IDtmDeviceTypeInfo> DeviceTypes
        {
            get
            {
                if (deviceTypes == null)
                {
                    deviceTypes = new Collection<IDtmDeviceTypeInfo>();
                    // A null DeviceTypes list on the runtime entry throws here, and the cache
                    // field then stays as an empty collection that later reads return without
                    // retrying.
                    foreach (var dev in RuntimeFrameDtmTypeEntry.DeviceTypes)
                    {
                        // Each device type is wrapped against this catalog, so all the wrappers
                        // share the owner of this type.
                        deviceTypes.Add(wrapperFactory.CreateDtmDeviceType(DtmCatalog, dev));
                    }
                }
                // A new read-only view over the cached collection is returned on every call.
                // Callers cannot add to it, but every view shows the same shared items.
                return new ReadOnlyCollection<IDtmDeviceTypeInfo>(deviceTypes);
            }
        }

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
        public IFdtContainer FdtContainer
        {
            get
            {
                return DtmCatalog.FdtContainer;
            }
        }

        /// <summary>
        /// Gets the RuntimeFrame instance.
        /// </summary>
        /// <value>The RuntimeFrame instance.</value>
        public OEMFDTContainer.Runtime.DTMCatalogData.DTMTypeEntry RuntimeFrameDtmTypeEntry { get; private set; }

        /// <summary>
        /// See base class interface.
        /// </summary>
        public string Type
        {
            get
            {
                return RuntimeFrameDtmTypeEntry.Type;
            }
        }

        #endregion
    }

}
