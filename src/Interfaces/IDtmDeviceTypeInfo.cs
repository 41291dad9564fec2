using System;
using System.Xml.XPath;
using System.Collections.ObjectModel;

namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// A device type of the DTM catalog.
    /// </summary>
    public interface IDtmDeviceTypeInfo
    {
        /// <summary>
        /// Gets the name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the version.
        /// </summary>
        string Version { get; }

        /// <summary>
        /// Gets the vendor of the device.
        /// </summary>
        IDtmDeviceVendor Vendor { get; }

        /// <summary>
        /// Gets the FDT version of the DTM.
        /// </summary>
        Version FdtVersion { get; }

        /// <summary>
        /// Gets the FDT XML that describes the device type.
        /// </summary>
        IXPathNavigable FdtXml { get; }

        /// <summary>
        /// Gets the FDT XML that describes the device type, as text.
        /// </summary>
        string FdtXmlAsString { get; }

        /// <summary>
        /// Gets the device classifications as one text.
        /// </summary>
        string ClassificationsAsString { get; }

        /// <summary>
        /// Gets the DTM that handles the device type.
        /// </summary>
        IDtmInfo Dtm { get; }

        /// <summary>
        /// Gets the date.
        /// </summary>
        string DeviceTypeDate { get; }

        /// <summary>
        /// Gets the category of the DTM.
        /// </summary>
        global::Fdt.Dtm.DtmCategory DtmType { get; }

        /// <summary>
        /// Gets whether the device type may be used.
        /// </summary>
        bool Enabled { get; }

        /// <summary>
        /// Gets whether the DTM is a placeholder for field devices.
        /// </summary>
        bool IsPlaceholderFieldDevice { get; }

        /// <summary>
        /// Gets the device type information text of the catalog.
        /// </summary>
        string DeviceTypeInformation { get; }

        /// <summary>
        /// Gets the host.
        /// </summary>
        IFdtContainerHost Host { get; }

        /// <summary>
        /// Gets the classifications.
        /// </summary>
        ReadOnlyCollection<IDtmDeviceClassification> Classifications { get; }

        /// <summary>
        /// Gets the protocols the DTM requires.
        /// </summary>
        ReadOnlyCollection<IDtmProtocol> RequiredProtocols { get; }

        /// <summary>
        /// Gets the protocols the DTM supports.
        /// </summary>
        ReadOnlyCollection<IDtmProtocol> SupportedProtocols { get; }

        /// <summary>
        /// Gets the device identifications.
        /// </summary>
        ReadOnlyCollection<IDtmDeviceIdentification> DeviceIdentifications { get; }

        /// <summary>
        /// Gets the identification items for a protocol, or <c>null</c> if the device type has none for it.
        /// </summary>
        ReadOnlyCollection<IDeviceIdentificationItem> GetDtmDeviceIdentificationsByProtocol(Guid protocolId);

        /// <summary>
        /// Gets the identification items for a protocol, or <c>null</c> if the device type has none for it.
        /// </summary>
        ReadOnlyCollection<IDeviceIdentificationItem> GetDtmDeviceIdentificationsByProtocol(string protocolId);
    }
}
