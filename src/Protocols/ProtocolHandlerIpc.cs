/*
 * Handles the IPC protocol on top of the service-bus handler in three ways: it turns proprietary
 * XML scan responses into scan identification objects, it builds identification attributes for FDT
 * 1.x DTMs, and it refines the quality level of a match. Scan data flows from
 * CreateProprietaryScanIdentifications, which parses the XML and walks each EHIPCDevice node, into
 * ProcessProprietaryScanItem, which fills the standard Id fields and appends custom ident values
 * for each node. For FDT 1.x DTMs, ProtocolHandlerCommon.DecodeProprietaryIpcDeviceInformation
 * matches DeviceTypeInformation against a pattern, and its named groups feed the manufacturer,
 * type id, software revision, command revision and hardware revision attributes.
 * DetermineQualityLevel starts from the base handler's result and only re-rates a base result of
 * 2.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.XPath;
using LANLAVAN.BRAMENO;
using LANLAVAN.BRAMENO.Exception;
using LANLAVAN.BRAMENO.Helpers;
using LANLAVAN.BRAMENO.Fdt.DefaultWrapper;
using LANLAVAN.BRAMENO.Fdt.Properties;
using LANLAVAN.BRAMENO.UI;
using OEMFDTContainer.Runtime;
using OEMIF.Runtime;

namespace LANLAVAN.BRAMENO.Fdt.Protocols
{
    [CLSCompliant(false)]
    public class ProtocolHandlerIpc : ProtocolHandlerServiceBus
    {
        /// <summary>
        /// Gets the identification value of the protocol.
        /// </summary>
        public override string ProtocolId
        {
            // This id is written into every scan identification created here and into the bus
            // protocol id custom value, which DetermineQualityLevel later looks for under
            // NameIdBusProtocolId.
            get { return ProtocolIdDefinitions.Ipc; }
        }

        /// <inheritdoc/>
        public override void AddDeviceIdentificationCustomIdentAttributes(IDtmDeviceIdentification dtmDeviceIdentification, Collection<IIdentAttributeItem> customIdentAttributes)
        {
            // Both arguments are dereferenced below, so null fails here with the parameter name
            // instead of a NullReferenceException.
            if (dtmDeviceIdentification == null)
            {
                throw new ArgumentNullException("dtmDeviceIdentification");
            }

            if (customIdentAttributes == null)
            {
                throw new ArgumentNullException("customIdentAttributes");
            }

            // The base attributes are added first so that the IPC-specific revision values below
            // can replace any base entries of the same name.
            base.AddDeviceIdentificationCustomIdentAttributes(dtmDeviceIdentification, customIdentAttributes);

            // Only DTMs whose FDT major version is 1 get the decoded values; for any other version
            // the collection keeps what the base method put into it.
            if (dtmDeviceIdentification.DeviceType.FdtVersion.Major == 1)
            {
                // If the device type information does not match the pattern, nothing is removed or
                // added and the base attributes stay as they are.
                Match match = ProtocolHandlerCommon.DecodeProprietaryIpcDeviceInformation(dtmDeviceIdentification.DeviceType.DeviceTypeInformation);
                if (match.Success)
                {
                    // Where plus FirstOrDefault removes only the first attribute with this name,
                    // so a collection holding two command revision entries would still hold one
                    // after this step.
                    IEnumerable<IIdentAttributeItem> items = customIdentAttributes.Where(attribute => attribute.Name == NameIdCommandRevision);
                    IIdentAttributeItem item = items.FirstOrDefault();
                    if (item != null)
                    {
                        customIdentAttributes.Remove(item);
                    }

                    items = customIdentAttributes.Where(attribute => attribute.Name == NameIdHardwareRevision);
                    item = items.FirstOrDefault();
                    if (item != null)
                    {
                        customIdentAttributes.Remove(item);
                    }

                    // The command revision comes from the regex group "commandRevision";
                    // GetDeviceIdentificationIdSoftwareRevision reads the same group, so both
                    // attributes carry the same text.
                    var commandRevisionIdentValue = new CustomIdentValue(
                        ProtocolSpecificNameIdCommandRevision.ToString(),
                        match.Groups["commandRevision"].Value,
                        NameIdCommandRevision);
                    // The attribute is created through the host's wrapper factory, reached via the
                    // DTM identification, rather than constructed directly as in
                    // ProcessProprietaryScanItem.
                    customIdentAttributes.Add(dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(commandRevisionIdentValue));

                    // The hardware revision is taken from the "deviceDescrRev" group of the same
                    // match.
                    var hardwareRevisionIdentValue = new CustomIdentValue(
                        ProtocolSpecificNameIdHardwareRevision.ToString(),
                        match.Groups["deviceDescrRev"].Value,
                        NameIdHardwareRevision);
                    customIdentAttributes.Add(dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(hardwareRevisionIdentValue));
                }
            }
        }

        /// <inheritdoc/>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "OK here.")]
        public override Collection<IScanIdentificationInfo> CreateProprietaryScanIdentifications(IProprietaryScanHandlerData proprietaryScanResult)
        {
            // A null result or an empty response returns an empty collection without showing any
            // message to the user.
            var scanIdentificationInfoList = new Collection<IScanIdentificationInfo>();
            if ((proprietaryScanResult == null) || string.IsNullOrEmpty(proprietaryScanResult.ScanResponse))
            {
                return scanIdentificationInfoList;
            }

            try
            {
                // With DtdProcessing.Ignore and a null XmlResolver, DTD declarations are skipped
                // and no external entities or schemas are fetched while reading the response.
                using (var stringReader = new StringReader(proprietaryScanResult.ScanResponse))
                using (XmlReader xmlReader = XmlReader.Create(stringReader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null }))
                {
                    XPathDocument xpathDocument = new XPathDocument(xmlReader);
                    XPathNavigator navigator = xpathDocument.CreateNavigator();
                    if (navigator.NameTable != null)
                    {
                        // The prefixes map to the x-schema namespace URIs used in the scan
                        // document; XPath 1.0 never applies a default namespace to unprefixed
                        // names, so even the root element needs the "default" prefix.
                        var xmlNamespaceManager = new XmlNamespaceManager(navigator.NameTable);
                        xmlNamespaceManager.AddNamespace("default", "x-schema:DTMTopologyScanSchema.xml");
                        xmlNamespaceManager.AddNamespace("dtminfo", "x-schema:DTMInformationSchema.xml");
                        xmlNamespaceManager.AddNamespace("fdt", "x-schema:FDTDataTypesSchema.xml");
                        xmlNamespaceManager.AddNamespace("fdtehipcdevice", "x-schema:DTMEHIPCDeviceSchema.xml");
                        // Only EHIPCDevice elements that are direct children of the root
                        // TopologyScan element are selected; devices nested deeper are not
                        // visited.
                        XPathNodeIterator serviceBusDeviceIterator = navigator.Select("default:TopologyScan/fdtehipcdevice:EHIPCDevice", xmlNamespaceManager);
                        // Current is only valid after MoveNext returns true, so the loop uses null
                        // as its end marker and fetches the next node at the bottom of each pass.
                        XPathNavigator serviceBusDevice = serviceBusDeviceIterator.MoveNext() ? serviceBusDeviceIterator.Current : null;
                        while (serviceBusDevice != null)
                        {
                            // Each device gets its own identification object; every object carries
                            // the complete scan response and the fixed service name "IPC".
                            var scanIdentificationInfo = new ProprietaryScanIdentificationInfo(proprietaryScanResult.Host, "IPC", ProtocolId, proprietaryScanResult.ScanResponse);
                            this.ProcessProprietaryScanItem(scanIdentificationInfo, serviceBusDevice, xmlNamespaceManager, "IPC", proprietaryScanResult.Host);
                            scanIdentificationInfoList.Add(scanIdentificationInfo);
                            serviceBusDevice = serviceBusDeviceIterator.MoveNext() ? serviceBusDeviceIterator.Current : null;
                        }
                    }
                }
            }
            catch (System.Exception exception)
            {
                // Any failure, whether in the XML or in per-device processing, is shown to the
                // user as an error message box instead of being thrown; devices processed before
                // the failure remain in the returned list.
                string message = ExceptionHelper.BuildExceptionMessage(Resources.InvalidScanResponseFromDtm, exception);
                proprietaryScanResult.Host.UserInterface.DisplayMessage(message, Resources.ScanCommandName, MessageButton.Ok, MessageType.ErrorMessage, DefaultMessageButton.Button1);
            }

            return scanIdentificationInfoList;
        }

        /// <inheritdoc/>
        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1126:PrefixCallsCorrectly", Justification = "Reviewed. Suppression is OK here.")]
        public override int DetermineQualityLevel(IDtmDeviceTypeInfo dtmDeviceType, ReadOnlyCollection<IDeviceIdentificationItem> physicalIdentificationItems, StringBuilder details)
        {
            // The IPC rules only refine a base result of exactly 2; every other base value is
            // returned unchanged.
            int quality = base.DetermineQualityLevel(dtmDeviceType, physicalIdentificationItems, details);
            if (quality == 2)
            {
                // Without a bus protocol id item among the physical identification items, the IPC
                // rules are not applied and the result stays at 2.
                IEnumerable<IDeviceIdentificationItem> items = physicalIdentificationItems.Where(physicalIdentificationItem => physicalIdentificationItem.Id == NameIdBusProtocolId);
                IDeviceIdentificationItem item = items.FirstOrDefault();
                if (item == null)
                {
                    return quality;
                }

                // The hardware revision is checked first, so a mismatch there gives 6 even when
                // the command revision matches. For example, with base 2: a hardware mismatch
                // gives 6; a hardware and command match gives 1; a hardware match with a command
                // mismatch stays 2.
                if (!ProtocolHandlerCommon.IsCustomIdentificationMatching(NameIdHardwareRevision, dtmDeviceType, physicalIdentificationItems))
                {
                    // The details builder is optional; when it is null, the explanation text is
                    // simply not recorded.
                    if (details != null)
                    {
                        details.Append(@"Overriding base quality because of mismatching IdHardwareRevision according IPC => Quality 6.");
                    }

                    return 6;
                }
                else if (ProtocolHandlerCommon.IsCustomIdentificationMatching(NameIdCommandRevision, dtmDeviceType, physicalIdentificationItems))
                {
                    if (details != null)
                    {
                        details.Append(@"Overriding base quality because of matching IdCommandRevision according IPC => Quality 1.");
                    }

                    return 1;
                }
            }

            return quality;
        }

        /// <inheritdoc/>
        public override IIdentAttributeItem GetDeviceIdentificationIdManufacturer(IDtmDeviceIdentification dtmDeviceIdentification)
        {
            // The result is null when the DTM is not FDT 1.x or when the device type information
            // does not match the pattern.
            if (dtmDeviceIdentification == null)
            {
                throw new ArgumentNullException("dtmDeviceIdentification");
            }

            if (dtmDeviceIdentification.DeviceType.FdtVersion.Major == 1)
            {
                Match match = ProtocolHandlerCommon.DecodeProprietaryIpcDeviceInformation(dtmDeviceIdentification.DeviceType.DeviceTypeInformation);
                if (match.Success)
                {
                    // The manufacturer value is the "manufacturer" group of the decoded device
                    // type information.
                    var identValue = new CustomIdentValue(
                        ProtocolSpecificNameIdManufacturer.ToString(),
                        match.Groups["manufacturer"].Value,
                        NameIdManufacturer);
                    return dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(identValue);
                }
            }

            return null;
        }

        /// <inheritdoc/>
        public override IIdentAttributeItem GetDeviceIdentificationIdSoftwareRevision(IDtmDeviceIdentification dtmDeviceIdentification)
        {
            if (dtmDeviceIdentification == null)
            {
                throw new ArgumentNullException("dtmDeviceIdentification");
            }

            if (dtmDeviceIdentification.DeviceType.FdtVersion.Major == 1)
            {
                Match match = ProtocolHandlerCommon.DecodeProprietaryIpcDeviceInformation(dtmDeviceIdentification.DeviceType.DeviceTypeInformation);
                if (match.Success)
                {
                    // The software revision is filled from the "commandRevision" group, not from a
                    // separate software revision group.
                    var identValue = new CustomIdentValue(
                        ProtocolSpecificNameIdSoftwareRevision.ToString(),
                        match.Groups["commandRevision"].Value,
                        NameIdSoftwareRevision);
                    return dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(identValue);
                }
            }

            return null;
        }

        /// <inheritdoc/>
        public override IIdentAttributeItem GetDeviceIdentificationIdTypeId(IDtmDeviceIdentification dtmDeviceIdentification)
        {
            if (dtmDeviceIdentification == null)
            {
                throw new ArgumentNullException("dtmDeviceIdentification");
            }

            if (dtmDeviceIdentification.DeviceType.FdtVersion.Major == 1)
            {
                Match match = ProtocolHandlerCommon.DecodeProprietaryIpcDeviceInformation(dtmDeviceIdentification.DeviceType.DeviceTypeInformation);
                if (match.Success)
                {
                    // The type id comes from the "deviceTypeId" group of the decoded device type
                    // information.
                    var identValue = new CustomIdentValue(
                        ProtocolSpecificNameIdTypeId.ToString(),
                        match.Groups["deviceTypeId"].Value,
                        NameIdTypeId);
                    return dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(identValue);
                }
            }

            return null;
        }

        /// <inheritdoc/>
        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1126:PrefixCallsCorrectly", Justification = "Reviewed. Suppression is OK here.")]
        protected override void ProcessProprietaryScanItem(ProprietaryScanIdentificationInfo scanIdentificationInfo, XPathNavigator serviceBusDevice, XmlNamespaceManager namespaceManager, string serviceProtocolName, IFdtContainerHost host)
        {
            // Only these two arguments are checked; namespaceManager and host are passed on as
            // given.
            if (scanIdentificationInfo == null)
            {
                throw new ArgumentNullException("scanIdentificationInfo");
            }

            if (serviceBusDevice == null)
            {
                throw new ArgumentNullException("serviceBusDevice");
            }

            // The protocol-specific name is always set, but Value is only overwritten when the XML
            // attribute exists; otherwise it keeps whatever the identification object already
            // held.
            scanIdentificationInfo.IdManufacturer.ProtocolSpecificName = ProtocolSpecificNameIdManufacturer;
            XPathNavigator localNavigator = serviceBusDevice.SelectSingleNode("@IPCManufacturerId", namespaceManager);
            if (localNavigator != null)
            {
                scanIdentificationInfo.IdManufacturer.Value = localNavigator.Value;
            }

            scanIdentificationInfo.IdType.ProtocolSpecificName = ProtocolSpecificNameIdTypeId;
            localNavigator = serviceBusDevice.SelectSingleNode("@IPCDeviceTypeId", namespaceManager);
            if (localNavigator != null)
            {
                scanIdentificationInfo.IdType.Value = localNavigator.Value;
            }

            uint ipcManufacturerIdAsUint;
            uint ipcDeviceTypeIdAsUint;
            // Both ids must parse as unsigned integers with the default integer style, which means
            // decimal digits; for example "17" and "200" pass, but "0x11" fails, and then no name
            // values are added at all.
            if (uint.TryParse(scanIdentificationInfo.IdManufacturer.Value, out ipcManufacturerIdAsUint) && uint.TryParse(scanIdentificationInfo.IdType.Value, out ipcDeviceTypeIdAsUint))
            {
                // The names are looked up with the HART handler's manufacturer and device-type
                // table, keyed by the two numeric ids.
                ManufacturerNameDeviceTypeName manufacturerNameDeviceTypeName = ProtocolHandlerHart.GetManufacturerAndDeviceTypeName(ipcManufacturerIdAsUint, ipcDeviceTypeIdAsUint);

                var identValue = new CustomIdentValue(
                    ProtocolSpecificNameIdManufacturerName.ToString(),
                    manufacturerNameDeviceTypeName.ManufacturerName,
                    NameIdManufacturerName);
                // When the ids parse, the manufacturer name and device type name become the first
                // two IdValues entries, ahead of the protocol and revision values below.
                scanIdentificationInfo.IdValues.Add(new IdentAttributeItem(host, identValue));

                identValue = new CustomIdentValue(
                    ProtocolSpecificNameIdDeviceTypeName.ToString(),
                    manufacturerNameDeviceTypeName.DeviceTypeName,
                    NameIdDeviceTypeName);
                scanIdentificationInfo.IdValues.Add(new IdentAttributeItem(host, identValue));
            }

            scanIdentificationInfo.IdSoftwareRevision.ProtocolSpecificName = ProtocolSpecificNameIdSoftwareRevision;
            localNavigator = serviceBusDevice.SelectSingleNode("@IPCSoftwareRevision", namespaceManager);
            if (localNavigator != null)
            {
                scanIdentificationInfo.IdSoftwareRevision.Value = localNavigator.Value;
            }

            scanIdentificationInfo.IdHardwareRevision.ProtocolSpecificName = ProtocolSpecificNameIdHardwareRevision;
            localNavigator = serviceBusDevice.SelectSingleNode("@IPCHardwareRevision", namespaceManager);
            if (localNavigator != null)
            {
                scanIdentificationInfo.IdHardwareRevision.Value = localNavigator.Value;
            }

            scanIdentificationInfo.IdAddress.ProtocolSpecificName = ProtocolSpecificNameIdAddress;
            // IPC scan entries carry no address; the value is always set to an empty string.
            scanIdentificationInfo.IdAddress.Value = string.Empty;

            scanIdentificationInfo.IdDeviceTag.ProtocolSpecificName = ProtocolSpecificNameIdDeviceTag;
            // The tag attribute lives in the fdt namespace, so this lookup depends on the "fdt"
            // prefix being registered in namespaceManager.
            localNavigator = serviceBusDevice.SelectSingleNode("@fdt:tag", namespaceManager);
            if (localNavigator != null)
            {
                scanIdentificationInfo.IdDeviceTag.Value = localNavigator.Value;
            }

            scanIdentificationInfo.IdSerialNumber.ProtocolSpecificName = ProtocolSpecificNameIdSerialNumber;
            localNavigator = serviceBusDevice.SelectSingleNode("@SerialNumber", namespaceManager);
            if (localNavigator != null)
            {
                scanIdentificationInfo.IdSerialNumber.Value = localNavigator.Value;
            }

            // The label is built from the service name; for "IPC" it reads "IPC Protocol Name",
            // and the same name is also stored as a custom ident value.
            scanIdentificationInfo.IdBusProtocol.ProtocolSpecificName = new TranslatableString(string.Format(CultureInfo.CurrentUICulture, "{0} Protocol Name", serviceProtocolName));
            scanIdentificationInfo.IdBusProtocol.Value = serviceProtocolName;
            CustomIdentValue identValue2 = new CustomIdentValue(scanIdentificationInfo.IdBusProtocol.ProtocolSpecificName.ToString(), serviceProtocolName, NameIdBusProtocolName);
            scanIdentificationInfo.IdValues.Add(new IdentAttributeItem(host, identValue2));

            // The protocol id is recorded twice, in the ProtocolId field and as a
            // NameIdBusProtocolId custom value, which DetermineQualityLevel searches for.
            scanIdentificationInfo.ProtocolId.ProtocolSpecificName = new TranslatableString(string.Format(CultureInfo.CurrentUICulture, "{0} Protocol Id", serviceProtocolName));
            scanIdentificationInfo.ProtocolId.Value = ProtocolId;
            identValue2 = new CustomIdentValue(scanIdentificationInfo.ProtocolId.ProtocolSpecificName.ToString(), ProtocolId, NameIdBusProtocolId);
            scanIdentificationInfo.IdValues.Add(new IdentAttributeItem(host, identValue2));

            // From here on, a custom value is added for every listed attribute even when the XML
            // lacks it, using an empty string, unlike the Id fields above, which are left
            // untouched.
            var tempString = string.Empty;
            localNavigator = serviceBusDevice.SelectSingleNode("@classificationId", namespaceManager);
            if (localNavigator != null)
            {
                tempString = localNavigator.Value;
            }

            identValue2 = new CustomIdentValue(ProtocolSpecificNameIdClassification.ToString(), tempString, NameIdClassification);
            scanIdentificationInfo.IdValues.Add(new IdentAttributeItem(host, identValue2));

            // tempString is reset before each lookup so that a missing attribute does not inherit
            // the previous attribute's value.
            tempString = string.Empty;
            localNavigator = serviceBusDevice.SelectSingleNode("@IPCCommandRevision", namespaceManager);
            if (localNavigator != null)
            {
                tempString = localNavigator.Value;
            }

            identValue2 = new CustomIdentValue(ProtocolSpecificNameIdCommandRevision.ToString(), tempString, NameIdCommandRevision);
            scanIdentificationInfo.IdValues.Add(new IdentAttributeItem(host, identValue2));

            tempString = string.Empty;
            // The profile revision, generic revision, sub-service protocol and order code follow
            // the same pattern, each adding one custom value.
            localNavigator = serviceBusDevice.SelectSingleNode("@ProfileRevision", namespaceManager);
            if (localNavigator != null)
            {
                tempString = localNavigator.Value;
            }

            identValue2 = new CustomIdentValue(ProtocolSpecificNameIdProfileRevision.ToString(), tempString, NameIdProfileRevision);
            scanIdentificationInfo.IdValues.Add(new IdentAttributeItem(host, identValue2));

            tempString = string.Empty;
            localNavigator = serviceBusDevice.SelectSingleNode("@GenericRevision", namespaceManager);
            if (localNavigator != null)
            {
                tempString = localNavigator.Value;
            }

            identValue2 = new CustomIdentValue(ProtocolSpecificNameIdGenericRevision.ToString(), tempString, NameIdGenericRevision);
            scanIdentificationInfo.IdValues.Add(new IdentAttributeItem(host, identValue2));

            tempString = string.Empty;
            localNavigator = serviceBusDevice.SelectSingleNode("@SubEHServiceProtocol", namespaceManager);
            if (localNavigator != null)
            {
                tempString = localNavigator.Value;
            }

            identValue2 = new CustomIdentValue(ProtocolSpecificNameIdSubserviceProtocol.ToString(), tempString, NameIdSubserviceProtocol);
            scanIdentificationInfo.IdValues.Add(new IdentAttributeItem(host, identValue2));

            tempString = string.Empty;
            localNavigator = serviceBusDevice.SelectSingleNode("@OrderCode", namespaceManager);
            if (localNavigator != null)
            {
                tempString = localNavigator.Value;
            }

            // The order code is the last entry, so a device always ends up with at least seven
            // IdValues entries, or nine when both ids parse.
            identValue2 = new CustomIdentValue(ProtocolSpecificNameIdOrderCode.ToString(), tempString, NameIdOrderCode);
            scanIdentificationInfo.IdValues.Add(new IdentAttributeItem(host, identValue2));
        }
    }
}
