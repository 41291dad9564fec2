namespace LANLAVAN.BRAMENO.Fdt.Protocols
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Text;
    using System.Xml;
    using System.Xml.XPath;
    using LANLAVAN.BRAMENO;
    using LANLAVAN.BRAMENO.DeviceType;
    using LANLAVAN.BRAMENO.Exception;
    using LANLAVAN.BRAMENO.Fdt;
    using LANLAVAN.BRAMENO.Fdt.DefaultWrapper;
    using LANLAVAN.BRAMENO.Fdt.DevicePC;
    using LANLAVAN.BRAMENO.Fdt.Ident;
    using LANLAVAN.BRAMENO.Fdt.Properties;
    using LANLAVAN.BRAMENO.UI;
    using OEMFDTContainer.Runtime;

    /// <summary>
    /// Handles ISS contents in ident and scan operations.
    /// </summary>
    [CLSCompliant(false)]
    public class ProtocolHandlerIss : ProtocolHandlerServiceBus
    {
        /// <summary>
        /// Gets the protocol id.
        /// </summary>
        public override string ProtocolId
        {
            get
            {
                return ProtocolIdDefinitions.Iss;
            }
        }

        #region IProtocolHandler methods

        /// <summary>
        /// Creates a collection of proprietary scan identifications by inspecting the proprietary scan response.
        /// </summary>
        /// <param name="proprietaryScanResult">The proprietary data as returned by the IDeviceComEx3.ScanDevices() interface method</param>
        /// <returns>Collection of <see cref="IScanIdentificationInfo">scan identifications</see></returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "OK here.")]
        public override Collection<IScanIdentificationInfo> CreateProprietaryScanIdentifications(IProprietaryScanHandlerData proprietaryScanResult)
        {
            Collection<IScanIdentificationInfo> scanIdentifications = new Collection<IScanIdentificationInfo>();
            // A null input or empty response yields an empty collection rather than an exception,
            // so callers can always enumerate the result.
            if (proprietaryScanResult == null || string.IsNullOrEmpty(proprietaryScanResult.ScanResponse))
            {
                return scanIdentifications;
            }

            try
            {
                using (StringReader stringReader = new StringReader(proprietaryScanResult.ScanResponse))
                {
                    XmlReaderSettings readerSettings = new XmlReaderSettings();
                    // DTDs in the scan response are skipped and no external resources are
                    // resolved, so a response with a DOCTYPE still parses without fetching
                    // anything.
                    readerSettings.DtdProcessing = DtdProcessing.Ignore;
                    readerSettings.XmlResolver = null;
                    using (XmlReader xmlReader = XmlReader.Create(stringReader, readerSettings))
                    {
                        XPathDocument xpathDocument = new XPathDocument(xmlReader);
                        XPathNavigator scanNavigator = xpathDocument.CreateNavigator();
                        // Without a name table no namespace manager can be built, so the response
                        // is treated as having no devices.
                        if (scanNavigator.NameTable == null)
                        {
                            return scanIdentifications;
                        }

                        XmlNamespaceManager namespaceManager = new XmlNamespaceManager(scanNavigator.NameTable);
                        // The prefixes differ from the FF handlers; the ServiceScan root element
                        // may be in no namespace or in the service scan namespace, while its
                        // device children must use the service scan namespace.
                        namespaceManager.AddNamespace("fdtTop", "x-schema:DTMTopologyScanSchema.xml");
                        namespaceManager.AddNamespace("fdt", "x-schema:FDTDataTypesSchema.xml");
                        namespaceManager.AddNamespace("ehservicescan", "x-schema:DTMEHServiceScanSchema.xml");

                        // An unprefixed step in XPath never matches the default namespace, so the
                        // ServiceScan root is also matched with the service scan prefix.
                        XPathNodeIterator serviceBusDeviceIterator = scanNavigator.Select("ServiceScan/ehservicescan:EHServiceDevice | ehservicescan:ServiceScan/ehservicescan:EHServiceDevice", namespaceManager);
                        XPathNavigator serviceBusDevice = serviceBusDeviceIterator.MoveNext() ? serviceBusDeviceIterator.Current : null;
                        while (serviceBusDevice != null)
                        {
                            ProprietaryScanIdentificationInfo scanIdentificationInfo = new ProprietaryScanIdentificationInfo(
                                proprietaryScanResult.Host,
                                "ISS",
                                this.ProtocolId,
                                proprietaryScanResult.ScanResponse);
                            // "ISS" is passed as the service protocol name so the base service-bus
                            // handling records it for this protocol.
                            this.ProcessProprietaryScanItem(
                                scanIdentificationInfo, 
                                serviceBusDevice, 
                                namespaceManager, 
                                "ISS", 
                                proprietaryScanResult.Host);
                            scanIdentifications.Add(scanIdentificationInfo);

                            serviceBusDevice = serviceBusDeviceIterator.MoveNext() ? serviceBusDeviceIterator.Current : null;
                        }
                    }
                }

                return scanIdentifications;
            }
            catch (Exception exception)
            {
                // Any failure while parsing or processing is reported to the user as a note, and
                // the devices collected before the failure are still returned.
                string message = ExceptionHelper.BuildExceptionMessage(Resources.InvalidScanResponseFromDtm, exception);
                proprietaryScanResult.Host.UserInterface.DisplayMessage(message, Resources.ScanCommandName, MessageButton.OK, MessageType.Note, DefaultMessageButton.Button1);
                return scanIdentifications;
            }
        }
        #endregion

        #region IDtmDeviceIdentificationEx methods

        /// <summary>
        /// Corresponds to the second phase (determination of DTM Type and matching of the DTM).
        /// After this phase is done the verification phase (third DTM Identification Phase) would follow (PerformOnlineVerification method). 
        /// </summary>
        /// <param name="dtmDeviceType">contains the device identification that the DTM supports according to its DD</param>
        /// <param name="physicalIdentificationItems">contains the physically retrieved identification items</param>
        /// <param name="details">can be used by the DTM to add additional text that explains how it has derived the quality level. Not used for marshaling.</param>
        /// <returns>matching quality</returns>
        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1126:PrefixCallsCorrectly", Justification = "Reviewed. Suppression is OK here.")]
        public override int DetermineQualityLevel(
            IDtmDeviceTypeInfo dtmDeviceType, 
            ReadOnlyCollection<IDeviceIdentificationItem> physicalIdentificationItems, 
            StringBuilder details)
        {
            int matchingQuality = base.DetermineQualityLevel(dtmDeviceType, physicalIdentificationItems, details);
            // Only a base quality of exactly 2 can be raised; any other level, better or worse, is
            // returned unchanged.
            if (matchingQuality != 2)   
            {
                return matchingQuality;
            }

            // A matching command revision upgrades quality 2 to 1; without a match the base
            // quality of 2 stands.
            if (!ProtocolHandlerCommon.IsCustomIdentificationMatching(NameIdCommandRevision, dtmDeviceType, physicalIdentificationItems))
            {
                return matchingQuality;
            }

            if (details != null)
            {
                details.Append("Overriding base quality because of matching IdCommandRevision according ISS => Quality 1.");
            }

            return 1;
        }
        #endregion

        #region Protected methods
        /// <summary>
        /// Processes the proprietary scan item.
        /// </summary>
        /// <param name="scanIdentificationInfo">Scan identification info object to be used to store result</param>
        /// <param name="serviceBusDevice">Input XML data to be processed</param>
        /// <param name="namespaceManager">namespace Manager</param>
        /// <param name="serviceProtocolName">service protocol name</param>
        /// <param name="host">FDT container host object</param>
        protected override void ProcessProprietaryScanItem(
            ProprietaryScanIdentificationInfo scanIdentificationInfo, 
            XPathNavigator serviceBusDevice, 
            XmlNamespaceManager namespaceManager, 
            string serviceProtocolName, 
            IFdtContainerHost host)
        {
            if (scanIdentificationInfo == null)
            {
                throw new ArgumentNullException("scanIdentificationInfo");
            }

            // 1) Common service scan data:
            //    We add it as ident attribute so that it is available from the DTM's point of view
            base.ProcessProprietaryScanItem(scanIdentificationInfo, serviceBusDevice, namespaceManager, serviceProtocolName, host);

            // 2) ISS specific scan data:
            //    We add it as ident attribute so that it is available from the DTM's point of view
            CustomIdentValue identValue = null;

            // 2.1) When manufacturer id and device type id are numeric, look up the manufacturer name and device type name
            uint manufacturerId;
            uint deviceTypeId;
            // Both ids must parse as unsigned integers; a hex or empty value, for example "1A",
            // skips the lookup and no manufacturer name attribute is added.
            if (uint.TryParse(scanIdentificationInfo.IdManufacturer.Value, out manufacturerId) && uint.TryParse(scanIdentificationInfo.IdType.Value, out deviceTypeId))
            {
                // The names come from the HART lookup table, keyed by the same numeric
                // manufacturer and device type ids.
                ManufacturerNameDeviceTypeName manufacturerNameDeviceTypeName = ProtocolHandlerHart.GetManufacturerAndDeviceTypeName(manufacturerId, deviceTypeId);
                CustomIdentValue iDManufacturerName = new CustomIdentValue(this.ProtocolSpecificNameIdManufacturerName.ToString(), manufacturerNameDeviceTypeName.ManufacturerName, NameIdManufacturerName);
                scanIdentificationInfo.IdValues.Add(new IdentAttributeItem(host, iDManufacturerName));

                identValue = new CustomIdentValue(this.ProtocolSpecificNameIdDeviceTypeName.ToString(), manufacturerNameDeviceTypeName.DeviceTypeName, NameIdDeviceTypeName);
            }

            // 2.2) A DeviceTypeName contained in the XML takes precedence over the one found above
            string idDeviceTypeName = string.Empty;
            // Presence of the attribute is what counts: even an empty DeviceTypeName="" replaces a
            // name found by lookup.
            XPathNavigator deviceTypeNamAttribute = serviceBusDevice.SelectSingleNode("@DeviceTypeName", namespaceManager);
            if (deviceTypeNamAttribute != null)
            {
                idDeviceTypeName = deviceTypeNamAttribute.Value;
                identValue = new CustomIdentValue(this.ProtocolSpecificNameIdDeviceTypeName.ToString(), idDeviceTypeName, NameIdDeviceTypeName);
            }

            // When neither the lookup nor the XML supplied a name, an empty device type name is
            // still added, so the record always holds exactly one device type name attribute.
            if (identValue == null)
            {
                identValue = new CustomIdentValue(this.ProtocolSpecificNameIdDeviceTypeName.ToString(), idDeviceTypeName, NameIdDeviceTypeName);
            }

            scanIdentificationInfo.IdValues.Add(new IdentAttributeItem(host, identValue));
        }
        #endregion
    }
}
