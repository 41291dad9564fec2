namespace LANLAVAN.BRAMENO.Fdt
{
    using System;
    using System.Collections.ObjectModel;

    /// <summary>
    /// Handles one fieldbus protocol.
    /// </summary>
    [CLSCompliant(false)]
    public interface IProtocolHandler
    {
        /// <summary>
        /// Gets the device types that match a device identification.
        /// </summary>
        /// <param name="physicalIdentificationItems">The identification of the device.</param>
        /// <param name="dtmDeviceTypes">The device types to choose from.</param>
        /// <returns>The matching device types.</returns>
        ReadOnlyCollection<IMatchingDtmDeviceType> GetListOfMatchingDtmDeviceTypes(ReadOnlyCollection<IDeviceIdentificationItem> physicalIdentificationItems, ReadOnlyCollection<IDtmDeviceTypeInfo> dtmDeviceTypes);

        /// <summary>
        /// Adds the protocol specific identification values of a catalog identification.
        /// </summary>
        /// <param name="dtmDeviceIdentification">The catalog identification.</param>
        /// <param name="customIdentAttributes">The values to add to.</param>
        void AddDeviceIdentificationCustomIdentAttributes(IDtmDeviceIdentification dtmDeviceIdentification, Collection<IIdentAttributeItem> customIdentAttributes);

        /// <summary>
        /// Gets the bus protocol of a catalog identification.
        /// </summary>
        /// <param name="dtmDeviceIdentification">The catalog identification.</param>
        /// <returns>The value, or <c>null</c>.</returns>
        IIdentAttributeItem GetDeviceIdentificationIdBusProtocol(IDtmDeviceIdentification dtmDeviceIdentification);

        /// <summary>
        /// Gets the manufacturer of a catalog identification.
        /// </summary>
        /// <param name="dtmDeviceIdentification">The catalog identification.</param>
        /// <returns>The value, or <c>null</c>.</returns>
        IIdentAttributeItem GetDeviceIdentificationIdManufacturer(IDtmDeviceIdentification dtmDeviceIdentification);

        /// <summary>
        /// Gets the software revision of a catalog identification.
        /// </summary>
        /// <param name="dtmDeviceIdentification">The catalog identification.</param>
        /// <returns>The value, or <c>null</c>.</returns>
        IIdentAttributeItem GetDeviceIdentificationIdSoftwareRevision(IDtmDeviceIdentification dtmDeviceIdentification);

        /// <summary>
        /// Gets the device type ID of a catalog identification.
        /// </summary>
        /// <param name="dtmDeviceIdentification">The catalog identification.</param>
        /// <returns>The value, or <c>null</c>.</returns>
        IIdentAttributeItem GetDeviceIdentificationIdTypeId(IDtmDeviceIdentification dtmDeviceIdentification);

        /// <summary>
        /// Decodes the identification items of a catalog identification.
        /// </summary>
        /// <param name="deviceIdentification">The catalog identification.</param>
        /// <returns>The items.</returns>
        ReadOnlyCollection<IDeviceIdentificationItem> GetDtmDeviceIdentifications(IDtmDeviceIdentification deviceIdentification);

        /// <summary>
        /// Determines how well a device type fits the identification of a physical device.
        /// </summary>
        /// <param name="dtmDeviceType">The device type.</param>
        /// <param name="physicalIdentificationItems">The identification items of the device.</param>
        /// <returns>The quality level.</returns>
        int DetermineQualityLevel(IDtmDeviceTypeInfo dtmDeviceType, ReadOnlyCollection<IDeviceIdentificationItem> physicalIdentificationItems);

        /// <summary>
        /// Tells whether a device type is compatible with a physical device.
        /// </summary>
        /// <param name="dtmDeviceType">The device type.</param>
        /// <param name="physicalIdentificationItems">The identification items of the device.</param>
        /// <param name="quality">The quality level determined.</param>
        /// <returns>True when compatible.</returns>
        bool IsDtmDeviceTypeCompatible(IDtmDeviceTypeInfo dtmDeviceType, ReadOnlyCollection<IDeviceIdentificationItem> physicalIdentificationItems, int quality);

        /// <summary>
        /// Checks and normalizes a bus address given as text.
        /// </summary>
        /// <param name="address">The address.</param>
        /// <returns>The address.</returns>
        string ParseBusAddress(string address);
    }
}
