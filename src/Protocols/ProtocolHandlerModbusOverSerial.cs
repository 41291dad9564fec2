namespace LANLAVAN.BRAMENO.Fdt.Protocols
{
    using System;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using LANLAVAN.BRAMENO.Fdt.DefaultWrapper;
    using LANLAVAN.BRAMENO.Fdt.Properties;
    using LANLAVAN.BRAMENO.Fdt.Scanning;
    using LANLAVAN.BRAMENO.Helpers;
    using global::Fdt.Dtm;
    using OEMFDTContainer.Runtime;

    /// <summary>
    /// Implements the ProtocolHandler for Modbus over Serial devices.
    /// </summary>
    public class ProtocolHandlerModbusOverSerial : ProtocolHandlerBase
    {
        /* Notes for implementing Get Identification and Get & Check Network Scan
         * for a new protocol:
         *
         * - Create new protocol handler (ProtocolHandler_*.cs),
         *   derived from ProtocolHandlerBase, incl.
         *      * constructor passing protocol specific name strings to the base class
         *      * IdentAttribute... methods for Get Identification
         * - Supplement the list of protocol id definitions at
         *   ProtocolIdDefinitions.cs for the new protocol id.
         * - Register the new protocol handler at ProtocolHandlerCatalog.cs.
         * - Check some built-in names for protocol specific ident attribute names
         *   for protocols HART, PROFIBUS DP, PA and FF, PROFINET, that the 
         *   names match known identification attributes e.g. used by device DTMs
         *   and indentification procedures.
         *   Adapt the FDT 1.2 sample code in BusProtocolBase.cs if needed.
         *   It might be also necessary to use a different name than the names
         *   assigned in ProtocolHandler_*.cs.
         */

        #region Overriden ProtocolHandlerBase members

        /// <summary>
        /// Gets the protocol specific id for the protocol supported by this handler.
        /// </summary>
        /// <value>
        /// The protocol specific id for the protocol the handler supports.
        /// </value>
        public override string ProtocolId
        {
            get
            {
                return ProtocolIdDefinitions.ModbusOverSerial;
            }
        }

        /// <summary>
        /// Adds the device specific custom ident attributes associated with device 
        /// identification search (<see cref="GetDeviceIdentificationIdSoftwareRevision"/>, etc.).
        /// </summary>
        /// <param name="dtmDeviceIdentification">The device identification data object.</param>
        /// <param name="customIdentAttributes">
        /// The collection to which the device specific ident attributes shall be added.
        /// </param>
        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1126:PrefixCallsCorrectly", Justification = "Reviewed. Suppression is OK here.")]
        public override void AddDeviceIdentificationCustomIdentAttributes(
            IDtmDeviceIdentification dtmDeviceIdentification, 
            Collection<IIdentAttributeItem> customIdentAttributes)
        {
            // Both arguments are required, because attributes are read from the one and written
            // into the other.
            if (dtmDeviceIdentification == null)
            {
                throw new ArgumentNullException("dtmDeviceIdentification");
            }

            if (customIdentAttributes == null)
            {
                throw new ArgumentNullException("customIdentAttributes");
            }

            // Only FDT major version 1 device types get custom attributes. For any other version
            // the collection is left unchanged.
            if (dtmDeviceIdentification.DeviceType.FdtVersion.Major == 1)
            {
                // Add some custom ident data decoded from proprietary MeHT device type information.
                // First: Description
                var devDescr = ProtocolHandlerCommon.DecodeProprietaryMehtDeviceInformation(dtmDeviceIdentification.DeviceType.DeviceTypeInformation);
                // The device type name is added only when the proprietary information decodes. The
                // manufacturer name, bus protocol id, bus protocol name and classification below
                // are added in every case.
                if (devDescr.Success)
                {
                    var customIdentDescription = new CustomIdentValue(ProtocolSpecificNameIdDeviceTypeName.ToString(), devDescr.Groups["description"].Value, NameIdDeviceTypeName);
                    customIdentAttributes.Add(dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(customIdentDescription));
                }

                // Second:  TPManufacturerID
                var customIdentManufacturerName = new CustomIdentValue(ProtocolSpecificNameIdManufacturerName.ToString(), dtmDeviceIdentification.DeviceType.Vendor.Name, NameIdManufacturerName);
                customIdentAttributes.Add(dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(customIdentManufacturerName));

                // Third: Bus protocol id
                var customIdentBusProtocol = new CustomIdentValue(ProtocolSpecificNameIdBusProtocolId.ToString(), dtmDeviceIdentification.BusProtocolId, NameIdBusProtocolId);
                customIdentAttributes.Add(dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(customIdentBusProtocol));
                var customIdentBusProtocolName = new CustomIdentValue(ProtocolSpecificNameIdBusProtocolName.ToString(), dtmDeviceIdentification.BusProtocol.Value, NameIdBusProtocolName);
                customIdentAttributes.Add(dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(customIdentBusProtocolName));

                // Fourth: Classification
                var classification = new StringBuilder();
                var first = true;
                foreach (var item in dtmDeviceIdentification.DeviceType.Classifications)
                {
                    if (!first)
                    {
                        classification.Append(Resources.ClassificationDelimiter);
                    }

                    classification.Append(item.Classification);
                    first = false;
                }

                var customIdentClassification = new CustomIdentValue(ProtocolSpecificNameIdClassification.ToString(), classification.ToString(), NameIdClassification);
                customIdentAttributes.Add(dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(customIdentClassification));
            }
        }

        /// <summary>
        /// Creates collection of proprietary scan identifications.
        /// </summary>
        /// <param name="proprietaryScanResult">The details about proprietary search.</param>
        /// <returns>
        /// Collection of proprietary scan identifications.
        /// </returns>
        public override Collection<IScanIdentificationInfo> CreateProprietaryScanIdentifications(IProprietaryScanHandlerData proprietaryScanResult)
        {
            return null;
        }

        /// <summary>
        /// Determines the quality level of a device type.
        /// </summary>
        /// <param name="dtmDeviceType">Device type information.</param>
        /// <param name="physicalIdentificationItems">The physical identification items.</param>
        /// <param name="details">The optional details.</param>
        /// <returns>
        /// The quality level.
        /// </returns>
        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1126:PrefixCallsCorrectly", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "OK here.")]
        public override int DetermineQualityLevel(IDtmDeviceTypeInfo dtmDeviceType, ReadOnlyCollection<IDeviceIdentificationItem> physicalIdentificationItems, StringBuilder details)
        {
            if (dtmDeviceType == null)
            {
                throw new ArgumentNullException("dtmDeviceType");
            }

            // A null collection means no hardware information at all and always gives quality 8.
            // The enabled, bus and placeholder checks are not made in that case. An empty but
            // non-null collection still goes through all the steps below.
            if (physicalIdentificationItems == null)
            {
                // No physical device identifications available.
                // This is the simple case.
                if (details != null)
                {
                    details.Append("Hardware information not available => Quality 8.");
                }

                return 8;
            }

            // We have physical device identifications available.
            // In this case a deeper analysis is possible.
            if (details != null)
            {
                details.Append("Hardware information available -> ");
            }

            // We just check them to match the device type identification.
            // The procedure below refines the standard FDT DPP.

            // Step 1: Check for Device type enabled.
            // * If Device type disabled -> Quality 7
            // * If Device type enabled -> Step 2
            if (!dtmDeviceType.Enabled)
            {
                if (details != null)
                {
                    details.Append("Device type disabled => Quality 7.");
                }

                return 7;
            }

            if (details != null)
            {
                details.Append("Device type enabled -> ");
            }

            // Step 2: Check for Bus category matching.
            // * If mismatch -> Quality 7
            // * If matching -> Step 3
            if (!ProtocolHandlerCommon.IsCustomIdentificationMatching(NameIdBusProtocolId, dtmDeviceType, physicalIdentificationItems))
            {
                if (details != null)
                {
                    details.Append("Bus category mismatch => Quality 7.");
                }

                return 7;
            }

            if (details != null)
            {
                details.Append("Bus category matches -> ");
            }

            // Step 3: Check for placeholder
            // * Placeholder -> Quality 5
            // * Not a placeholder -> Step 4
            if (dtmDeviceType.IsPlaceholderFieldDevice)
            {
                if (details != null)
                {
                    details.Append("DTM is placeholder => Quality 5.");
                }

                return 5;
            }

            if (details != null)
            {
                details.Append("DTM is not placeholder -> ");
            }

            // Step 4: Check for standard identification matching.
            // * TypeID does not match, or IdManufacturer does not match -> Quality 6
            // * TypeID matches, IdManufacturer matches, Software revision does not match -> Quality 2
            // * TypeID matches, IdManufacturer matches, Software revision matches -> Quality 1
            if (!ProtocolHandlerCommon.IsIdTypeIdMatching(dtmDeviceType, physicalIdentificationItems) || !ProtocolHandlerCommon.IsIdManufacturerMatching(dtmDeviceType, physicalIdentificationItems))
            {
                if (details != null)
                {
                    details.Append("IdTypeId or IdManufacturer do not match => 6");
                }

                return 6;
            }

            // The software revision is checked only once type and manufacturer match. It separates
            // an exact fit (1) from a same-type fit with another revision (2).
            if (!ProtocolHandlerCommon.IsIdSoftwareRevisionMatching(dtmDeviceType, physicalIdentificationItems))
            {
                if (details != null)
                {
                    details.Append("IdSoftwareRevision is not matching => Quality 2.");
                }

                return 2;
            }

            if (details != null)
            {
                details.Append("IdSoftwareRevision is matching => Quality 1.");
            }

            return 1;
        }

        /// <summary>
        /// Gets the bus protocol value for device identification.
        /// </summary>
        /// <param name="dtmDeviceIdentification">The device identification data object.</param>
        /// <returns>
        /// The bus protocol identification value.
        /// </returns>
        public override IIdentAttributeItem GetDeviceIdentificationIdBusProtocol(IDtmDeviceIdentification dtmDeviceIdentification)
        {
            if (dtmDeviceIdentification == null)
            {
                throw new ArgumentNullException("dtmDeviceIdentification");
            }

            // A fixed "Modbus" value is returned for FDT major version 1. Every other version gets
            // null.
            if (dtmDeviceIdentification.DeviceType.FdtVersion.Major == 1)
            {
                var customIdent = new CustomIdentValue(ProtocolSpecificNameIdBusProtocol.ToString(), "Modbus", NameIdBusProtocol);
                return dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(customIdent);
            }

            return null;
        }

        /// <summary>
        /// Gets the manufacturer value for device identification.
        /// </summary>
        /// <param name="dtmDeviceIdentification">The device identification data object.</param>
        /// <returns>
        /// The manufacturer device identification value.
        /// </returns>
        public override IIdentAttributeItem GetDeviceIdentificationIdManufacturer(IDtmDeviceIdentification dtmDeviceIdentification)
        {
            if (dtmDeviceIdentification == null)
            {
                throw new ArgumentNullException("dtmDeviceIdentification");
            }

            // Non-version-1 device types fall through and get null.
            if (dtmDeviceIdentification.DeviceType.FdtVersion.Major == 1)
            {
                // In FDT 1.2.1 we try to decode <<TKDDTStyles2_Native_FF_FW5.4&&CfgPath=.7B433043BC65.2D3014.2D4efe.2D87E8.2D409E11FC8DCC.7D&&metaHT.1001.STD_DD.100.2B0026.2B4D502D3343&&IP=TT.Tp&&context=BCOnly>>
                // The result looks like this:
                // string manufacturer = "4596"
                // string deviceTypeId = "5504"
                // string deviceRevLevel = "1"
                // string deviceDescrRev = "0"
                // string description = "Temperature.Tp"

                // First try to decode the TPStyles format.
                var mehtProprietaryDeviceTypeInformation = ProtocolHandlerCommon.DecodeProprietaryMehtDeviceInformation(dtmDeviceIdentification.DeviceType.DeviceTypeInformation);
                // The decoded manufacturer takes precedence. Only when decoding fails is the
                // manufacturer id from the runtime frame entry used.
                if (mehtProprietaryDeviceTypeInformation.Success)
                {
                    var customIdentManufacturer = new CustomIdentValue(ProtocolSpecificNameIdManufacturer.ToString(), mehtProprietaryDeviceTypeInformation.Groups["manufacturer"].Value, NameIdManufacturer);
                    return dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(customIdentManufacturer);
                }

                var standardManufacturerId = dtmDeviceIdentification.RuntimeFrameDeviceIdentificationEntry.ManufacturerId;
                return dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(standardManufacturerId);
            }

            return null;
        }

        /// <summary>
        /// Gets the software revision value for device identification.
        /// </summary>
        /// <param name="dtmDeviceIdentification">The device identification data object.</param>
        /// <returns>
        /// The software revision device identification value.
        /// </returns>
        public override IIdentAttributeItem GetDeviceIdentificationIdSoftwareRevision(IDtmDeviceIdentification dtmDeviceIdentification)
        {
            if (dtmDeviceIdentification == null)
            {
                throw new ArgumentNullException("dtmDeviceIdentification");
            }

            // Three sources are tried in order: the decoded proprietary information, the older
            // SOFTWARE_REVISION item, then the runtime frame entry. The first one that yields a
            // value is returned.
            if (dtmDeviceIdentification.DeviceType.FdtVersion.Major == 1)
            { 
                // In FDT 1.2.1 we try to decode <<TKDDTStyles2_Native_FF_FW5.4&&CfgPath=.7B433043BC65.2D3014.2D4efe.2D87E8.2D409E11FC8DCC.7D&&metaHT.1001.STD_DD.100.2B0026.2B4D502D3343&&IP=TT.Tp&&context=BCOnly>>
                // The result looks like this:
                // string manufacturer = "4596"
                // string deviceTypeId = "5504"
                // string deviceRevLevel = "1"
                // string deviceDescrRev = "0"
                // string description = "Temperature.Tp"
                var mehtProprietaryDeviceTypeInformation = ProtocolHandlerCommon.DecodeProprietaryMehtDeviceInformation(dtmDeviceIdentification.DeviceType.DeviceTypeInformation);
                if (mehtProprietaryDeviceTypeInformation.Success)
                {
                    // The software revision is the device revision level followed directly by the
                    // description revision, with no separator. With the decoded values "1" and "0"
                    // shown above, this gives "10". Matching therefore sees only the joined
                    // string, so "1"+"10" and "11"+"0" both give "110".
                    var customIdentSoftwareRevision = new CustomIdentValue(ProtocolSpecificNameIdSoftwareRevision.ToString(), mehtProprietaryDeviceTypeInformation.Groups["deviceRevLevel"].Value + mehtProprietaryDeviceTypeInformation.Groups["deviceDescrRev"].Value, NameIdSoftwareRevision);
                    return dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(customIdentSoftwareRevision);
                }

                // Second try to decode the SOFTWARE_REVISION from the older format.
                // (Used by FDT samples, not sure, whether core uses this format).
                // Caution: The C#/.NET runtime in Tungsten 3.14 expects the name 
                // "CustomIdentAttribute" but it should be FDT spec conform 
                // "CustomIdentValue" instead. 
                // This can be tested stand-alone by adapting the
                // FdtSampleCode project main method C#
                var sampleCustomIdentSoftwareRevision = ProtocolHandlerCommon.DecodeProprietaryMehtDeviceInformationItem(dtmDeviceIdentification, "SOFTWARE_REVISION", NameIdSoftwareRevision, ProtocolSpecificNameIdSoftwareRevision.ToString());
                if (sampleCustomIdentSoftwareRevision != null)
                {
                    return dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(sampleCustomIdentSoftwareRevision);
                }

                // If the MeHT proprietary stuff fails, use the standard.
                // The host just has no idea, whether it is invalid or not. ;)
                var standardDeviceRevisionLevel = dtmDeviceIdentification.RuntimeFrameDeviceIdentificationEntry.SoftwareRevision;
                return dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(standardDeviceRevisionLevel);
            }

            return null;
        }

        /// <summary>
        /// Gets the device type id value for device identification.
        /// </summary>
        /// <param name="dtmDeviceIdentification">The device identification data object.</param>
        /// <returns>
        /// The type id device identification value.
        /// </returns>
        public override IIdentAttributeItem GetDeviceIdentificationIdTypeId(IDtmDeviceIdentification dtmDeviceIdentification)
        {
            if (dtmDeviceIdentification == null)
            {
                throw new ArgumentNullException("dtmDeviceIdentification");
            }

            // The same three-step fallback as for the software revision, here with the
            // IDENT_NUMBER item as the second source.
            if (dtmDeviceIdentification.DeviceType.FdtVersion.Major == 1)
            {
                // In FDT 1.2.1 we try to decode <<TKDDTStyles2_Native_FF_FW5.4&&CfgPath=.7B433043BC65.2D3014.2D4efe.2D87E8.2D409E11FC8DCC.7D&&metaHT.1001.STD_DD.100.2B0026.2B4D502D3343&&IP=TT.Tp&&context=BCOnly>>
                // The result looks like this:
                // string manufacturer = "4596"
                // string deviceTypeId = "5504"
                // string deviceRevLevel = "1"
                // string deviceDescrRev = "0"
                // string description = "Temperature.Tp"
                var mehtProprietaryDeviceTypeInformation = ProtocolHandlerCommon.DecodeProprietaryMehtDeviceInformation(dtmDeviceIdentification.DeviceType.DeviceTypeInformation);
                if (mehtProprietaryDeviceTypeInformation.Success)
                {
                    var customIdentTypeId = new CustomIdentValue(ProtocolSpecificNameIdTypeId.ToString(), mehtProprietaryDeviceTypeInformation.Groups["deviceTypeId"].Value, NameIdTypeId);
                    return dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(customIdentTypeId);
                }

                // Second try to decode the IDENT_NUMBER from the older format.
                // (Used by FDT samples, not sure, whether core uses this format).
                // Caution: The C#/.NET runtime in Tungsten 3.14 expects the name 
                // "CustomIdentAttribute" but it should be FDT spec conform 
                // "CustomIdentValue" instead. 
                // This can be tested stand-alone by adapting the
                // FdtSampleCode project main method C#
                var sampleCustomIdentTypeId = ProtocolHandlerCommon.DecodeProprietaryMehtDeviceInformationItem(dtmDeviceIdentification, "IDENT_NUMBER", NameIdTypeId, ProtocolSpecificNameIdTypeId.ToString());
                if (sampleCustomIdentTypeId != null)
                {
                    return dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(sampleCustomIdentTypeId);
                }

                // If the MeHT proprietary stuff fails, use the standard.
                // The host just has no idea, whether it is invalid or not. ;)
                var standardTypeId = dtmDeviceIdentification.RuntimeFrameDeviceIdentificationEntry.DeviceTypeId;
                return dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(standardTypeId);
            }

            return null;
        }

        /// <summary>
        /// Retrieves all device data of a device identification that is required for the identification process.
        /// </summary>
        /// <param name="deviceIdentification">The original device identification.</param>
        /// <returns>
        /// The device identifications relevant for the identification process.
        /// </returns>
        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1126:PrefixCallsCorrectly", Justification = "Reviewed. Suppression is OK here.")]
        public override ReadOnlyCollection<IDeviceIdentificationItem> GetDtmDeviceIdentifications(IDtmDeviceIdentification deviceIdentification)
        {
            // A null deviceIdentification is accepted. All ten built-in items are still added in
            // the same order, with null attributes except the bus protocol id.
            Collection<IDeviceIdentificationItem> itemCollection = new Collection<IDeviceIdentificationItem>();             

            // The default identification attributes are taken from the 
            // device identification object.
            var identificationAttributeA = deviceIdentification?.GetCustomIdentValue(NameIdSoftwareRevision) ?? deviceIdentification?.SoftwareRevision;
            var deviceIdentificationItem = new DeviceIdentificationItem(NameIdSoftwareRevision, ProtocolSpecificNameIdSoftwareRevision, identificationAttributeA);
            itemCollection.Add(deviceIdentificationItem);

            var identificationAttributeZ = deviceIdentification?.GetCustomIdentValue(NameIdHardwareRevision) ?? deviceIdentification?.HardwareRevision;
            deviceIdentificationItem = new DeviceIdentificationItem(NameIdHardwareRevision, ProtocolSpecificNameIdHardwareRevision, identificationAttributeZ);
            itemCollection.Add(deviceIdentificationItem);

            var identificationAttributeD = deviceIdentification?.GetCustomIdentValue(NameIdDeviceTypeName);
            deviceIdentificationItem = new DeviceIdentificationItem(NameIdDeviceTypeName, ProtocolSpecificNameIdDeviceTypeName, identificationAttributeD);
            itemCollection.Add(deviceIdentificationItem);

            var identificationAttributeT = deviceIdentification?.DeviceTypeId;
            // The type id item passes string.Empty as its extra argument, as the type id item on
            // the physical side does too, so both sides are built alike for this attribute.
            deviceIdentificationItem = new DeviceIdentificationItem(NameIdTypeId, ProtocolSpecificNameIdTypeId, identificationAttributeT, string.Empty);
            itemCollection.Add(deviceIdentificationItem);

            var identificationAttributeManufacturerName = deviceIdentification?.GetCustomIdentValue(NameIdManufacturerName);
            deviceIdentificationItem = new DeviceIdentificationItem(NameIdManufacturerName, ProtocolSpecificNameIdManufacturerName, identificationAttributeManufacturerName);
            itemCollection.Add(deviceIdentificationItem);

            var identificationAttributeManufacturer = deviceIdentification?.ManufacturerId;
            deviceIdentificationItem = new DeviceIdentificationItem(NameIdManufacturer, ProtocolSpecificNameIdManufacturer, identificationAttributeManufacturer);
            itemCollection.Add(deviceIdentificationItem);

            var identificationAttributeBusProtocol = deviceIdentification?.BusProtocol;
            deviceIdentificationItem = new DeviceIdentificationItem(NameIdBusProtocol, ProtocolSpecificNameIdBusProtocol, identificationAttributeBusProtocol);
            itemCollection.Add(deviceIdentificationItem);

            // Without a device identification, the bus protocol id falls back to this handler's
            // own ProtocolId instead of null. This keeps a protocol id available for the bus
            // category check in DetermineQualityLevel. Every other item in this method stays null
            // in that case.
            IIdentAttributeItem identificationAttribute = deviceIdentification != null ? deviceIdentification.GetCustomIdentValue(NameIdBusProtocolId) : new IdentAttributeItem2(ProtocolSpecificNameIdBusProtocolId.ToString(), new DeviceScanValue(ProtocolSpecificNameIdBusProtocolId.ToString(), this.ProtocolId));
            deviceIdentificationItem = new DeviceIdentificationItem(NameIdBusProtocolId, ProtocolSpecificNameIdBusProtocolId, identificationAttribute);
            itemCollection.Add(deviceIdentificationItem);

            var identificationAttributeBusProtocolName = deviceIdentification?.GetCustomIdentValue(NameIdBusProtocolName);
            deviceIdentificationItem = new DeviceIdentificationItem(NameIdBusProtocolName, ProtocolSpecificNameIdBusProtocolName, identificationAttributeBusProtocolName);
            itemCollection.Add(deviceIdentificationItem);

            var identificationAttributeClassification = deviceIdentification?.GetCustomIdentValue(NameIdClassification);
            deviceIdentificationItem = new DeviceIdentificationItem(NameIdClassification, ProtocolSpecificNameIdClassification, identificationAttributeClassification);
            itemCollection.Add(deviceIdentificationItem);

            // The custom identification attributes are added as specified. 
            // (Cleaned up potentially existing duplicates from original device 
            // identification.
            if (deviceIdentification != null)
            {
                foreach (var item in deviceIdentification.CustomIdentAttributes)
                {
                    // A custom attribute is added only if no item with the same Id is already in
                    // the list. The built-in items above therefore win over custom attributes of
                    // the same name. Among the custom attributes themselves, the first one with a
                    // given name is kept, because each added item joins the list that later names
                    // are checked against.
                    if (itemCollection.All(identificationItem => identificationItem.Id != item.Name))
                    {
                        deviceIdentificationItem = new DeviceIdentificationItem(item.Name, item.ProtocolSpecificName, item);
                        itemCollection.Add(deviceIdentificationItem);
                    }
                }
            }

            return new ReadOnlyCollection<IDeviceIdentificationItem>(itemCollection);
        }

        /// <summary>
        /// Retrieves all device data of a physical device identification that is required for matching.
        /// </summary>
        /// <param name="scanIdentificationInfo">identification object.</param>
        /// <returns>
        /// The physical device identifications relevant for the identification process.
        /// </returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "OK here")]
        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1126:PrefixCallsCorrectly", Justification = "Reviewed. Suppression is OK here.")]
        public override ReadOnlyCollection<IDeviceIdentificationItem> GetPhysicalDeviceIdentifications(IScanIdentificationInfo scanIdentificationInfo)
        {
            // A null scanIdentificationInfo is accepted. All eleven items are still added in a
            // fixed order with null attributes.
            Collection<IDeviceIdentificationItem> itemCollection = new Collection<IDeviceIdentificationItem>();

            var identificationAttribute = scanIdentificationInfo?.IdDeviceTag;
            // The device tag is the only item here built with "-" as its extra argument.
            var deviceIdentificationItem = new DeviceIdentificationItem(NameIdDeviceTag, ProtocolSpecificNameIdDeviceTag, identificationAttribute, "-");
            itemCollection.Add(deviceIdentificationItem);

            identificationAttribute = scanIdentificationInfo?.IdSerialNumber;
            deviceIdentificationItem = new DeviceIdentificationItem(NameIdSerialNumber, ProtocolSpecificNameIdSerialNumber, identificationAttribute);
            itemCollection.Add(deviceIdentificationItem);

            identificationAttribute = scanIdentificationInfo?.IdHardwareRevision;
            deviceIdentificationItem = new DeviceIdentificationItem(NameIdHardwareRevision, ProtocolSpecificNameIdHardwareRevision, identificationAttribute);
            itemCollection.Add(deviceIdentificationItem);

            identificationAttribute = scanIdentificationInfo?.IdSoftwareRevision;
            deviceIdentificationItem = new DeviceIdentificationItem(NameIdSoftwareRevision, ProtocolSpecificNameIdSoftwareRevision, identificationAttribute);
            itemCollection.Add(deviceIdentificationItem);
            
            identificationAttribute = scanIdentificationInfo?.IdType;
            deviceIdentificationItem = new DeviceIdentificationItem(NameIdTypeId, ProtocolSpecificNameIdTypeId, identificationAttribute, string.Empty);
            itemCollection.Add(deviceIdentificationItem);

            identificationAttribute = scanIdentificationInfo?.IdManufacturer;
            deviceIdentificationItem = new DeviceIdentificationItem(NameIdManufacturer, ProtocolSpecificNameIdManufacturer, identificationAttribute);
            itemCollection.Add(deviceIdentificationItem);

            identificationAttribute = scanIdentificationInfo?.IdBusProtocol;
            deviceIdentificationItem = new DeviceIdentificationItem(NameIdBusProtocol, ProtocolSpecificNameIdBusProtocol, identificationAttribute);
            itemCollection.Add(deviceIdentificationItem);

            // The bus protocol id and name are read by name lookup, because
            // UpdateScanIdentificationInfo stores them as custom ident values rather than in
            // dedicated properties.
            identificationAttribute = scanIdentificationInfo?.GetCustomIdentValue(NameIdBusProtocolId);
            deviceIdentificationItem = new DeviceIdentificationItem(
                NameIdBusProtocolId,
                ProtocolSpecificNameIdBusProtocolId,
                identificationAttribute);

            itemCollection.Add(deviceIdentificationItem);

            identificationAttribute = scanIdentificationInfo?.IdBusProtocolVersion;
            deviceIdentificationItem = new DeviceIdentificationItem(NameIdBusProtocolVersion, ProtocolSpecificNameIdBusProtocolVersion, identificationAttribute);
            itemCollection.Add(deviceIdentificationItem);

            identificationAttribute = scanIdentificationInfo?.GetCustomIdentValue(NameIdBusProtocolName);
            deviceIdentificationItem = new DeviceIdentificationItem(NameIdBusProtocolName, ProtocolSpecificNameIdBusProtocolName, identificationAttribute);
            itemCollection.Add(deviceIdentificationItem);

            identificationAttribute = scanIdentificationInfo?.IdAddress;
            deviceIdentificationItem = new DeviceIdentificationItem(NameIdAddress, ProtocolSpecificNameIdAddress, identificationAttribute);
            itemCollection.Add(deviceIdentificationItem);
            
            return new ReadOnlyCollection<IDeviceIdentificationItem>(itemCollection);
        }

        /// <summary>
        /// Retrieves all device data of a physical device identification that is required for matching.
        /// This useable by doing FDT 1.2 or higher.
        /// </summary>
        /// <param name="deviceScanInfo">Identification object.</param>
        /// <returns>
        /// The physical device identifications relevant for the identification process.
        /// </returns>
        public override ReadOnlyCollection<IDeviceIdentificationItem> GetPhysicalDeviceIdentifications(DeviceScanInfo deviceScanInfo)
        {
            // This overload always returns an empty read-only collection.
            Collection<IDeviceIdentificationItem> itemCollection = new Collection<IDeviceIdentificationItem>();        
            return new ReadOnlyCollection<IDeviceIdentificationItem>(itemCollection);
        }                

        /// <summary>
        /// Updates the scan ident data according to protocol specific settings.
        /// </summary>
        /// <param name="networkTopologyNodeCommChannel">The network topology node comm channel under which this field device is found.</param>
        /// <param name="scanIdentificationInfo">The scan ident data.</param>
        /// <param name="reportError">The diagnostic reporting callback.</param>
        public override void UpdateScanIdentificationInfo(
            IFdtNetworkTopologyNodeCommChannel networkTopologyNodeCommChannel,
            IScanIdentificationInfo scanIdentificationInfo,
            IReportError reportError)
        {
            // Unlike the identification getters, a null scan info is rejected here, because every
            // step below writes into it.
            if (scanIdentificationInfo == null)
            {
                throw new ArgumentNullException("scanIdentificationInfo");
            }

            // A new ScanIdentInfo object was freshly created with some
            // default values. Protocol specific names need to be updated.

            // Address is always set.
            // IdAddress can have different values
            //      IDENT_GENERAL_BUS_ADDRESS         
            //      IDENT_AD_PHYSICAL_LEVEL_MODE                       
            //      IDENT_GENERAL_STATION_ADDRESS      
            //      IDENT_GENERAL_ADDRESS name     
            //      and other values in case of additional device identifications
            scanIdentificationInfo.IdAddress.ProtocolSpecificName = ProtocolSpecificNameIdAddress;

            // Update information about bus protocol.
            if (this.ProtocolId == ProtocolIdDefinitions.ModbusOverSerial)
            {
                scanIdentificationInfo.IdBusProtocol.Value = "Modbus over Serial";
            }
            else if (this.ProtocolId == ProtocolIdDefinitions.ModbusOverTcp)
            {
                scanIdentificationInfo.IdBusProtocol.Value = "Modbus over TCP";
            }

            scanIdentificationInfo.IdBusProtocol.ProtocolSpecificName = ProtocolSpecificNameIdBusProtocol;

            // Vendor
            scanIdentificationInfo.IdManufacturer.ProtocolSpecificName = ProtocolSpecificNameIdManufacturer;

            // DeviceTypeId
            scanIdentificationInfo.IdType.ProtocolSpecificName = ProtocolSpecificNameIdTypeId;

            // Optional default: SoftwareRevision
            scanIdentificationInfo.IdSoftwareRevision.ProtocolSpecificName = ProtocolSpecificNameIdSoftwareRevision;

            // Optional default: HardwareRevision
            scanIdentificationInfo.IdHardwareRevision.ProtocolSpecificName = ProtocolSpecificNameIdHardwareRevision;

            // Custom init of special ident attributes.
            // In this case we need a name based mapping here,
            // because scanIdentificationInfo.IdProtocol is reserved by the FDT framework
            var customIdentProtocolValue = scanIdentificationInfo.GetCustomIdentValue(NameIdBusProtocolId, true);
            customIdentProtocolValue.ProtocolSpecificName = ProtocolSpecificNameIdBusProtocolId;
            // The custom bus protocol id carries the same value as the scan's ProtocolId, so it
            // can be compared by name against the DTM side's NameIdBusProtocolId item.
            customIdentProtocolValue.Value = scanIdentificationInfo.ProtocolId.Value;

            // In this case we need a name based mapping here,
            // because scanIdentificationInfo.IdBusProtocol is reserved by the FDT framework.
            // Note, to be able to test the behavior of different 
            // className/protocolSpecificName combinations the same
            // className/protocolSpecificName can be used by multiple
            // identification items that just differ by their uniqueId.
            var customIdentProtocolNameValue = scanIdentificationInfo.GetCustomIdentValue(NameIdBusProtocolName, true);
            customIdentProtocolNameValue.ProtocolSpecificName = ProtocolSpecificNameIdBusProtocolName;

            // Convention: The bus protocol name equals the bus protocol value.
            customIdentProtocolNameValue.Value = scanIdentificationInfo.IdBusProtocol.Value;
        }
        #endregion Overriden ProtocolHandlerBase members

        #region Public Properties

        /// <summary>
        /// Gets or sets the protocol specific name of the identification attribute 
        /// with the name NameIdAddress
        /// "ProtocolSpecificNameIdAddress_Modbus".
        /// </summary>
        /// <value>
        /// The the protocol specific name of the ident attribute. By default
        /// this is "ProtocolSpecificNameIdAddress_Modbus".
        /// The actual string is taken from resources to enable
        /// translation of the naming using the resource manager.
        /// </value>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdAddress = new TranslatableString(
            "ProtocolSpecificNameIdAddress_Modbus",
            "LANLAVAN.BRAMENO.Fdt.Properties.Resources",
            Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Gets or sets the protocol specific name of the identification attribute 
        /// with the name NameIdBusProtocol
        /// "ProtocolSpecificNameIdBusProtocol_Modbus".
        /// </summary>
        /// <value>
        /// The the protocol specific name of the ident attribute. By default 
        /// this is "ProtocolSpecificNameIdBusProtocol_Modbus".
        /// The actual string is taken from resources to enable
        /// translation of the naming using the resource manager.
        /// </value>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdBusProtocol = new TranslatableString(
            "ProtocolSpecificNameIdBusProtocol_Modbus",
            "LANLAVAN.BRAMENO.Fdt.Properties.Resources",
            Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Gets or sets the protocol specific name of the identification attribute 
        /// with the name NameIdBusProtocolId
        /// "ProtocolSpecificNameIdBusProtocolId_Modbus".
        /// </summary>
        /// <value>
        /// The the protocol specific name of the ident attribute. By default 
        /// this is "ProtocolSpecificNameIdBusProtocolId_Modbus".
        /// The actual string is taken from resources to enable
        /// translation of the naming using the resource manager.
        /// </value>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdBusProtocolId = new TranslatableString(
            "ProtocolSpecificNameIdBusProtocolId_Modbus",
            "LANLAVAN.BRAMENO.Fdt.Properties.Resources",
            Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Gets or sets the protocol specific name of the identification attribute 
        /// with the name NameIdBusProtocolName
        /// "ProtocolSpecificNameIdBusProtocolName_Modbus".
        /// </summary>
        /// <value>
        /// The the protocol specific name of the ident attribute. By default 
        /// this is "ProtocolSpecificNameIdBusProtocolName_Modbus".
        /// The actual string is taken from resources to enable
        /// translation of the naming using the resource manager.
        /// </value>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdBusProtocolName = new TranslatableString(
            "ProtocolSpecificNameIdBusProtocolName_Modbus",
            "LANLAVAN.BRAMENO.Fdt.Properties.Resources",
            Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Gets or sets the protocol specific name of the identification attribute 
        /// with the name NameIdBusProtocolVersion
        /// "ProtocolSpecificNameIdBusProtocolVersion_Modbus".
        /// </summary>
        /// <value>
        /// The the protocol specific name of the ident attribute. By default 
        /// this is "ProtocolSpecificNameIdBusProtocolVersion_Modbus".
        /// The actual string is taken from resources to enable
        /// translation of the naming using the resource manager.
        /// </value>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdBusProtocolVersion = new TranslatableString(
            "ProtocolSpecificNameIdBusProtocolVersion_Modbus",
            "LANLAVAN.BRAMENO.Fdt.Properties.Resources",
            Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Gets or sets the protocol specific name of the identification attribute 
        /// with the name NameIdClassification
        /// "ProtocolSpecificNameIdClassification_Modbus".
        /// </summary>
        /// <value>
        /// The the protocol specific name of the ident attribute. By default 
        /// this is "ProtocolSpecificNameIdClassification_Modbus".
        /// The actual string is taken from resources to enable
        /// translation of the naming using the resource manager.
        /// </value>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdClassification = new TranslatableString(
            "ProtocolSpecificNameIdClassification_Modbus",
            "LANLAVAN.BRAMENO.Fdt.Properties.Resources",
            Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Gets or sets the protocol specific name of the identification attribute 
        /// with the name NameIdDeviceTag
        /// "ProtocolSpecificNameIdDeviceTag_Modbus".
        /// </summary>
        /// <value>
        /// The the protocol specific name of the ident attribute. By default 
        /// this is "ProtocolSpecificNameIdDeviceTag_Modbus".
        /// The actual string is taken from resources to enable
        /// translation of the naming using the resource manager.
        /// </value>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdDeviceTag = new TranslatableString(
            "ProtocolSpecificNameIdDeviceTag_Modbus",
            "LANLAVAN.BRAMENO.Fdt.Properties.Resources",
            Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Gets or sets the protocol specific name of the identification attribute 
        /// with the name NameIdDeviceTypeName
        /// "ProtocolSpecificNameIdDeviceTypeName_Modbus".
        /// </summary>
        /// <value>
        /// The the protocol specific name of the ident attribute. By default 
        /// this is "ProtocolSpecificNameIdDeviceTypeName_Modbus".
        /// The actual string is taken from resources to enable
        /// translation of the naming using the resource manager.
        /// </value>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdDeviceTypeName = new TranslatableString(
            "ProtocolSpecificNameIdDeviceTypeName_Modbus",
            "LANLAVAN.BRAMENO.Fdt.Properties.Resources",
            Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Gets or sets the protocol specific name of the identification attribute 
        /// with the name NameIdHardwareRevision
        /// "ProtocolSpecificNameIdHardwareRevision_Modbus".
        /// </summary>
        /// <value>
        /// The the protocol specific name of the ident attribute. By default 
        /// this is "ProtocolSpecificNameIdHardwareRevision_Modbus".
        /// The actual string is taken from resources to enable
        /// translation of the naming using the resource manager.
        /// </value>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdHardwareRevision = new TranslatableString(
            "ProtocolSpecificNameIdHardwareRevision_Modbus",
            "LANLAVAN.BRAMENO.Fdt.Properties.Resources",
            Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Gets or sets the protocol specific name of the identification attribute 
        /// with the name NameIdManufacturer
        /// "ProtocolSpecificNameIdManufacturer_Modbus".
        /// </summary>
        /// <value>
        /// The the protocol specific name of the ident attribute. By default 
        /// this is "ProtocolSpecificNameIdManufacturer_Modbus".
        /// The actual string is taken from resources to enable
        /// translation of the naming using the resource manager.
        /// </value>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdManufacturer = new TranslatableString(
            "ProtocolSpecificNameIdManufacturer_Modbus",
            "LANLAVAN.BRAMENO.Fdt.Properties.Resources",
            Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Gets or sets the protocol specific name of the identification attribute 
        /// with the name NameIdManufacturerName
        /// "ProtocolSpecificNameIdManufacturerName_Modbus".
        /// </summary>
        /// <value>
        /// The the protocol specific name of the ident attribute. By default 
        /// this is "ProtocolSpecificNameIdManufacturerName_Modbus".
        /// The actual string is taken from resources to enable
        /// translation of the naming using the resource manager.
        /// </value>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdManufacturerName = new TranslatableString(
            "ProtocolSpecificNameIdManufacturerName_Modbus",
            "LANLAVAN.BRAMENO.Fdt.Properties.Resources",
            Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Gets or sets the protocol specific name of the identification attribute 
        /// with the name NameIdSerialNumber
        /// "ProtocolSpecificNameIdSerialNumber_Modbus".
        /// </summary>
        /// <value>
        /// The the protocol specific name of the ident attribute. By default 
        /// this is "ProtocolSpecificNameIdSerialNumber_Modbus".
        /// The actual string is taken from resources to enable
        /// translation of the naming using the resource manager.
        /// </value>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdSerialNumber = new TranslatableString(
            "ProtocolSpecificNameIdSerialNumber_Modbus",
            "LANLAVAN.BRAMENO.Fdt.Properties.Resources",
            Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Gets or sets the protocol specific name of the identification attribute 
        /// with the name NameIdSoftwareRevision
        /// "ProtocolSpecificNameIdSoftwareRevision_Modbus".
        /// </summary>
        /// <value>
        /// The the protocol specific name of the ident attribute. By default 
        /// this is "ProtocolSpecificNameIdSoftwareRevision_Modbus".
        /// The actual string is taken from resources to enable
        /// translation of the naming using the resource manager.
        /// </value>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdSoftwareRevision = new TranslatableString(
            "ProtocolSpecificNameIdSoftwareRevision_Modbus",
            "LANLAVAN.BRAMENO.Fdt.Properties.Resources",
            Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Gets or sets the protocol specific name of the identification attribute 
        /// with the name NameIdTypeId
        /// "ProtocolSpecificNameIdTypeId_Modbus".
        /// </summary>
        /// <value>
        /// The the protocol specific name of the ident attribute. By default 
        /// this is "ProtocolSpecificNameIdTypeId_Modbus".
        /// The actual string is taken from resources to enable
        /// translation of the naming using the resource manager.
        /// </value>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdTypeId = new TranslatableString(
            "ProtocolSpecificNameIdTypeId_Modbus",
            "LANLAVAN.BRAMENO.Fdt.Properties.Resources",
            Assembly.GetExecutingAssembly().FullName);
        #endregion
    }
}
