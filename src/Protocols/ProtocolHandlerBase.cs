using System.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;

using LANLAVAN.BRAMENO.Enums;
using LANLAVAN.BRAMENO.Fdt.Scanning;
using Fdt.Dtm;
using LANLAVAN.BRAMENO.Utilities.Logging;
using Fdt.Datatypes;

namespace LANLAVAN.BRAMENO.Fdt.Protocols
{
    /// <summary>
    /// Base class for protocol handlers.
    /// </summary>
    [CLSCompliant(false)]
    public abstract class ProtocolHandlerBase : IProtocolHandler
    {
        #region Constants

        /// <summary>
        /// Name of the DTM device identification IdAddress
        /// </summary>
        public const string NameIdAddress = "IdAddress";

        /// <summary>
        /// Name of the DTM device identification IdBusProtocol
        /// </summary>
        public const string NameIdBusProtocol = "IdBusProtocol";

        /// <summary>
        /// Name of the DTM device identification IdBusProtocolId
        /// </summary>
        public const string NameIdBusProtocolId = "IdBusProtocolId";

        /// <summary>
        /// Name of the DTM device identification IdBusProtocolName
        /// </summary>
        public const string NameIdBusProtocolName = "IdBusProtocolName";

        /// <summary>
        /// Name of the DTM device identification IdBusProtocolVersion
        /// </summary>
        public const string NameIdBusProtocolVersion = "IdBusProtocolVersion";

        /// <summary>
        /// Name of the DTM device identification IdClassification
        /// </summary>
        public const string NameIdClassification = "IdClassification";

        /// <summary>
        /// Name of the DTM device identification IdCommandRevision
        /// </summary>
        public const string NameIdCommandRevision = "IdCommandRevision";

        /// <summary>
        /// Name of the DTM device identification IdDeviceDescriptionRevision
        /// </summary>
        public const string NameIdDeviceDescriptionRevision = "IdDeviceDescriptionRevision";

        /// <summary>
        /// Name of the DTM device identification IdDeviceRevisionLevel
        /// </summary>
        public const string NameIdDeviceRevisionLevel = "IdDeviceRevisionLevel";

        /// <summary>
        /// Name of the DTM device identification DeviceCommandRevisionLevel
        /// </summary>
        public const string NameDeviceCommandRevisionLevel = "DeviceCommandRevisionLevel";

        /// <summary>
        /// Name of the DTM device identification IdDeviceTag
        /// </summary>
        public const string NameIdDeviceTag = "IdDeviceTag";

        /// <summary>
        /// Name of the DTM device identification IdDeviceTypeName
        /// </summary>
        public const string NameIdDeviceTypeName = "IdDeviceTypeName";

        /// <summary>
        /// Name of the DTM device identification IdEnpExtendedOrderCode
        /// </summary>
        public const string NameIdEnpExtendedOrderCode = "IdEnpExtendedOrderCode";

        /// <summary>
        /// Name of the DTM device identification IdEnpOrderCode
        /// </summary>
        public const string NameIdEnpOrderCode = "IdEnpOrderCode";

        /// <summary>
        /// Name of the DTM device identification IdEnpSerialNumber
        /// </summary>
        public const string NameIdEnpSerialNumber = "IdEnpSerialNumber";

        /// <summary>
        /// Name of the DTM device identification IdEnpVersion
        /// </summary>
        public const string NameIdEnpVersion = "IdEnpVersion";

        /// <summary>
        /// Name of the DTM device identification IdEnpSoftwareRevision
        /// </summary>
        public const string NameIdEnpSoftwareRevision = "IdEnpSoftwareRevision";

        /// <summary>
        /// Name of the DTM device identification IdEnpTag
        /// </summary>
        public const string NameIdEnpTag = "IdEnpTag";

        /// <summary>
        /// Name of the DTM device identification IdExtendedHartSerialNumber
        /// </summary>
        public const string NameIdExtendedHartSerialNumber = "IdExtendedHartSerialNumber";

        /// <summary>
        /// Name of the DTM device identification IdGenericRevision
        /// </summary>
        public const string NameIdGenericRevision = "IdGenericRevision";

        /// <summary>
        /// Name of the DTM device identification IdHardwareRevision
        /// </summary>
        public const string NameIdHardwareRevision = "IdHardwareRevision";

        /// <summary>
        /// Name of the DTM device identification IdIdentifier
        /// </summary>
        public const string NameIdIdentifier = "IdIdentifier";

        /// <summary>
        /// Name of the DTM device identification IdImCommandRevision
        /// </summary>
        public const string NameIdImCommandRevision = "IdImCommandRevision";

        /// <summary>
        /// Name of the DTM device identification IdImDeviceRevisionLevel
        /// </summary>
        public const string NameIdImDeviceRevisionLevel = "IdImDeviceRevisionLevel";

        /// <summary>
        /// Name of the DTM device identification IdImHardwareRevision
        /// </summary>
        public const string NameIdImHardwareRevision = "IdImHardwareRevision";

        /// <summary>
        /// Name of the DTM device identification IdImManufacturer
        /// </summary>
        public const string NameIdImManufacturer = "IdImManufacturer";

        /// <summary>
        /// Name of the DTM device identification IdImManufacturerName
        /// </summary>
        public const string NameIdImManufacturerName = "IdImManufacturerName";

        /// <summary>
        /// Name of the DTM device identification IdImOrderId
        /// </summary>
        public const string NameIdImOrderId = "IdImOrderId";

        /// <summary>
        /// Name of the DTM device identification IdImSerialNumber
        /// </summary>
        public const string NameIdImSerialNumber = "IdImSerialNumber";

        /// <summary>
        /// Name of the DTM device identification IdImSoftwareRevision
        /// </summary>
        public const string NameIdImSoftwareRevision = "IdImSoftwareRevision";

        /// <summary>
        /// Name of the DTM device identification IdImTag
        /// </summary>
        public const string NameIdImTag = "IdImTag";

        /// <summary>
        /// Name of the DTM device identification IdIpAddress
        /// </summary>
        public const string NameIdIpAddress = "IdIpAddress";

        /// <summary>
        /// Name of the DTM device identification IdPort
        /// </summary>
        public const string NameIdPort = "IdPort";

        /// <summary>
        /// Name of the DTM device identification IdIsIDtm
        /// </summary>
        public const string NameIdIsIDtm = "IdIsIDtm";

        /// <summary>
        /// Name of the DTM device identification IdIsOfflineAvailable
        /// </summary>
        public const string NameIdIsOfflineAvailable = "IdIsOfflineAvailable";

        /// <summary>
        /// Name of the DTM device identification IdManufacturer
        /// </summary>
        public const string NameIdManufacturer = "IdManufacturer";

        /// <summary>
        /// Name of the DTM device identification IdManufacturerName
        /// </summary>
        public const string NameIdManufacturerName = "IdManufacturerName";

        /// <summary>
        /// Name of the DTM device identification IdPhysicalLayer
        /// </summary>
        public const string NameIdPhysicalLayer = "IdPhysicalLayer";

        /// <summary>
        /// Name of the DTM device identification IdOrderCode
        /// </summary>
        public const string NameIdOrderCode = "IdOrderCode";

        /// <summary>
        /// Name of the DTM device identification IdProfileRevision
        /// </summary>
        public const string NameIdProfileRevision = "IdProfileRevision";

        /// <summary>
        /// Name of the DTM device identification IdSerialNumber
        /// </summary>
        public const string NameIdSerialNumber = "IdSerialNumber";

        /// <summary>
        /// Name of the DTM device identification IdSoftwareRevision
        /// </summary>
        public const string NameIdSoftwareRevision = "IdSoftwareRevision";

        /// <summary>
        /// Name of the DTM device identification IdSubDeviceType
        /// </summary>
        public const string NameIdSubDeviceType = "IdSubDeviceType";

        /// <summary>
        /// Name of the DTM device identification IdSubserviceProtocol
        /// </summary>
        public const string NameIdSubserviceProtocol = "IdSubServiceProtocol";

        /// <summary>
        /// Name of the DTM device identification IdTypeId
        /// </summary>
        public const string NameIdTypeId = "IdTypeID";

        /// <summary>
        /// Name of the DTM device identification IdSubtypeId
        /// </summary>
        public const string NameIdSubtypeId = "IdSubtypeID";

        #endregion

        #region Prop.
        /// <summary>
        /// Proprietary scan handler plugin to identify devices via the (non-FDT) device specific protocol.
        /// </summary>
        public IProprietaryScanHandler ProprietaryScanHandler
        {
            // The handler is held as a plain reference. This class never assigns it, so it stays
            // null until a caller sets one.
            get { return proprietaryScanHandler; }
            set { proprietaryScanHandler = value; }
        }

        IProprietaryScanHandler proprietaryScanHandler;
        #endregion Prop.

        /// <summary>
        /// Id of the protocol handed by the protocol handler.
        /// </summary>
        public abstract string ProtocolId { get; }

        #region IProtocolHandler interface
        /// <summary>
        /// Adds the device identification custom ident attributes.
        /// </summary>
        /// <param name="dtmDeviceIdentification">The DTM device identification.</param>
        /// <param name="customIdentAttributes">The custom ident attributes.</param>
        public abstract void AddDeviceIdentificationCustomIdentAttributes(IDtmDeviceIdentification dtmDeviceIdentification, Collection<IIdentAttributeItem> customIdentAttributes);

        /// <summary>
        /// Creates a collection of <see cref="Fdt.Interfaces.IScanIdentificationInfo"/> objects corresponding to the scan result of the proprietary protocol.
        /// </summary>
        /// <param name="proprietaryScanResult"></param>
        /// <returns>The collection of <see cref="Fdt.Interfaces.IScanIdentificationInfo"/>; null if no devices were found.</returns>
        public abstract Collection<IScanIdentificationInfo> CreateProprietaryScanIdentifications(IProprietaryScanHandlerData proprietaryScanResult);

        /// <summary>
        /// Determines a quality level for a DTM device based on the <see cref="Fdt.Interfaces.IDtmDeviceIdentification"/> properties of the device.
        /// </summary>
        /// <param name="dtmDeviceType">The DTM Device Type for which the quality level will be determined.</param>
        /// <param name="physicalIdentificationItems">The physical device identification items.</param>
        /// <param name="details">A StringBuilder to which the identifications will be added. Optional parameter. The identification
        /// is only performed when this parameter is passed.</param>
        /// <returns>The lower, the better: 1, if the identification matches exactly; 2, if only the device
        /// revision differs; higher levels for generic and placeholder DTM types; 6 and above if the identification
        /// does not match or the protocol identification attributes do not match (e.g. a Profibus device for a HART DTM Device Type).</returns>
        public abstract int DetermineQualityLevel(IDtmDeviceTypeInfo dtmDeviceType, ReadOnlyCollection<IDeviceIdentificationItem> physicalIdentificationItems, StringBuilder details);

        /// <summary>
        /// Gets  IdBusProtocol from the DtmDeviceIdentification.
        /// </summary>
        /// <param name="dtmDeviceIdentification">A DtmDeviceIdentification object to get the IdBusProtocol</param>
        /// <returns>Mapping of IdBusProtocol in FDT and ENP.</returns>
        public abstract IIdentAttributeItem GetDeviceIdentificationIdBusProtocol(IDtmDeviceIdentification dtmDeviceIdentification);

        /// <summary>
        /// Gets the IdManufacturer from the DtmDeviceIdentification.
        /// </summary>
        /// <param name="dtmDeviceIdentification">The DtmDeviceIdentification object from which to retrieve IdManufacturer.</param>
        /// <returns>The Mapping of IdManufacturer in FDT and ENP when DTM Device Type does not support manufacturer identification, in that case it returns null.</returns>
        public abstract IIdentAttributeItem GetDeviceIdentificationIdManufacturer(IDtmDeviceIdentification dtmDeviceIdentification);

        /// <summary>
        /// Gets the IdSoftwareRevision from the DtmDeviceIdentification.
        /// </summary>
        /// <param name="dtmDeviceIdentification">The DtmDeviceIdentification object from which to retrieve IdSoftwareRevision.</param>
        /// <returns>The mapping of IdSoftwareRevision in FDT and ENP when DTM Device Type does not support manufacturer identification, in that case it returns null.</returns>
        public abstract IIdentAttributeItem GetDeviceIdentificationIdSoftwareRevision(IDtmDeviceIdentification dtmDeviceIdentification);

        /// <summary>
        /// Gets the IdTypeId from the DtmDeviceIdentification.
        /// </summary>
        /// <param name="dtmDeviceIdentification">The DtmDeviceIdentification object from which to retrieve IdTypeId.</param>
        /// <returns>This method returns the Mapping of IdTypeId in FDT and ENP.</returns>
        public abstract IIdentAttributeItem GetDeviceIdentificationIdTypeId(IDtmDeviceIdentification dtmDeviceIdentification);

        /// <summary>
        /// Gets the DTM device identifications.
        /// </summary>
        /// <param name="deviceIdentification">The device identification.</param>
        /// <returns>List of device identification items.</returns>
        public abstract ReadOnlyCollection<IDeviceIdentificationItem> GetDtmDeviceIdentifications(IDtmDeviceIdentification deviceIdentification);

        /// <summary>
        /// Gets the physical device identifications.
        /// </summary>
        /// <param name="scanIdentificationInfo">A ScanIdentificationInfo object.</param>
        /// <returns>List of device identification items.</returns>
        public abstract ReadOnlyCollection<IDeviceIdentificationItem> GetPhysicalDeviceIdentifications(IScanIdentificationInfo scanIdentificationInfo);

        /// <summary>
        /// Gets the physical device identifications.
        /// </summary>
        /// <param name="deviceScanInfo">A DeviceScanInfo object.</param>
        /// <returns>List of device identification items.</returns>
        public abstract ReadOnlyCollection<IDeviceIdentificationItem> GetPhysicalDeviceIdentifications(DeviceScanInfo deviceScanInfo);

        /// <summary>
        /// Adds protocol-handler specific scan identification information into the scan identification information based on the device scan information
        /// within the network topology node communication channel.
        /// </summary>
        /// <param name="networkTopologyNodeCommChannel">A NetworkTopologyNodeCommChannel object.</param>
        /// <param name="scanIdentificationInfo">The ScanIdentificationInfo object.</param>
        /// <param name="reportError">The <see cref="LANLAVAN.BRAMENO.IReportError"/> object to report error during TopologyScan.</param>
        public abstract void UpdateScanIdentificationInfo(IFdtNetworkTopologyNodeCommChannel networkTopologyNodeCommChannel, IScanIdentificationInfo scanIdentificationInfo, IReportError reportError);
        #endregion IProtocolHandler interface

        /// <summary>
        /// Determines a quality level for a DTM device based on the <see cref="Fdt.Interfaces.IDtmDeviceIdentification"/> properties of the device.
        /// </summary>
        /// <param name="dtmDeviceType">The DTM Device Type for which the quality level will be determined.</param>
        /// <param name="physicalIdentificationItems">The physical device identification items.</param>
        /// <returns>The lower, the better: 1, if the identification matches exactly; 2, if only the device
        /// revision differs; higher levels for generic and placeholder DTM types; 6 and above if the identification
        /// does not match or the protocol identification attributes do not match (e.g. a Profibus device for a HART DTM Device Type).</returns>
        public virtual int DetermineQualityLevel(IDtmDeviceTypeInfo dtmDeviceType, ReadOnlyCollection<IDeviceIdentificationItem> physicalIdentificationItems)
        {
            // Passing null for details asks the implementation for the level only, without
            // collecting a details text.
            return this.DetermineQualityLevel(dtmDeviceType, physicalIdentificationItems, null);
        }

        /// <summary>
        /// Collects the details of the quality level determination for a DTM device.
        /// </summary>
        /// <param name="dtmDeviceType">The DTM Device Type for which the quality level will be determined.</param>
        /// <param name="physicalIdentificationItems">The physical device identification items.</param>
        /// <returns>The details written while determining the quality level.</returns>
        public string LogQualityLevelDetails(IDtmDeviceTypeInfo dtmDeviceType, ReadOnlyCollection<IDeviceIdentificationItem> physicalIdentificationItems)
        {
            StringBuilder sb = new StringBuilder();
            // A fresh StringBuilder is used so that the returned text contains only the details
            // from this one evaluation. The quality level itself is discarded; use
            // DetermineQualityLevel to get it.
            this.DetermineQualityLevel(dtmDeviceType, physicalIdentificationItems, sb);

            // This returns an empty string if the implementation writes no details.
            return sb.ToString();
        }

        /// <summary>
        /// Gets a prioritized list of all the <see cref="Fdt.Interfaces.IDtmDeviceTypeInfo"/> that match to a set of <see cref="Fdt.Interfaces.IDeviceIdentificationItem"/>.
        /// </summary>
        /// <param name="physicalIdentificationItems">The physical device identification items.</param>
        /// <param name="dtmDeviceTypes">A collection of <see cref="Fdt.Interfaces.IDtmDeviceTypeInfo"/> items from which matching items will be taken.</param>
        /// <returns>A list of <see cref="Fdt.Interfaces.IMatchingDtmDeviceType"/> objects that match the List of <see cref="Fdt.Interfaces.IDeviceIdentificationItem"/>.
        /// The objects are ordered by quality level first and then by a matching vendor.</returns>
        public ReadOnlyCollection<IMatchingDtmDeviceType> GetListOfMatchingDtmDeviceTypes(ReadOnlyCollection<IDeviceIdentificationItem> physicalIdentificationItems, ReadOnlyCollection<IDtmDeviceTypeInfo> dtmDeviceTypes)
        {
            string vendor;
            Collection<IMatchingDtmDeviceType> matchingDeviceTypes;
            int quality;
            bool compatibility;
            LANLAVAN.BRAMENO.Fdt.Scanning.MatchingDtmDeviceType matchingDeviceType;

            // Only dtmDeviceTypes is checked here. An empty collection is allowed and produces an
            // empty result.
            if (dtmDeviceTypes == null)
            {
                throw new ArgumentNullException("dtmDeviceTypes");
            }

            // Nothing is filtered out. The result has exactly one entry per item in
            // dtmDeviceTypes, including device types whose quality is zero, so callers must check
            // Quality or compatibility themselves.
            matchingDeviceTypes = new Collection<IMatchingDtmDeviceType>();

            foreach (IDtmDeviceTypeInfo dtmDeviceType in dtmDeviceTypes)
            {

                // This calls the virtual two-argument overload, so a subclass override of that
                // overload takes effect here, not only the abstract three-argument form.
                quality = this.DetermineQualityLevel(dtmDeviceType, physicalIdentificationItems);

                // Compatibility is derived from the quality computed just above, so an override of
                // IsDtmDeviceTypeCompatible sees the same number that is stored in the result.
                compatibility = this.IsDtmDeviceTypeCompatible(dtmDeviceType, physicalIdentificationItems, quality);

                // Each entry keeps a reference to the same physicalIdentificationItems collection
                // that was passed in.
                matchingDeviceType = new LANLAVAN.BRAMENO.Fdt.Scanning.MatchingDtmDeviceType(dtmDeviceType, quality, compatibility,physicalIdentificationItems);

                matchingDeviceTypes.Add(matchingDeviceType);

            }

            // Only items whose Id equals IdManufacturerName exactly are considered, using a
            // case-sensitive ordinal comparison. If several such items exist, the first one in
            // collection order supplies the vendor.
            var vendorIdentificationItems = physicalIdentificationItems.Where(item => item.Id == ProtocolHandlerBase.NameIdManufacturerName);
            var vendorIdentificationItem = vendorIdentificationItems.FirstOrDefault();

            // The vendor stays null when the physical device reports no manufacturer name.
            vendor = null;
            if (vendorIdentificationItem != null)
            {
                vendor = vendorIdentificationItem.Value;
            }

            // Within equal quality, ThenByDescending on a bool puts vendor matches (true) before
            // non-matches (false). The vendor test is ordinal and case-insensitive. When no
            // manufacturer name was found, only a device type whose vendor name is also null
            // counts as a match, because string.Compare treats two nulls as equal. LINQ ordering
            // is stable, so device types that tie on both keys keep their input order.
            IOrderedEnumerable<IMatchingDtmDeviceType> orderedResult = matchingDeviceTypes.OrderBy(matchingItem => matchingItem.Quality).ThenByDescending(matchingItem => string.Compare(matchingItem.DtmDeviceTypeInfo.Vendor.Name, vendor, StringComparison.OrdinalIgnoreCase) == 0);
            // The LINQ query is deferred, so ToList runs the sort once here. The returned
            // collection is then a fixed snapshot that callers cannot modify.
            ReadOnlyCollection<IMatchingDtmDeviceType> orderedResultReadOnly = new ReadOnlyCollection<IMatchingDtmDeviceType>(orderedResult.ToList());
            return orderedResultReadOnly;
        }

        /// <summary>
        /// Determines if a DTM Device Type is compatible with a set of identifications performed on a physical device.
        /// </summary>
        /// <param name="dtmDeviceType">The DTM Device Type which will be checked for compatibility.</param>
        /// <param name="physicalIdentificationItems">The physical device identification items</param>
        /// <param name="quality">The general quality of the identification, as calculated, for example, by the DetermineQualityLevel method call.</param>
        /// <returns>True is the DTM device type is compatible with the identification item list, otherwise returns false.</returns>
        public virtual bool IsDtmDeviceTypeCompatible(IDtmDeviceTypeInfo dtmDeviceType, ReadOnlyCollection<IDeviceIdentificationItem> physicalIdentificationItems, int quality)
        {
            return (quality == 1);
        }

        /// <summary>
        /// Normalizes a bus address so that a direct ident request can be performed.
        /// </summary>
        /// <param name="address">The address that has to beformated.</param>
        /// <returns>Returns the formatted address.</returns>
        public virtual string ParseBusAddress(string address)
        {
            // By default the address is returned unchanged, including null or empty values.
            // Protocols whose addresses need normalizing before a direct ident request override
            // this method.
            return address;
        }

        /// <summary>
        /// This method is used to set protocol-specific communication parameters in the DTM. The DTM refers to the <see cref="Fdt.Interfaces.IFdtNetworkTopologyNodeDtm"/> object.
        /// </summary>
        /// <param name="fdtNetworkTopologyNodeDtm">The Interfaces.IFdtNetworkTopologyNodeDtmIFdtNetworkTopologyNodeDtm object.</param>
        /// <param name="scanResultItem">The IScanResultItem object to set protocol specific communication parameter.</param>
        /// <returns>Returns true if the communication parameters are set successfully.</returns>
        public virtual bool SetProtocolSpecificCommParameters(IFdtNetworkTopologyNodeDtm fdtNetworkTopologyNodeDtm, IScanResultItem scanResultItem)
        {
            // By default nothing is written to the DTM and success is reported. A protocol that
            // needs communication parameters set must override this method.
            return true;
        }
    }
}
