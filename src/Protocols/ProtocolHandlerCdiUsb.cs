namespace LANLAVAN.BRAMENO.Fdt.Protocols
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Xml;
    using System.Xml.XPath;
    using OEMFDTContainer.Runtime;
    using LANLAVAN.BRAMENO.Exception;
    using LANLAVAN.BRAMENO.Fdt.Common;
    using LANLAVAN.BRAMENO.Fdt.Interfaces;
    using LANLAVAN.BRAMENO.Fdt.Properties;
    using LANLAVAN.BRAMENO.UI;

    using CustomIdentValue = OEMFDTContainer.Runtime.CustomIdentValue;

    /// <summary>
    /// Contains protocol handling for CDI Usb
    /// </summary>
    [CLSCompliant(false)]
    public class ProtocolHandlerCdiUsb : ProtocolHandlerServiceBus
    {
        #region Protocol specific protocol implementation

        /// <summary>
        /// Gets the protocol id of the protocol handler.
        /// </summary>
        public override string ProtocolId => ProtocolIdDefinitions.CdiUsb;

        /// <summary>
        /// Creates proprietary scan identifications of type <see cref="ProprietaryScanIdentificationInfo"/>.
        /// </summary>
        /// <param name="proprietaryScanResult">Proprietary scan result which is at least partially read by the handler.</param>
        /// <returns><see cref="Collection{T}"/> of <see cref="ProprietaryScanIdentificationInfo"/> which is filled in this method.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "OK here.")]
        public override Collection<IScanIdentificationInfo> CreateProprietaryScanIdentifications(IProprietaryScanHandlerData proprietaryScanResult)
        {
            // The collection is created first so every exit, including the error path, returns an
            // empty collection instead of null.
            Collection<IScanIdentificationInfo> proprietaryScanIdentifications = new Collection<IScanIdentificationInfo>();
            const string ns = "urn:schemas-microsoft-com:xml-data";

            // A missing result or an empty response yields no identifications and no message to
            // the user.
            if (proprietaryScanResult == null || string.IsNullOrEmpty(proprietaryScanResult.ScanResponse))
            {
                return proprietaryScanIdentifications;
            }

            try
            {
                using (StringReader stringReader = new StringReader(proprietaryScanResult.ScanResponse))
                {
                    // Malformed XML throws here and is reported through the catch block below.
                    XPathNavigator navigator = new XPathDocument(stringReader).CreateNavigator();

                    if (navigator.NameTable == null)
                    {
                        return proprietaryScanIdentifications;
                    }

                    XmlNamespaceManager namespaceManager = new XmlNamespaceManager(navigator.NameTable);
                    namespaceManager.AddNamespace("default", ns);
                    namespaceManager.AddNamespace("ehservicescan", "x-schema:DTMEHServiceScanSchema.xml");
                    namespaceManager.AddNamespace("fdt", "x-schema:FDTDataTypesSchema.xml");
                    namespaceManager.AddNamespace("fdtTop", "x-schema:DTMTopologyScanSchema.xml");

                    // Only EHServiceDevice children of a root ServiceScan element in no namespace
                    // or in the bound scan namespace are read.
                    XPathNodeIterator results = navigator.Select("ServiceScan/ehservicescan:EHServiceDevice | ehservicescan:ServiceScan/ehservicescan:EHServiceDevice", namespaceManager);
                    // The iterator is advanced before the loop so an empty selection skips it.
                    var current = results.MoveNext() ? results.Current : null;

                    while (current != null)
                    {
                        // Each device gets its own record that keeps the whole scan response.
                        ProprietaryScanIdentificationInfo proprietaryScanIdentificationInfo = new ProprietaryScanIdentificationInfo(proprietaryScanResult.Host, "CDI USB", ProtocolId, proprietaryScanResult.ScanResponse);
                        ProcessProprietaryScanItem(proprietaryScanIdentificationInfo, current, namespaceManager, "CDI USB", proprietaryScanResult.Host);

                        proprietaryScanIdentifications.Add(proprietaryScanIdentificationInfo);
                        current = results.MoveNext() ? results.Current : null;
                    }

                    return proprietaryScanIdentifications;
                }
            }
            catch (Exception e)
            {
                // Any failure drops the records already built and reports one error to the user.
                string exceptionMessage = ExceptionHelper.BuildExceptionMessage(Resources.InvalidScanResponseFromDtm, e);

                proprietaryScanResult.Host.UserInterface.DisplayMessage(exceptionMessage, Resources.ScanCommandName, MessageButton.OK, MessageType.Error, DefaultMessageButton.None);

                return proprietaryScanIdentifications;
            }
        }

        /// <summary>
        /// Determines the quality level of the proprietary device identification for the driver containing the device type and the real physical identification items of the device.
        /// See comment in implementation.
        /// </summary>
        /// <param name="dtmDeviceType">Needed driver device type to test for priority.</param>
        /// <param name="physicalIdentificationItems">Physical scan identifications of the proprietary nodes to test against.</param>
        /// <param name="details"><see cref="StringBuilder"/> to write details about matching identification items into. May be null.</param>
        /// <returns>1 if quality level is good or 2 if quality level is not known.</returns>
        public override int DetermineQualityLevel(IDtmDeviceTypeInfo dtmDeviceType, ReadOnlyCollection<IDeviceIdentificationItem> physicalIdentificationItems, StringBuilder details)
        {
            if (dtmDeviceType == null)
            {
                throw new ArgumentNullException(nameof(dtmDeviceType));
            }

            // The base rating is always taken first; this override can only raise an unknown
            // rating to 1.
            int result = base.DetermineQualityLevel(dtmDeviceType, physicalIdentificationItems, details);

            // Only an unknown quality level (2) is refined here.
            if (result != 2)
            {
                return result;
            }

            // Additional logic needs the bus protocol id of the physical device.
            IEnumerable<IDeviceIdentificationItem> protocolIdItems =
                physicalIdentificationItems.Where(physicalIdentificationItem => physicalIdentificationItem.Id == NameIdBusProtocolId);
            IDeviceIdentificationItem protocolIdValue = protocolIdItems.FirstOrDefault();
            if (protocolIdValue == null)
            {
                return result;
            }

            // The device's protocol id is upper-cased before an ordinal compare, so driver entries
            // must store their BusProtocolId in upper case to match.
            IEnumerable<IDtmDeviceIdentification> matchingDtmDeviceItems =
                dtmDeviceType.DeviceIdentifications.Where(
                    deviceIdentificationItem =>
                        string.CompareOrdinal(
                            deviceIdentificationItem.BusProtocolId,
                            protocolIdValue.DisplayValue.ToUpperInvariant()) == 0);

            IDtmDeviceIdentification matchingDtmDevice = matchingDtmDeviceItems.FirstOrDefault();
            // If no matching DTM is available we cannot detect the matching quality further
            if (matchingDtmDevice != null)
            {
                IEnumerable<IDeviceIdentificationItem> softwareRevisionItems =
                    physicalIdentificationItems.Where(physicalIdentificationItem => physicalIdentificationItem.Id == NameIdSoftwareRevision);
                IDeviceIdentificationItem softwareRevisionValue = softwareRevisionItems.FirstOrDefault();

                IIdentAttributeItem dtmSoftwareRevision = matchingDtmDevice.SoftwareRevision;

                if (softwareRevisionValue != null && dtmSoftwareRevision != null)
                {
                    // The first 4 characters (3 for short revisions) of the software revision shall match (case insensitive).
                    string physicalIdValue = softwareRevisionValue.Value;
                    string dtmIdValue = dtmSoftwareRevision.Value;

                    string physicalIdValueSubString;
                    string dtmIdValueSubString;

                    if (physicalIdValue.Length >= 6 && dtmIdValue.Length >= 6)
                    {
                        physicalIdValueSubString = physicalIdValue.Substring(0, 4);
                        dtmIdValueSubString = dtmIdValue.Substring(0, 4);
                    }
                    else if (physicalIdValue.Length >= 3 && dtmIdValue.Length >= 3)
                    {
                        physicalIdValueSubString = physicalIdValue.Substring(0, 3);
                        dtmIdValueSubString = dtmIdValue.Substring(0, 3);
                    }
                    else
                    {
                        // A revision shorter than 3 characters on either side leaves the rating
                        // unknown.
                        return result;
                    }

                    // A mismatch leaves the rating at 2 rather than lowering it.
                    if (string.Compare(physicalIdValueSubString, dtmIdValueSubString, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        if (details != null)
                        {
                            details.Append("Overriding base quality because of matching substrings of IdSoftwareRevision according CDI USB => Quality 1.");
                        }

                        return 1;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Shall give back the <see cref="IIdentAttributeItem"/> extracted from a specific proprietary ProtocolHandler of the device.
        /// This handles FDT 1.2 devices. For the FDT 1.1 device we needs special handling in ProtocolHandler.
        /// </summary>
        /// <param name="dtmDeviceIdentification">Concrete device identification.</param>
        /// <returns>idType idOfDevices like "PROFIBUS Device"</returns>
        public override IIdentAttributeItem GetDeviceIdentificationIdTypeId(IDtmDeviceIdentification dtmDeviceIdentification)
        {
            if (dtmDeviceIdentification == null)
            {
                throw new ArgumentNullException(nameof(dtmDeviceIdentification));
            }

            // Only FDT 1.x device types take the decoded value; other versions go straight to the
            // base handling.
            if (dtmDeviceIdentification.DeviceType.FdtVersion.Major == 1)
            {
                // For FDT 1.1 devices the identification value can be read out of METH parameters of BSS PROXY previously loaded for device
                // Important: There is no default handling of IdTypeId for FDT 1.1 devices. So its kind of specific again.
                CustomIdentValue customIdentValue = ProtocolHandlerCommon.DecodeProprietaryMehtDeviceInformationItem(dtmDeviceIdentification, "IDENT_NUMBER", NameIdTypeId, ProtocolSpecificNameIdTypeId.ToString());

                // If decoding finds nothing, FDT 1.x devices also fall back to the base handling.
                if (customIdentValue != null)
                {
                    return dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(customIdentValue);
                }
            }

            return base.GetDeviceIdentificationIdTypeId(dtmDeviceIdentification);
        }
        #endregion
    }
}
