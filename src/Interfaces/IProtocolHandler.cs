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
    }
}
