using System;

namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// The identification of a device found by a scan.
    /// </summary>
    [CLSCompliant(false)]
    public interface IScanIdentificationInfo
    {
        /// <summary>
        /// Gets the host.
        /// </summary>
        IFdtContainerHost Host { get; }

        /// <summary>
        /// Gets the address.
        /// </summary>
        IIdentAttributeItem IdAddress { get; }

        /// <summary>
        /// Gets the bus protocol.
        /// </summary>
        IIdentAttributeItem IdBusProtocol { get; }

        /// <summary>
        /// Gets the bus protocol version.
        /// </summary>
        IIdentAttributeItem IdBusProtocolVersion { get; }

        /// <summary>
        /// Gets the tag.
        /// </summary>
        IIdentAttributeItem IdDeviceTag { get; }

        /// <summary>
        /// Gets the hardware revision.
        /// </summary>
        IIdentAttributeItem IdHardwareRevision { get; }

        /// <summary>
        /// Gets the manufacturer.
        /// </summary>
        IIdentAttributeItem IdManufacturer { get; }

        /// <summary>
        /// Gets the serial number.
        /// </summary>
        IIdentAttributeItem IdSerialNumber { get; }

        /// <summary>
        /// Gets the software revision.
        /// </summary>
        IIdentAttributeItem IdSoftwareRevision { get; }

        /// <summary>
        /// Gets or sets the device type.
        /// </summary>
        IIdentAttributeItem IdType { get; set; }

        /// <summary>
        /// Gets the protocol id.
        /// </summary>
        IIdentAttributeItem ProtocolId { get; }

        /// <summary>
        /// Gets the protocol specific value of the name (ignoring case), or <c>null</c>.
        /// </summary>
        IIdentAttributeItem GetCustomIdentValue(string name);

        /// <summary>
        /// Gets the protocol specific value of the name (ignoring case), created empty if missing and asked for.
        /// </summary>
        IIdentAttributeItem GetCustomIdentValue(string name, bool createIfMissing);

        /// <summary>
        /// Gets the serial number of the device, from the best source it offers.
        /// </summary>
        IIdentAttributeItem SerialNumberIdentification { get; }
    }
}
