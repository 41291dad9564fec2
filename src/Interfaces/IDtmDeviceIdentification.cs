using System;
using System.Collections.ObjectModel;
using OEMFDTContainer.Runtime.DTMCatalogData;

namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// An identification of the devices a DTM device type supports, for one protocol.
    /// </summary>
    [CLSCompliant(false)]
    public interface IDtmDeviceIdentification
    {
        /// <summary>
        /// Gets the device type the identification belongs to.
        /// </summary>
        IDtmDeviceTypeInfo DeviceType { get; }

        /// <summary>
        /// Gets the protocol id, upper case.
        /// </summary>
        string BusProtocolId { get; }

        /// <summary>
        /// Gets the bus protocol.
        /// </summary>
        IIdentAttributeItem BusProtocol { get; }

        /// <summary>
        /// Gets the device type.
        /// </summary>
        IIdentAttributeItem DeviceTypeId { get; }

        /// <summary>
        /// Gets the manufacturer.
        /// </summary>
        IIdentAttributeItem ManufacturerId { get; }

        /// <summary>
        /// Gets the software revision.
        /// </summary>
        IIdentAttributeItem SoftwareRevision { get; }

        /// <summary>
        /// Gets the hardware revision.
        /// </summary>
        IIdentAttributeItem HardwareRevision { get; }

        /// <summary>
        /// Gets the protocol specific values.
        /// </summary>
        ReadOnlyCollection<IIdentAttributeItem> CustomIdentAttributes { get; }

        /// <summary>
        /// Gets the factory that created the identification.
        /// </summary>
        IFdtContainerWrapperFactoryDtmCatalog WrapperFactory { get; }

        /// <summary>
        /// Gets the runtime's catalog entry.
        /// </summary>
        DeviceIdentificationEntry RuntimeFrameDeviceIdentificationEntry { get; }

        /// <summary>
        /// Gets the protocol specific value of the name (ignoring case), or <c>null</c>.
        /// </summary>
        IIdentAttributeItem GetCustomIdentValue(string name);

        /// <summary>
        /// Gets the protocol specific value of the name (ignoring case), created empty if missing and asked for.
        /// </summary>
        IIdentAttributeItem GetCustomIdentValue(string name, bool createIfMissing);
    }
}
