using System;
using System.Xml.XPath;
using System.Collections.ObjectModel;
using System.Drawing;
using OEMFDTContainer.Runtime;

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
        bool Enabled { get; set; }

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

        /// <summary>
        /// Gets the device identification item "IdIsOfflineAvailable".
        /// </summary>
        string AlwaysShowOfflineFunctions { get; }

        /// <summary>
        /// Gets the device icon.
        /// </summary>
        Icon DeviceIcon { get; }

        /// <summary>
        /// Gets the device type DTM catalog.
        /// </summary>
        IDtmCatalog DtmCatalog { get; }

        /// <summary>
        /// Gets the FdtContainer for this device type
        /// </summary>
        IFdtContainer FdtContainer { get; }

        /// <summary>
        /// Gets the device type element's type attribute content.
        /// </summary>
        string FdtXmlType { get; }

        /// <summary>
        /// Gets the device type help info.
        /// </summary>
        System.Collections.ObjectModel.ReadOnlyCollection<IHelpInfo> HelpInfos { get; }

        /// <summary>
        /// Gets the device type ID.
        /// </summary>
        Guid Id { get; }

        /// <summary>
        /// Gets the device type ID version.
        /// </summary>
        string IdVersion { get; }

        /// <summary>
        /// Gets the device type "IdGenericRevision"
        /// </summary>
        string IsGeneric { get; }

        /// <summary>
        /// Gets the RuntimeFrame TypeInfoProvider.
        /// </summary>
        TypeInfoProvider RuntimeFrameTypeInfoProvider { get; }

        /// <summary>
        /// Gets the supported languages.
        /// </summary>
        System.Collections.ObjectModel.ReadOnlyCollection<IDtmLanguage> SupportedLanguages { get; }

        /// <summary>
        /// Gets the device type type.
        /// </summary>
        IDtmType Type { get; }

        /// <summary>
        /// Gets the identification item specified by identification protocol and ID,
        /// e.g. GetIdentificationItem("PROFIBUS_PROTOCOL", "StationAddress"), or null if not supported
        /// </summary>
        /// <param name="protocolId">The protocol id</param>
        /// <param name="id">The id</param>
        /// <returns>Null or the identification item</returns>
        IDeviceIdentificationItem GetIdentificationItem(Guid protocolId, string id);

        /// <summary>
        /// Gets the logging details for a dtmdevicetype like FdtVersion, Type, Id, ...
        /// The given boolean value determines that the DeviceTypeInformation shall be created and included in the logging information
        /// </summary>
        /// <param name="writeDeviceTypeInformation">Flag if the deviceTypeInformation shall be created and printed</param>
        /// <returns>Logging detail for the given dtmDeviceType</returns>
        string GetLoggingDetails(bool writeDeviceTypeInformation);
    }
}
