namespace LANLAVAN.BRAMENO.Fdt
{
    using System;
    using System.Collections.ObjectModel;
    using System.Drawing;
    using System.Xml.XPath;
    using OEMFDTContainer.Runtime;

    /// <summary>
    /// A device type of the DTM catalog.
    /// </summary>
    [CLSCompliant(false)]
    public interface IDtmDeviceTypeInfo
    {
        /// <summary>
        /// Gets the device identification item "IdIsOfflineAvailable".
        /// </summary>
        string AlwaysShowOfflineFunctions { get; }

        /// <summary>
        /// Gets the device classifications.
        /// </summary>
        System.Collections.ObjectModel.ReadOnlyCollection<IDtmDeviceClassification> Classifications { get; }

        /// <summary>
        /// Gets the classifications as a formatted string. The string is created by concatenating every
        /// available classifications, separated by the semicolon default separator (or the separator which is
        /// defined in the resources).
        /// </summary>
        /// <value>The classification string.</value>
        string ClassificationsAsString { get; }

        /// <summary>
        /// Gets the device icon.
        /// </summary>
        Icon DeviceIcon { get; }

        /// <summary>
        /// Gets the device identifications.
        /// </summary>
        System.Collections.ObjectModel.ReadOnlyCollection<IDtmDeviceIdentification> DeviceIdentifications { get; }

        /// <summary>
        /// Gets the device type date.
        /// </summary>
        string DeviceTypeDate { get; }

        /// <summary>
        /// Gets the deviceTypeInformation attribute of the currently selected deviceType.
        /// This attribute can be used to show optional properties. Currently only the value
        /// "HasOwnBackupRestore" is specified.
        /// </summary>
        string DeviceTypeInformation { get; }

        /// <summary>
        /// Gets the device type DTM.
        /// </summary>
        IDtmInfo Dtm { get; }

        /// <summary>
        /// Gets the device type DTM catalog.
        /// </summary>
        IDtmCatalog DtmCatalog { get; }

        /// <summary>
        /// Gets the DTM type.
        /// </summary>
        global::Fdt.Dtm.DtmCategory DtmType { get; }

        /// <summary>
        /// Gets or sets the Enabled flag set to true or false depending if the type shall be offered for selection to the user
        /// </summary>
        bool Enabled { get; set; }

        /// <summary>
        /// Gets the FdtContainer for this device type
        /// </summary>
        IFdtContainer FdtContainer { get; }

        /// <summary>
        /// Gets the FDT version.
        /// </summary>
        Version FdtVersion { get; }

        /// <summary>
        /// Gets the device type element as FDTXml.
        /// </summary>
        IXPathNavigable FdtXml { get; }

        /// <summary>
        /// Gets the device type element as string.
        /// </summary>
        string FdtXmlAsString { get; }

        /// <summary>
        /// Gets the device type element's type attribute content.
        /// </summary>
        string FdtXmlType { get; }

        /// <summary>
        /// Gets the device type help info.
        /// </summary>
        System.Collections.ObjectModel.ReadOnlyCollection<IHelpInfo> HelpInfos { get; }

        /// <summary>
        /// Gets the device type host.
        /// </summary>
        IFdtContainerHost Host { get; }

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
        /// Gets a value indicating whether this DTM is the PlaceholderDtm for field devices.
        /// </summary>
        bool IsPlaceholderFieldDevice { get; }

        /// <summary>
        /// Gets the device type name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the device type required protocols.
        /// </summary>
        System.Collections.ObjectModel.ReadOnlyCollection<IDtmProtocol> RequiredProtocols { get; }

        /// <summary>
        /// Gets the RuntimeFrame TypeInfoProvider.
        /// </summary>
        TypeInfoProvider RuntimeFrameTypeInfoProvider { get; }

        /// <summary>
        /// Gets the supported languages.
        /// </summary>
        System.Collections.ObjectModel.ReadOnlyCollection<IDtmLanguage> SupportedLanguages { get; }

        /// <summary>
        /// Gets the device support protocols.
        /// </summary>
        System.Collections.ObjectModel.ReadOnlyCollection<IDtmProtocol> SupportedProtocols { get; }

        /// <summary>
        /// Gets the device type type.
        /// </summary>
        IDtmType Type { get; }

        /// <summary>
        /// Gets the device type vendor.
        /// </summary>
        IDtmDeviceVendor Vendor { get; }

        /// <summary>
        /// Gets the device type version.
        /// </summary>
        string Version { get; }

        /// <summary>
        /// Gets the DTM device identifications depending on the given protocol ID.
        /// If the given protocol id is set the FDT specific default device identification is returned,
        /// otherwise the requested protocol id specific device identification is returned.
        /// </summary>
        /// <param name="protocolId">The protocol guid id.</param>
        /// <returns>The device identification object.</returns>
        ReadOnlyCollection<IDeviceIdentificationItem> GetDtmDeviceIdentificationsByProtocol(Guid protocolId);

        /// <summary>
        /// Gets the DTM device identifications depending on the given bus protocol ID as string.
        /// This is needed because the community profile service return the bus protocol id in the DeviceIdentification entry as string.
        /// </summary>
        /// <param name="protocolId">The bus protocol id as string.</param>
        /// <returns>Device identification items.</returns>
        ReadOnlyCollection<IDeviceIdentificationItem> GetDtmDeviceIdentificationsByProtocol(string protocolId);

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
