/*
 * Presents one protocol entry from the runtime DTM catalog as an IDtmProtocol. Name and ProtocolId
 * are read straight from that entry. The two device lists, requiring and supporting, are built
 * separately on first read. Each DeviceTypeInfoEntry is turned into a device type through the
 * wrapper factory and the constructor's catalog, and the result is cached in a private Collection.
 * Callers only ever get a ReadOnlyCollection wrapped around that cached collection.
 */
using System;
using Runtimeframe = OEMFDTContainer.Runtime.DTMCatalogData;
using OEMFDTContainer.Runtime.DTMCatalogData;
using System.Collections.ObjectModel;

namespace LANLAVAN.BRAMENO.Fdt.DefaultWrapper
{
    using Interfaces = LANLAVAN.BRAMENO.Fdt;

    [CLSCompliant(false)]
    public class DtmProtocol : Interfaces.IDtmProtocol
    {
        #region Fields (5) 

        private readonly Interfaces.IDtmCatalog dtmCatalog;

        private readonly Interfaces.IFdtContainerWrapperFactoryDtmCatalog wrapperFactory;

        private Collection<Interfaces.IDtmDeviceTypeInfo> devicesRequiringProtocol;

        private Collection<Interfaces.IDtmDeviceTypeInfo> devicesSupportingProtocol;

        private ProtocolEntry runtimeFrameProtocolEntry;

        #endregion Fields 

        #region Constructors (1) 

        public DtmProtocol(Interfaces.IDtmCatalog dtmCatalog, Interfaces.IFdtContainerWrapperFactoryDtmCatalog wrapperFactory, ProtocolEntry runtimeFrameProtocolEntry)
        {
            this.dtmCatalog = dtmCatalog;
            this.wrapperFactory = wrapperFactory;
            this.RuntimeFrameProtocolEntry = runtimeFrameProtocolEntry;
        }

        #endregion Constructors 

        #region Properties (7) 

        public System.Collections.ObjectModel.ReadOnlyCollection<Interfaces.IDtmDeviceTypeInfo> DevicesRequiringProtocol
        {
            get
            {
                // The null check is the only test for whether the list has been built. An entry
                // with no devices gives an empty but non-null list, so it is not rebuilt. Changes
                // made to the entry's list after the first read are not picked up.
                if (this.devicesRequiringProtocol == null)
                {
                    this.devicesRequiringProtocol = new Collection<Interfaces.IDtmDeviceTypeInfo>();
                    foreach (Runtimeframe.DeviceTypeInfoEntry entry in this.RuntimeFrameProtocolEntry.DevicesRequiringProtocol)
                    {
                        this.devicesRequiringProtocol.Add(this.wrapperFactory.CreateDtmDeviceType(this.DtmCatalog, entry));
                    }
                }
                // Each read returns a new read-only wrapper over the same cached collection, not a
                // copy. Callers cannot add or remove items, but all wrappers show the same device
                // type objects.
                return new ReadOnlyCollection<Interfaces.IDtmDeviceTypeInfo>(this.devicesRequiringProtocol);

            }
        }

        public System.Collections.ObjectModel.ReadOnlyCollection<Interfaces.IDtmDeviceTypeInfo> DevicesSupportingProtocol
        {
            get
            {
                // This list is built and cached independently of DevicesRequiringProtocol. Reading
                // one does not fill in the other.
                if (this.devicesSupportingProtocol == null)
                {
                    this.devicesSupportingProtocol = new Collection<Interfaces.IDtmDeviceTypeInfo>();
                    foreach (Runtimeframe.DeviceTypeInfoEntry entry in this.RuntimeFrameProtocolEntry.DevicesSupportingProtocol)
                    {
                        this.devicesSupportingProtocol.Add(this.wrapperFactory.CreateDtmDeviceType(this.DtmCatalog, entry));
                    }
                }
                return new ReadOnlyCollection<Interfaces.IDtmDeviceTypeInfo>(this.devicesSupportingProtocol);

            }
        }

        public Interfaces.IDtmCatalog DtmCatalog
        {
            get { return this.dtmCatalog; }
        }

        public Interfaces.IFdtContainer FdtContainer
        {
            get { return this.DtmCatalog.FdtContainer; }
        }

        public string Name
        {
            get { return RuntimeFrameProtocolEntry.Name; }
        }

        /// <summary>
        /// The GUID is passed through unchanged from the runtime entry.
        /// </summary>
        public Guid ProtocolId
        {
            get { return RuntimeFrameProtocolEntry.ProtocolId; }
        }

        public ProtocolEntry RuntimeFrameProtocolEntry 
        { get => runtimeFrameProtocolEntry; private set => runtimeFrameProtocolEntry = value; }

        #endregion Properties 
    }
}
