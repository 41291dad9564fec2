using System;
using System.Collections.ObjectModel;
using Fdt.Dtm;

namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// Handles the protocol specific parts of identifying and scanning devices of one protocol.
    /// </summary>
    [CLSCompliant(false)]
    public interface IProtocolHandler
    {
        /// <summary>
        /// Gets the id of the protocol.
        /// </summary>
        string ProtocolId { get; }

        /// <summary>
        /// Gets the handler of proprietary scan answers, or <c>null</c> if the protocol has none.
        /// </summary>
        IProprietaryScanHandler ProprietaryScanHandler { get; }

        /// <summary>
        /// Adds the protocol specific identification attributes of a DTM device identification.
        /// </summary>
        void AddDeviceIdentificationCustomIdentAttributes(IDtmDeviceIdentification dtmDeviceIdentification, Collection<IIdentAttributeItem> customIdentAttributes);

        /// <summary>
        /// Creates the identifications of the devices in a proprietary scan answer.
        /// </summary>
        Collection<IScanIdentificationInfo> CreateProprietaryScanIdentifications(IProprietaryScanHandlerData proprietaryScanResult);

        /// <summary>
        /// Determines the quality level (1 best) of a DTM device type for a physical device.
        /// </summary>
        int DetermineQualityLevel(IDtmDeviceTypeInfo dtmDeviceType, ReadOnlyCollection<IDeviceIdentificationItem> physicalIdentificationItems);

        /// <summary>
        /// Gets the bus protocol attribute of a DTM device identification.
        /// </summary>
        IIdentAttributeItem GetDeviceIdentificationIdBusProtocol(IDtmDeviceIdentification dtmDeviceIdentification);

        /// <summary>
        /// Gets the manufacturer attribute of a DTM device identification.
        /// </summary>
        IIdentAttributeItem GetDeviceIdentificationIdManufacturer(IDtmDeviceIdentification dtmDeviceIdentification);

        /// <summary>
        /// Gets the software revision attribute of a DTM device identification.
        /// </summary>
        IIdentAttributeItem GetDeviceIdentificationIdSoftwareRevision(IDtmDeviceIdentification dtmDeviceIdentification);

        /// <summary>
        /// Gets the device type attribute of a DTM device identification.
        /// </summary>
        IIdentAttributeItem GetDeviceIdentificationIdTypeId(IDtmDeviceIdentification dtmDeviceIdentification);

        /// <summary>
        /// Gets the identification items of a DTM device identification.
        /// </summary>
        ReadOnlyCollection<IDeviceIdentificationItem> GetDtmDeviceIdentifications(IDtmDeviceIdentification deviceIdentification);

        /// <summary>
        /// Gets the identification items of a device found by an FDT 1.2 scan.
        /// </summary>
        ReadOnlyCollection<IDeviceIdentificationItem> GetPhysicalDeviceIdentifications(IScanIdentificationInfo scanIdentificationInfo);

        /// <summary>
        /// Gets the identification items of a device found by an FDT 2.0 scan.
        /// </summary>
        ReadOnlyCollection<IDeviceIdentificationItem> GetPhysicalDeviceIdentifications(DeviceScanInfo deviceScanInfo);

        /// <summary>
        /// Reads more identification from the device online.
        /// </summary>
        void UpdateScanIdentificationInfo(IFdtNetworkTopologyNodeCommChannel networkTopologyNodeCommChannel, IScanIdentificationInfo scanIdentificationInfo, IReportError reportError);

        /// <summary>
        /// Gets all DTM device types with their quality level for a physical device, best first.
        /// </summary>
        ReadOnlyCollection<IMatchingDtmDeviceType> GetListOfMatchingDtmDeviceTypes(ReadOnlyCollection<IDeviceIdentificationItem> physicalIdentificationItems, ReadOnlyCollection<IDtmDeviceTypeInfo> dtmDeviceTypes);

        /// <summary>
        /// Gets whether a DTM device type of the given quality level is compatible with a physical device.
        /// </summary>
        bool IsDtmDeviceTypeCompatible(IDtmDeviceTypeInfo dtmDeviceType, ReadOnlyCollection<IDeviceIdentificationItem> physicalIdentificationItems, int quality);

        /// <summary>
        /// Gets how the quality level of a DTM device type for a physical device was found.
        /// </summary>
        string LogQualityLevelDetails(IDtmDeviceTypeInfo dtmDeviceType, ReadOnlyCollection<IDeviceIdentificationItem> physicalIdentificationItems);

        /// <summary>
        /// Normalizes a bus address.
        /// </summary>
        string ParseBusAddress(string address);

        /// <summary>
        /// Writes the protocol specific communication parameters of a found device to its DTM.
        /// </summary>
        bool SetProtocolSpecificCommParameters(IFdtNetworkTopologyNodeDtm fdtNetworkTopologyNodeDtm, IScanResultItem scanResultItem);
    }
}
