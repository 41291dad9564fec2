namespace LANLAVAN.BRAMENO.Fdt
{
    using System;
    using System.Collections.ObjectModel;
    using System.Xml.XPath;
    using OEMFDTContainer.Runtime.DTMCatalogData;

    /// <summary>
    /// A device identification of the DTM catalog.
    /// </summary>
    [CLSCompliant(false)]
    public interface IDtmDeviceIdentification
    {
        /// <summary>
        /// Gets the bus protocol or the communication DTM.
        /// </summary>
        /// <value>The bus protocol.</value>
        IIdentAttributeItem BusProtocol { get; }

        /// <summary>
        /// Gets the unambiguous key of the native interface between the host and the bus protocol.
        /// </summary>
        /// <value>The bus protocol id.</value>
        string BusProtocolId { get; }

        /// <summary>
        /// Gets the bus protocol version.
        /// </summary>
        /// <value>The bus protocol version.</value>
        IIdentAttributeItem BusProtocolVersion { get; }

        /// <summary>
        /// Gets the collection of bus protocol specific identification attributes.
        /// </summary>
        /// <value>The custom ID attributes.</value>
        ReadOnlyCollection<IIdentAttributeItem> CustomIdentAttributes { get; }

        /// <summary>
        /// Gets the device type.
        /// </summary>
        /// <value>The device type.</value>
        IDtmDeviceTypeInfo DeviceType { get; }

        /// <summary>
        /// Gets the unique identification key of the device type.
        /// </summary>
        /// <value>The device type id.</value>
        IIdentAttributeItem DeviceTypeId { get; }

        /// <summary>
        /// Gets the DTM catalog the device type belongs to.
        /// </summary>
        /// <value>The DTM catalog.</value>
        IDtmCatalog DtmCatalog { get; }

        /// <summary>
        /// Gets the FDT container the catalog belongs to.
        /// </summary>
        /// <value>The FDT container.</value>
        IFdtContainer FdtContainer { get; }

        /// <summary>
        /// Gets the FDT data specific to a bus protocol.
        /// </summary>
        /// <value>The fdt XML.</value>
        IXPathNavigable FdtXml { get; }

        /// <summary>
        /// Gets the FDT data specific to a bus protocol as a string.
        /// </summary>
        /// <value>The fdt XML.</value>
        string FdtXmlAsString { get; }

        /// <summary>
        /// Gets the type of the XML.
        /// </summary>
        /// <value>The FDT XML type.</value>
        string FdtXmlType { get; }

        /// <summary>
        /// Gets the hardware revision identifier.
        /// </summary>
        /// <value>The hardware revision.</value>
        IIdentAttributeItem HardwareRevision { get; }

        /// <summary>
        /// Gets the manufacturer ID prefix.
        /// </summary>
        /// <value>The manufacturer id prefix.</value>
        IIdentAttributeItem ManufacturerId { get; }

        /// <summary>
        /// Gets the runtime frame device identification entry.
        /// </summary>
        /// <value>The runtime frame device identification entry.</value>
        DeviceIdentificationEntry RuntimeFrameDeviceIdentificationEntry { get; }

        /// <summary>
        /// Gets the software revision identifier.
        /// </summary>
        /// <value>The software revision.</value>
        IIdentAttributeItem SoftwareRevision { get; }

        /// <summary>
        /// Gets the module support level.
        /// </summary>
        /// <value>The support level.</value>
        IIdentAttributeItem SupportLevel { get; }

        /// <summary>
        /// Gets the wrapper factory.
        /// </summary>
        /// <value>The wrapper factory.</value>
        IFdtContainerWrapperFactoryDtmCatalog WrapperFactory { get; }

        /// <summary>
        /// Gets the custom ident value with the specified name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>The ident attribute item or null if not available.</returns>
        IIdentAttributeItem GetCustomIdentValue(string name);

        /// <summary>
        /// Gets the custom ident value with the specified name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="createIfMissing">The create if missing.</param>
        /// <returns>
        /// The ident attribute item or null if not available.
        /// </returns>
        IIdentAttributeItem GetCustomIdentValue(string name, bool createIfMissing);
    }
}
