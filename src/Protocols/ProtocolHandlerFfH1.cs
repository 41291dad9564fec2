namespace LANLAVAN.BRAMENO.Fdt.Protocols
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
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
    /// Specific driver for FF-H1 devices.
    /// </summary>
    [CLSCompliant(false)]
    public class ProtocolHandlerFfH1 : ProtocolHandlerFF
    {
        /// <summary>
        /// Gets the protocol id.
        /// </summary>
        public override string ProtocolId
        {
            get
            {
                return ProtocolIdDefinitions.FfH1;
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
            // A null input or empty response yields an empty collection rather than an exception,
            // so callers can always enumerate the result.
            Collection<IScanIdentificationInfo> scanIdentifications = new Collection<IScanIdentificationInfo>();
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
                        // These prefixes must match the namespace URIs used in the scan response;
                        // a differing URI makes the XPath below select nothing, giving an empty
                        // result with no error.
                        namespaceManager.AddNamespace("default", "x-schema:DTMTopologyScanSchema.xml");
                        namespaceManager.AddNamespace("fdt", "x-schema:FDTDataTypesSchema.xml");
                        namespaceManager.AddNamespace("fftypes", "x-schema:FdtFFDataTypesSchema.xml");
                        namespaceManager.AddNamespace("ffdevice", "x-schema:DtmFFSchema.xml");

                        // Only H1 device elements directly under the TopologyScan root are taken;
                        // HSE devices in the same response are left for the HSE handler.
                        XPathNodeIterator serviceBusDeviceIterator = scanNavigator.Select("default:TopologyScan/ffdevice:FoundationFieldbusH1Device", namespaceManager);
                        XPathNavigator serviceBusDevice = serviceBusDeviceIterator.MoveNext() ? serviceBusDeviceIterator.Current : null;
                        while (serviceBusDevice != null)
                        {
                            // Each device gets its own identification record, all sharing the full
                            // scan response text.
                            ProprietaryScanIdentificationInfo scanIdentificationInfo = new ProprietaryScanIdentificationInfo(
                                proprietaryScanResult.Host,
                                "FF-H1",
                                this.ProtocolId,
                                proprietaryScanResult.ScanResponse);
                            // The record is filled before it is added, so the collection only ever
                            // holds processed entries.
                            this.ProcessProprietaryScanItem(scanIdentificationInfo, serviceBusDevice, namespaceManager, proprietaryScanResult.Host);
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

        #region IDeviceDescriptionIf2 methods
        /// <summary>
        /// Gets the device identification id bus protocol.
        /// </summary>
        /// <param name="dtmDeviceIdentification">device identification data, exposing the identification values of the device for which the DD is requested
        /// through the IDeviceDescription interface methods. These values retrieved from physical device.
        /// NOTE: passed as read only parameter, cannot be changed.</param>
        /// <returns>Identification attribute</returns>
        public override IIdentAttributeItem GetDeviceIdentificationIdBusProtocol(IDtmDeviceIdentification dtmDeviceIdentification)
        {
            if (dtmDeviceIdentification == null)
            {
                throw new ArgumentNullException("dtmDeviceIdentification");
            }

            // The bus protocol attribute is only built for FDT major version 1; for every other
            // version null is returned.
            if (dtmDeviceIdentification.DeviceType.FdtVersion.Major == 1)
            {
                CustomIdentValue identValue = new CustomIdentValue(this.ProtocolSpecificNameIdBusProtocol.ToString(), "FF-H1", NameIdBusProtocol);
                return dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(identValue);
            }

            return null;
        }
        #endregion

        #region Protected methods
        /// <summary>
        /// Processes the proprietary scan item.
        /// </summary>
        /// <param name="scanIdentificationInfo">Scan identification info object to be used to store result</param>
        /// <param name="serviceBusDevice">Input XML data to be processed</param>
        /// <param name="namespaceManager">namespace Manager</param>
        /// <param name="host">FDT container host object</param>
        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1126:PrefixCallsCorrectly", Justification = "Reviewed. Suppression is OK here.")]
        protected override void ProcessProprietaryScanItem(
            ProprietaryScanIdentificationInfo scanIdentificationInfo,
            XPathNavigator serviceBusDevice,
            XmlNamespaceManager namespaceManager,
            IFdtContainerHost host)
        {
            if (scanIdentificationInfo == null)
            {
                throw new ArgumentNullException("scanIdentificationInfo");
            }

            // 1) Set id bus protocol to protocol specific name for FF-H1
            scanIdentificationInfo.IdBusProtocol.ProtocolSpecificName = this.ProtocolSpecificNameIdBusProtocol;
            // This value must match the bus protocol name given to the record in
            // CreateProprietaryScanIdentifications.
            scanIdentificationInfo.IdBusProtocol.Value = "FF-H1";

            // 2) Common scan data for FF-H1:
            //    We add it as ident attribute so that it is available from the DTM's point of view
            CustomIdentValue identValue = new CustomIdentValue(this.ProtocolSpecificNameIdBusProtocolName.ToString(), "FF-H1", NameIdBusProtocolName);
            // The bus protocol name is also stored as an ident attribute so the DTM can see it,
            // besides the IdBusProtocol field.
            scanIdentificationInfo.IdValues.Add(new IdentAttributeItem(host, identValue));

            // 3) Set the protocol id
            scanIdentificationInfo.ProtocolId.ProtocolSpecificName = this.ProtocolSpecificNameIdBusProtocol;
            // The protocol id reuses the bus protocol's protocol specific name, not one of its
            // own.
            scanIdentificationInfo.ProtocolId.Value = this.ProtocolId;

            identValue = new CustomIdentValue(this.ProtocolSpecificNameIdBusProtocolId.ToString(), this.ProtocolId, NameIdBusProtocolId);
            scanIdentificationInfo.IdValues.Add(new IdentAttributeItem(host, identValue));

            // The base call runs last, after the FF-H1 fields are set, so it can read or overwrite
            // them.
            base.ProcessProprietaryScanItem(scanIdentificationInfo, serviceBusDevice, namespaceManager, host);
        }
        #endregion
    }
}
