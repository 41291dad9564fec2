/*
 * Handles the SFG500 protocol for an FDT container. It turns the XML text of a proprietary scan
 * into scan identification entries and builds the identification lists shown for DTM device types
 * and for scanned hardware. It also ranks how well a DTM device type fits scanned hardware.
 * CreateProprietaryScanIdentifications selects each EHSFG5xxDevice element and hands it to
 * ProcessProprietaryScanItem, which fills the fixed identification slots and appends custom values
 * under the same NameId keys that the list builders and DetermineQualityLevel look up later. The
 * GetDeviceIdentification… getters derive attributes only for FDT 1.x DTMs and return null
 * otherwise. The translatable display-name fields are shared by all of these builders.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.XPath;
using LANLAVAN.BRAMENO;
using LANLAVAN.BRAMENO.Exception;
using LANLAVAN.BRAMENO.Fdt.DefaultWrapper;
using LANLAVAN.BRAMENO.Fdt.Scanning;
using LANLAVAN.BRAMENO.Helpers;
using LANLAVAN.BRAMENO.UI;
using Fdt.Dtm;
using Fdt.Interfaces;
using OEMFDTContainer.Runtime;
using IdentAttribute = OEMFDTContainer.Runtime.IdentAttribute;

namespace LANLAVAN.BRAMENO.Fdt.Protocols
{
    /// <summary>
    /// Class for protocol handling of "SFG500"
    /// </summary>
    [CLSCompliant(false)]
    public class ProtocolHandlerSfg500 : ProtocolHandlerBase
    {
        #region Fields/properties

        /// <summary>
        /// Protocol specific name for Address.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdAddress = new TranslatableString("ProtocolSpecificNameIdAddress_Sfg", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Protocol specific name for IdBusProtocol.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdBusProtocol = new TranslatableString("ProtocolSpecificNameIdBusProtocol_Sfg", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Protocol specific name for IdBusProtocolId.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdBusProtocolId = new TranslatableString("ProtocolSpecificNameIdBusProtocolId_Sfg", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Protocol specific name for IdBusProtocolName.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdBusProtocolName = new TranslatableString("ProtocolSpecificNameIdBusProtocolName_Sfg", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Protocol specific name for IdDeviceTag.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdDeviceTag = new TranslatableString("ProtocolSpecificNameIdDeviceTag_Sfg", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Protocol specific name for IdDeviceTypeName.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdDeviceTypeName = new TranslatableString("ProtocolSpecificNameIdDeviceTypeName_Sfg", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Protocol specific name for IdIdentifier.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdIdentifier = new TranslatableString("ProtocolSpecificNameIdIdentifier_Sfg", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Protocol specific name for IdIpAddress.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdIpAddress = new TranslatableString("ProtocolSpecificNameIdIpAddress_Sfg", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Protocol specific name for IdManufacturer.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdManufacturer = new TranslatableString("ProtocolSpecificNameIdManufacturer_Sfg", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Protocol specific name for IdManufacturerName.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdManufacturerName = new TranslatableString("ProtocolSpecificNameIdManufacturerName_Sfg", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Protocol specific name for IdSerialNumber.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdSerialNumber = new TranslatableString("ProtocolSpecificNameIdSerialNumber_Sfg", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Protocol specific name for IdSoftwareRevision.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdSoftwareRevision = new TranslatableString("ProtocolSpecificNameIdSoftwareRevision_Sfg", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Protocol specific name for IdTypeId.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdTypeId = new TranslatableString("ProtocolSpecificNameIdTypeId_Sfg", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Gets the protocol identifier.
        /// </summary>
        /// <value>
        /// The protocol id.
        /// </value>
        public override string ProtocolId
        {
            // The same identifier is written to ProtocolId and to the bus protocol id custom value
            // of every scanned item in ProcessProprietaryScanItem. It is also the bus protocol id
            // used by GetDtmDeviceIdentifications when no identification is given.
            get { return ProtocolIdDefinitions.Sfg500; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates an "ident attribute" based on "custom ident attribute" (SFG specific code).
        /// </summary>
        /// <param name="dtmDeviceIdentification">The DTM device identification.</param>
        /// <param name="customIdentAttributes">The custom ident attributes.</param>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="dtmDeviceIdentification"/> is <see langword="null"/>.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="customIdentAttributes"/> is <see langword="null"/>.</exception>
        public override void AddDeviceIdentificationCustomIdentAttributes(IDtmDeviceIdentification dtmDeviceIdentification, Collection<IIdentAttributeItem> customIdentAttributes)
        {
            // Both arguments are checked before anything is added, so a null argument leaves the
            // collection untouched.
            if (dtmDeviceIdentification == null)
            {
                throw new ArgumentNullException("dtmDeviceIdentification");
            }

            if (customIdentAttributes == null)
            {
                throw new ArgumentNullException("customIdentAttributes");
            }

            // Only FDT 1.x DTMs get these custom attributes; for any other major version the
            // method returns without adding anything. The four values added here are keyed by the
            // same NameId keys that GetDtmDeviceIdentifications looks up through
            // GetCustomIdentValue.
            if (dtmDeviceIdentification.DeviceType.FdtVersion.Major == 1)
            {
                // The same decoder feeds the manufacturer, software revision and type id getters
                // below, each reading a different named group of the match.
                Match m = ProtocolHandlerCommon.DecodeProprietaryMehtDeviceInformation(dtmDeviceIdentification.DeviceType.DeviceTypeInformation);

                CustomIdentValue customIdentValue;

                // A device type name entry is added in both branches: the decoded "description"
                // group when the device type information decodes, otherwise the DTM's plain device
                // type name.
                if (m.Success)
                {
                    customIdentValue = new CustomIdentValue(ProtocolSpecificNameIdDeviceTypeName.ToString(), m.Groups["description"].Value, NameIdDeviceTypeName);
                    // The attribute is created by the host's wrapper factory, reached through the
                    // identification's own wrapper factory, so the identification must already be
                    // tied to a host.
                    customIdentAttributes.Add(dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(customIdentValue));
                }
                else
                {
                    customIdentValue = new CustomIdentValue(ProtocolSpecificNameIdDeviceTypeName.ToString(), dtmDeviceIdentification.DeviceType.Name, NameIdDeviceTypeName);
                    customIdentAttributes.Add(dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(customIdentValue));
                }

                // Unlike the device type name, these three values do not depend on the decode
                // result; they come straight from the vendor, the bus protocol id and the bus
                // protocol of the DTM.
                customIdentValue = new CustomIdentValue(ProtocolSpecificNameIdManufacturerName.ToString(), dtmDeviceIdentification.DeviceType.Vendor.Name, NameIdManufacturerName);
                customIdentAttributes.Add(dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(customIdentValue));

                customIdentValue = new CustomIdentValue(ProtocolSpecificNameIdBusProtocolId.ToString(), dtmDeviceIdentification.BusProtocolId, NameIdBusProtocolId);
                customIdentAttributes.Add(dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(customIdentValue));

                customIdentValue = new CustomIdentValue(ProtocolSpecificNameIdBusProtocolName.ToString(), dtmDeviceIdentification.BusProtocol.Value, NameIdBusProtocolName);
                customIdentAttributes.Add(dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(customIdentValue));
            }
        }

        /// <summary>
        /// Parses the XML text of a proprietary SFG500 scan into one scan identification entry per
        /// EHSFG5xxDevice element directly under the TopologyScan root. A null result or an empty
        /// response gives an empty collection. If parsing or filling fails, the error is shown to
        /// the user and the entries collected before the failure are returned, which is none if the
        /// XML could not be loaded.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "OK here.")]
        public override Collection<IScanIdentificationInfo> CreateProprietaryScanIdentifications(IProprietaryScanHandlerData proprietaryScanResult)
        {
            // The collection is created first so every exit path, including the catch block,
            // returns the same instance.
            Collection<IScanIdentificationInfo> scanIdentificationInfos = new Collection<IScanIdentificationInfo>();
            if ((proprietaryScanResult == null) || string.IsNullOrEmpty(proprietaryScanResult.ScanResponse))
            {
                return scanIdentificationInfos;
            }

            // Parse scan result.
            try
            {
                // XPathDocument loads the whole response at once, so malformed XML throws here and
                // lands in the catch block below.
                using (StringReader sr = new StringReader(proprietaryScanResult.ScanResponse))
                {
                    // DTD content is ignored and no resolver is set, so the reader does not fetch
                    // external entities or schemas while loading the response.
                    XmlReaderSettings readerSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
                    using (XmlReader xmlReader = XmlReader.Create(sr, readerSettings))
                    {
                        XPathDocument xpathDocument = new XPathDocument(xmlReader);
                        XPathNavigator navi = xpathDocument.CreateNavigator();
                        // Without a name table no namespace manager can be built, so the empty
                        // collection is returned.
                        if (navi.NameTable == null)
                        {
                            return scanIdentificationInfos;
                        }

                        // The prefixes map to x-schema namespace URIs. The element names in the
                        // query only match when the response uses exactly these URIs; with any
                        // other namespace the selection is empty and no entries are produced.
                        XmlNamespaceManager namespaceManager = new XmlNamespaceManager(navi.NameTable);
                        namespaceManager.AddNamespace("default", "x-schema:DTMTopologyScanSchema.xml");
                        namespaceManager.AddNamespace("ds", "x-schema:DTMEHSFG5xxDeviceSchema.xml");
                        namespaceManager.AddNamespace("dtminfo", "x-schema:DTMInformationSchema.xml");
                        namespaceManager.AddNamespace("fdt", "x-schema:FDTDataTypesSchema.xml");

                        // Only EHSFG5xxDevice children of the root TopologyScan element are
                        // selected; devices nested deeper are not reached by this relative path.
                        XPathNodeIterator nodeIterator = navi.Select("default:TopologyScan/ds:EHSFG5xxDevice", namespaceManager);

                        // Current is only positioned after a successful MoveNext, so the iterator
                        // is advanced before each use. The node becomes null once the iterator is
                        // exhausted, which ends the loop.
                        XPathNavigator node = nodeIterator.MoveNext() ? nodeIterator.Current : null;
                        while (node != null)
                        {
                            // Each entry gets the host, the fixed "SFG5xx" label, this handler's
                            // protocol id and the full scan response, so all devices from one
                            // response share the same raw text.
                            ProprietaryScanIdentificationInfo scanIdentificationInfo = new ProprietaryScanIdentificationInfo(proprietaryScanResult.Host, "SFG5xx", ProtocolId, proprietaryScanResult.ScanResponse);

                            // The entry is filled before it is added, so an exception while
                            // filling leaves that item out of the returned collection.
                            ProcessProprietaryScanItem(scanIdentificationInfo, node, namespaceManager, proprietaryScanResult.Host);

                            scanIdentificationInfos.Add(scanIdentificationInfo);

                            node = nodeIterator.MoveNext() ? nodeIterator.Current : null;
                        }

                        return scanIdentificationInfos;
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Any exception, including XML errors, becomes a message for the user instead of
                // being rethrown. proprietaryScanResult is not null here because the null case
                // returned before the try.
                string errorMessage = ExceptionHelper.BuildExceptionMessage(Properties.Resources.InvalidScanResponseFromDtm, ex);
                proprietaryScanResult.Host.UserInterface.DisplayMessage(errorMessage, Fdt.Properties.Resources.ScanCommandName, MessageButton.OK, MessageType.Error, DefaultMessageButton.DefaultButton1);
                // Entries added before the failure are still returned to the caller.
                return scanIdentificationInfos;
            }
        }

        /// <summary>
        /// Determines the "quality level" (as defined within FDT specification) on base of given Dtm Device Type and (HHT) scan result information.
        /// </summary>
        /// <param name="dtmDeviceType">Dtm Device Type to be compared with scan result.</param>
        /// <param name="physicalIdentificationItems">Identification items gathered during host scan operation.</param>
        /// <param name="details">See <see cref="IProtocolHandler.DetermineQualityLevel"/>.</param>
        /// <returns>Value in range 1..8</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "OK here.")]
        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1126:PrefixCallsCorrectly", Justification = "Reviewed. Suppression is OK here.")]
        public override int DetermineQualityLevel(IDtmDeviceTypeInfo dtmDeviceType, ReadOnlyCollection<IDeviceIdentificationItem> physicalIdentificationItems, StringBuilder details)
        {
            // Refer to FDT specification Chapt. 7.3.2 for details.
            if (dtmDeviceType == null)
            {
                // A missing device type is a caller error and throws, whereas missing hardware
                // data is a normal case and only yields 8.
                throw new ArgumentNullException("dtmDeviceType");
            }

            // The checks run in a fixed order and the first failing one decides the result. The
            // details text therefore grows by one fragment per passed step and ends with the
            // chosen quality. For example, an enabled, non-placeholder DTM whose bus protocol id,
            // type id and manufacturer all match reaches the revision comparison further down.
            if (physicalIdentificationItems == null)
            {
                if (details != null)
                {
                    details.Append("Hardware information not available => Quality 8.");
                }

                return 8;
            }

            if (details != null)
            {
                details.Append("Hardware information available -> ");
            }

            // A disabled device type is ranked 7 before any identification value is compared.
            if (!dtmDeviceType.Enabled)
            {
                if (details != null)
                {
                    details.Append("Device type disabled => Quality 7.");
                }

                return 7;
            }

            // SMART RECOGNITION for FDT 1.2 only (reduce or deactivate this method for FDT 2.0)
            if (!ProtocolHandlerCommon.IsCustomIdentificationMatching(NameIdBusProtocolId, dtmDeviceType, physicalIdentificationItems))
            {
                // Reached when the DTM's bus protocol id custom value does not match the scanned
                // bus protocol id entry, which ProcessProprietaryScanItem fills with this
                // handler's protocol id.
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

            // Placeholder DTMs stop at 5 once the bus protocol fits, without looking at type id,
            // manufacturer or revision.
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

            // SMART RECOGNITION for FDT 1.2 only (reduce or deactivate this method for FDT 2.0)
            if (!ProtocolHandlerCommon.IsIdTypeIdMatching(dtmDeviceType, physicalIdentificationItems) || !ProtocolHandlerCommon.IsIdManufacturerMatching(dtmDeviceType, physicalIdentificationItems))
            {
                if (details != null)
                {
                    details.Append("IdTypeId or IdManufacturer do not match -> ");
                }

                // A type id or manufacturer mismatch can still rank 3 when the DTM is generic and
                // its profile revision entry matches. Every other path through this block ends at
                // 6.
                if (ProtocolHandlerCommon.IsGeneric(dtmDeviceType))
                {
                    if (details != null)
                    {
                        details.Append("DTM is generic -> ");
                    }

                    if (ProtocolHandlerCommon.IsCustomIdentificationMatching(NameIdProfileRevision, dtmDeviceType, physicalIdentificationItems))
                    {
                        if (details != null)
                        {
                            details.Append("IdProfileRevision is matching => Quality 3.");
                        }

                        return 3;
                    }

                    if (details != null)
                    {
                        details.Append("IdProfileRevision does not match => Quality 6.");
                    }
                }
                else
                {
                    if (details != null)
                    {
                        details.Append("DTM is not generic => Quality 6.");
                    }
                }

                // Both the non-generic case and the generic case with a profile revision mismatch
                // fall through to this return.
                return 6;
            }

            // SMART RECOGNITION for FDT 1.2 only (reduce or deactivate this method for FDT 2.0)
            if (!ProtocolHandlerCommon.IsIdTypeIdMatching(dtmDeviceType, physicalIdentificationItems) || !ProtocolHandlerCommon.IsIdManufacturerMatching(dtmDeviceType, physicalIdentificationItems))
            {
                if (details != null)
                {
                    details.Append("IdTypeId or IdManufacturer do not match => Quality 6.");
                }

                return 6;
            }

            if (details != null)
            {
                details.Append("IdTypeId and IdManufacturer do match -> ");
            }

            // -1 marks a revision part that was not found or could not be parsed; any -1 among the
            // four values ends the method with 6 below.
            int scanSoftwareRevisionMajor = -1;
            int scanSoftwareRevisionMinor = -1;
            int dtmSoftwareRevisionMajor = -1;
            int dtmSoftwareRevisionMinor = -1;

            // Scanned information.
            IEnumerable<IDeviceIdentificationItem> deviceIdentificationItems = physicalIdentificationItems.Where(physicalIdentificationItem => physicalIdentificationItem.Id == NameIdSoftwareRevision);

            // ReSharper disable once PossibleUnintendedLinqUsage.Criteria
            IDeviceIdentificationItem physicalIdentificationItem2 = deviceIdentificationItems.FirstOrDefault();
            // Only the first scanned software revision item is used; a missing or empty value
            // leaves both scan parts at -1.
            if ((physicalIdentificationItem2 != null) && !string.IsNullOrEmpty(physicalIdentificationItem2.Value))
            {
                string softwareRevision = physicalIdentificationItem2.Value;

                // The pattern takes two digit runs separated by one character; for example "2.10"
                // gives major 2 and minor 10, and "V1.05" gives 1 and 5 once parsed as integers.
                Regex re = new Regex(@"(?<major>\d+).(?<minor>\d+)");
                Match softwareRevisionsMatch = re.Match(softwareRevision);
                if (softwareRevisionsMatch.Success)
                {
                    // The groups hold digits only, so TryParse fails only on numbers too large for
                    // int. It then leaves 0, which is why the part is set back to -1 explicitly.
                    if (!int.TryParse(softwareRevisionsMatch.Groups["major"].Value, out scanSoftwareRevisionMajor))
                    {
                        scanSoftwareRevisionMajor = -1;
                    }

                    if (!int.TryParse(softwareRevisionsMatch.Groups["minor"].Value, out scanSoftwareRevisionMinor))
                    {
                        scanSoftwareRevisionMinor = -1;
                    }
                }
            }

            // Dtm information.
            if ((dtmDeviceType.DeviceIdentifications != null) && (dtmDeviceType.DeviceIdentifications.Count > 0))
            {
                // Only the first identification of the DTM device type is consulted; a null list,
                // an empty list or an empty revision leaves both DTM parts at -1.
                if ((dtmDeviceType.DeviceIdentifications[0].SoftwareRevision != null) && !string.IsNullOrEmpty(dtmDeviceType.DeviceIdentifications[0].SoftwareRevision.Value))
                {
                    string softwareRevision = dtmDeviceType.DeviceIdentifications[0].SoftwareRevision.Value;

                    // The DTM revision is parsed with the same pattern as the scanned one, so both
                    // sides are split the same way before comparing.
                    Regex re = new Regex(@"(?<major>\d+).(?<minor>\d+)");
                    Match softwareRevisionsMatch = re.Match(softwareRevision);
                    if (softwareRevisionsMatch.Success)
                    {
                        if (!int.TryParse(softwareRevisionsMatch.Groups["major"].Value, out dtmSoftwareRevisionMajor))
                        {
                            dtmSoftwareRevisionMajor = -1;
                        }

                        if (!int.TryParse(softwareRevisionsMatch.Groups["minor"].Value, out dtmSoftwareRevisionMinor))
                        {
                            dtmSoftwareRevisionMinor = -1;
                        }
                    }
                }
            }

            // Both sides need a major and a minor part. For example, a scanned "3" with no second
            // digit group fails the pattern and gives 6 here.
            if ((dtmSoftwareRevisionMajor == -1) || (dtmSoftwareRevisionMinor == -1) || (scanSoftwareRevisionMajor == -1) || (scanSoftwareRevisionMinor == -1))
            {
                if (details != null)
                {
                    details.Append("Software revisions not complete => Quality 6.");
                }

                return 6;
            }

            // Revisions compare numerically, not as text: DTM 3.0 against scan 2.9 gives 1, and
            // DTM 2.9 against scan 3.0 gives 6.
            if (dtmSoftwareRevisionMajor > scanSoftwareRevisionMajor)
            {
                if (details != null)
                {
                    details.Append("dtmSoftwareRevisionMajor > scanSoftwareRevisionMajor => Quality 1.");
                }

                return 1;
            }

            if (dtmSoftwareRevisionMajor < scanSoftwareRevisionMajor)
            {
                if (details != null)
                {
                    details.Append("dtmSoftwareRevisionMajor < scanSoftwareRevisionMajor => Quality 6.");
                }

                return 6;
            }

            if (details != null)
            {
                details.Append("dtmSoftwareRevisionMajor == scanSoftwareRevisionMajor -> ");
            }

            // With equal majors the minor decides. DTM 2.12 against scan 2.10 gives 1, and equal
            // revisions also give 1. DTM 2.3 against scan 2.10 gives 2 because 3 is less than 10.
            if (dtmSoftwareRevisionMinor >= scanSoftwareRevisionMinor)
            {
                if (details != null)
                {
                    details.Append("dtmSoftwareRevisionMinor >= scanSoftwareRevisionMinor => Quality 1.");
                }

                return 1;
            }

            if (details != null)
            {
                details.Append("dtmSoftwareRevisionMinor < scanSoftwareRevisionMinor => Quality 2.");
            }

            // Only this case returns 2: same major, with the DTM minor below the scanned minor.
            return 2;
        }

        /// <summary>
        /// Gets the DTM device identification IdBusProtocol.
        /// </summary>
        /// <param name="dtmDeviceIdentification">The DTM device identification.</param>
        /// <returns>IIdentAttribute.</returns>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="dtmDeviceIdentification"/> is <see langword="null"/>.</exception>
        public override IIdentAttributeItem GetDeviceIdentificationIdBusProtocol(IDtmDeviceIdentification dtmDeviceIdentification)
        {
            // The argument is checked before its device type is read, so a null identification
            // throws rather than returning null.
            if (dtmDeviceIdentification == null)
            {
                throw new ArgumentNullException("dtmDeviceIdentification");
            }

            // FDT 1.x DTM
            if (dtmDeviceIdentification.DeviceType.FdtVersion.Major == 1)
            {
                // See "SFG5xx_DTM_FDT_V12.doc" for details.
                CustomIdentValue customIdentValue = new CustomIdentValue(ProtocolSpecificNameIdBusProtocol.ToString(), "SFG5xx", NameIdBusProtocol);
                // For FDT 1.x DTMs the bus protocol is the fixed "SFG5xx" label, the same text
                // ProcessProprietaryScanItem writes for every scanned device.
                return dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(customIdentValue);
            }

            // Any FDT major version other than 1 yields null.
            return null;
        }

        /// <summary>
        /// Gets the DTM device identification IdManufacturer.
        /// </summary>
        /// <param name="dtmDeviceIdentification">The DTM device identification.</param>
        /// <returns>
        /// IIdentAttributeItem.
        /// </returns>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="dtmDeviceIdentification"/> is <see langword="null"/>.</exception>
        public override IIdentAttributeItem GetDeviceIdentificationIdManufacturer(IDtmDeviceIdentification dtmDeviceIdentification)
        {
            if (dtmDeviceIdentification == null)
            {
                throw new ArgumentNullException("dtmDeviceIdentification");
            }

            // FDT 1.x DTM
            if (dtmDeviceIdentification.DeviceType.FdtVersion.Major == 1)
            {
                // The manufacturer comes from the "manufacturer" group of the decoded device type
                // information.
                Match m = ProtocolHandlerCommon.DecodeProprietaryMehtDeviceInformation(dtmDeviceIdentification.DeviceType.DeviceTypeInformation);
                if (m.Success)
                {
                    CustomIdentValue customIdentValue = new CustomIdentValue(ProtocolSpecificNameIdManufacturer.ToString(), m.Groups["manufacturer"].Value, NameIdManufacturer);
                    return dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(customIdentValue);
                }
            }

            // Null is returned both for FDT versions other than 1.x and for FDT 1.x device type
            // information that does not decode.
            return null;
        }

        /// <summary>
        /// Gets the DTM device identification IdSoftwareRevision.
        /// </summary>
        /// <param name="dtmDeviceIdentification">The DTM device identification.</param>
        /// <returns>
        /// IIdentAttribute.
        /// </returns>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="dtmDeviceIdentification"/> is <see langword="null"/>.</exception>
        public override IIdentAttributeItem GetDeviceIdentificationIdSoftwareRevision(IDtmDeviceIdentification dtmDeviceIdentification)
        {
            if (dtmDeviceIdentification == null)
            {
                throw new ArgumentNullException("dtmDeviceIdentification");
            }

            // FDT 1.x DTM
            if (dtmDeviceIdentification.DeviceType.FdtVersion.Major == 1)
            {
                Match m = ProtocolHandlerCommon.DecodeProprietaryMehtDeviceInformation(dtmDeviceIdentification.DeviceType.DeviceTypeInformation);
                if (m.Success)
                {
                    // The software revision is the "deviceRevLevel" group of the same decode; a
                    // failed decode or another FDT major version gives null.
                    CustomIdentValue customIdentValue = new CustomIdentValue(ProtocolSpecificNameIdSoftwareRevision.ToString(), m.Groups["deviceRevLevel"].Value, NameIdSoftwareRevision);
                    return dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(customIdentValue);
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the DTM device identification IdTypeId.
        /// </summary>
        /// <param name="dtmDeviceIdentification">The DTM device identification.</param>
        /// <returns>
        /// IIdentAttribute.
        /// </returns>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="dtmDeviceIdentification"/> is <see langword="null"/>.</exception>
        public override IIdentAttributeItem GetDeviceIdentificationIdTypeId(IDtmDeviceIdentification dtmDeviceIdentification)
        {
            if (dtmDeviceIdentification == null)
            {
                throw new ArgumentNullException("dtmDeviceIdentification");
            }

            // FDT 1.x DTM
            if (dtmDeviceIdentification.DeviceType.FdtVersion.Major == 1)
            {
                Match m = ProtocolHandlerCommon.DecodeProprietaryMehtDeviceInformation(dtmDeviceIdentification.DeviceType.DeviceTypeInformation);
                if (m.Success)
                {
                    // The type id is the "deviceTypeId" group; as with the other getters, null is
                    // returned when the decode fails or the DTM is not FDT 1.x.
                    CustomIdentValue customIdentValue = new CustomIdentValue(ProtocolSpecificNameIdTypeId.ToString(), m.Groups["deviceTypeId"].Value, NameIdTypeId);
                    return dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(customIdentValue);
                }
            }

            return null;
        }

        /// <summary>
        /// Builds the identification list shown for a DTM device: eight fixed entries in a set
        /// order, followed by any custom attributes whose name is not already present. A null
        /// identification still yields the eight entries with null attributes. The exception is the
        /// bus protocol id entry, which then holds this handler's protocol id.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1126:PrefixCallsCorrectly", Justification = "Reviewed. Suppression is OK here.")]
        public override ReadOnlyCollection<IDeviceIdentificationItem> GetDtmDeviceIdentifications(IDtmDeviceIdentification deviceIdentification)
        {
            Collection<IDeviceIdentificationItem> deviceIdentificationItems = new Collection<IDeviceIdentificationItem>();

            IIdentAttributeItem identAttributeItem;

            // SoftwareRevision;
            identAttributeItem = deviceIdentification != null ? deviceIdentification.SoftwareRevision : null;
            // Each entry pairs the NameId key used for matching with the translatable display name
            // and the attribute read from the identification.
            DeviceIdentificationItem deviceIdentificationItem = new DeviceIdentificationItem(NameIdSoftwareRevision, ProtocolSpecificNameIdSoftwareRevision, identAttributeItem);
            deviceIdentificationItems.Add(deviceIdentificationItem);

            // DeviceTypeName;
            identAttributeItem = deviceIdentification != null ? deviceIdentification.GetCustomIdentValue(NameIdDeviceTypeName) : null;
            // Device type name, manufacturer name, bus protocol id and bus protocol name are
            // custom values, so they are looked up by key rather than read from a fixed property.
            deviceIdentificationItem = new DeviceIdentificationItem(NameIdDeviceTypeName, ProtocolSpecificNameIdDeviceTypeName, identAttributeItem);
            deviceIdentificationItems.Add(deviceIdentificationItem);

            // TypeId;
            identAttributeItem = deviceIdentification != null ? deviceIdentification.DeviceTypeId : null;
            deviceIdentificationItem = new DeviceIdentificationItem(NameIdTypeId, ProtocolSpecificNameIdTypeId, identAttributeItem);
            deviceIdentificationItems.Add(deviceIdentificationItem);

            // ManufacturerName;
            identAttributeItem = deviceIdentification != null ? deviceIdentification.GetCustomIdentValue(NameIdManufacturerName) : null;
            deviceIdentificationItem = new DeviceIdentificationItem(NameIdManufacturerName, ProtocolSpecificNameIdManufacturerName, identAttributeItem);
            deviceIdentificationItems.Add(deviceIdentificationItem);

            // Manufacturer;
            identAttributeItem = deviceIdentification != null ? deviceIdentification.ManufacturerId : null;
            deviceIdentificationItem = new DeviceIdentificationItem(NameIdManufacturer, ProtocolSpecificNameIdManufacturer, identAttributeItem);
            deviceIdentificationItems.Add(deviceIdentificationItem);

            // BusProtocol;
            identAttributeItem = deviceIdentification != null ? deviceIdentification.BusProtocol : null;
            deviceIdentificationItem = new DeviceIdentificationItem(NameIdBusProtocol, ProtocolSpecificNameIdBusProtocol, identAttributeItem);
            deviceIdentificationItems.Add(deviceIdentificationItem);

            // BusProtocolId;
            identAttributeItem = deviceIdentification != null ? deviceIdentification.GetCustomIdentValue(NameIdBusProtocolId) : new IdentAttributeItem2(ProtocolSpecificNameIdBusProtocolId.ToString(), new DeviceScanValue(ProtocolSpecificNameIdBusProtocolId.ToString(), ProtocolId));
            // With no identification, the bus protocol id entry is built from the protocol id, so
            // even an empty list names the protocol it belongs to.
            deviceIdentificationItem = new DeviceIdentificationItem(NameIdBusProtocolId, ProtocolSpecificNameIdBusProtocolId, identAttributeItem);
            deviceIdentificationItems.Add(deviceIdentificationItem);

            // BusProtocolName;
            identAttributeItem = deviceIdentification != null ? deviceIdentification.GetCustomIdentValue(NameIdBusProtocolName) : null;
            deviceIdentificationItem = new DeviceIdentificationItem(NameIdBusProtocolName, ProtocolSpecificNameIdBusProtocolName, identAttributeItem);
            deviceIdentificationItems.Add(deviceIdentificationItem);

            if (deviceIdentification != null)
            {
                // Custom attributes are appended in their own order after the fixed entries. An
                // attribute is skipped when its name equals an id already in the list, including
                // one added earlier in this loop, so the first occurrence wins.
                foreach (IIdentAttributeItem item in deviceIdentification.CustomIdentAttributes)
                {
                    // ReSharper disable once AccessToModifiedClosure
                    if (deviceIdentificationItems.All(identificationItem => identificationItem.Id != item.Name))
                    {
                        // ReSharper disable once AccessToModifiedClosure
                        deviceIdentificationItem = new DeviceIdentificationItem(item.Name, item.ProtocolSpecificName, item);
                        deviceIdentificationItems.Add(deviceIdentificationItem);
                    }
                }
            }

            // The list is returned wrapped in a read-only collection.
            return new ReadOnlyCollection<IDeviceIdentificationItem>(deviceIdentificationItems);
        }

        /// <summary>
        /// Builds the identification list for a scanned device as thirteen entries in a fixed
        /// order. Fixed slots such as IdDeviceTag and IdSerialNumber are read directly, and the
        /// custom values are looked up under the NameId keys used by ProcessProprietaryScanItem. A
        /// null scan info gives the same thirteen entries with null attributes.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1126:PrefixCallsCorrectly", Justification = "Reviewed. Suppression is OK here.")]
        public override ReadOnlyCollection<IDeviceIdentificationItem> GetPhysicalDeviceIdentifications(IScanIdentificationInfo scanIdentificationInfo)
        {
            Collection<IDeviceIdentificationItem> deviceIdentificationItems = new Collection<IDeviceIdentificationItem>();

            IIdentAttributeItem identAttributeItem;

            // IdDeviceTag;
            identAttributeItem = scanIdentificationInfo != null ? scanIdentificationInfo.IdDeviceTag : null;
            // The device tag is the only entry built with the extra "-" argument.
            DeviceIdentificationItem deviceIdentificationItem = new DeviceIdentificationItem(NameIdDeviceTag, ProtocolSpecificNameIdDeviceTag, identAttributeItem, "-");
            deviceIdentificationItems.Add(deviceIdentificationItem);

            // IdSerialNumber;
            identAttributeItem = scanIdentificationInfo != null ? scanIdentificationInfo.IdSerialNumber : null;
            deviceIdentificationItem = new DeviceIdentificationItem(NameIdSerialNumber, ProtocolSpecificNameIdSerialNumber, identAttributeItem);
            deviceIdentificationItems.Add(deviceIdentificationItem);

            // IdSoftwareRevision;
            identAttributeItem = scanIdentificationInfo != null ? scanIdentificationInfo.IdSoftwareRevision : null;
            // This entry carries the dtmInterfaceVersion text, which DetermineQualityLevel finds
            // by the software revision key and splits into major and minor numbers.
            deviceIdentificationItem = new DeviceIdentificationItem(NameIdSoftwareRevision, ProtocolSpecificNameIdSoftwareRevision, identAttributeItem);
            deviceIdentificationItems.Add(deviceIdentificationItem);

            // IdDeviceTypeName;
            identAttributeItem = scanIdentificationInfo != null ? scanIdentificationInfo.GetCustomIdentValue(NameIdDeviceTypeName) : null;
            deviceIdentificationItem = new DeviceIdentificationItem(NameIdDeviceTypeName, ProtocolSpecificNameIdDeviceTypeName, identAttributeItem);
            deviceIdentificationItems.Add(deviceIdentificationItem);

            // IdType;
            identAttributeItem = scanIdentificationInfo != null ? scanIdentificationInfo.IdType : null;
            // The scanned IdType slot is listed under the type id key, the same key
            // GetDtmDeviceIdentifications uses for the DTM's DeviceTypeId, so both lists line up
            // by id.
            deviceIdentificationItem = new DeviceIdentificationItem(NameIdTypeId, ProtocolSpecificNameIdTypeId, identAttributeItem);
            deviceIdentificationItems.Add(deviceIdentificationItem);

            // IdManufacturerName;
            identAttributeItem = scanIdentificationInfo != null ? scanIdentificationInfo.GetCustomIdentValue(NameIdManufacturerName) : null;
            deviceIdentificationItem = new DeviceIdentificationItem(NameIdManufacturerName, ProtocolSpecificNameIdManufacturerName, identAttributeItem);
            deviceIdentificationItems.Add(deviceIdentificationItem);

            // IdManufacturer;
            identAttributeItem = scanIdentificationInfo != null ? scanIdentificationInfo.IdManufacturer : null;
            deviceIdentificationItem = new DeviceIdentificationItem(NameIdManufacturer, ProtocolSpecificNameIdManufacturer, identAttributeItem);
            deviceIdentificationItems.Add(deviceIdentificationItem);

            // IdBusProtocol;
            identAttributeItem = scanIdentificationInfo != null ? scanIdentificationInfo.IdBusProtocol : null;
            deviceIdentificationItem = new DeviceIdentificationItem(NameIdBusProtocol, ProtocolSpecificNameIdBusProtocol, identAttributeItem);
            deviceIdentificationItems.Add(deviceIdentificationItem);

            // IdBusProtocolId;
            identAttributeItem = scanIdentificationInfo != null ? scanIdentificationInfo.GetCustomIdentValue(NameIdBusProtocolId) : null;
            // Unlike GetDtmDeviceIdentifications, no protocol id is substituted here when the scan
            // info is missing; the attribute stays null.
            deviceIdentificationItem = new DeviceIdentificationItem(NameIdBusProtocolId, ProtocolSpecificNameIdBusProtocolId, identAttributeItem);
            deviceIdentificationItems.Add(deviceIdentificationItem);

            // IdBusProtocolName;
            identAttributeItem = scanIdentificationInfo != null ? scanIdentificationInfo.GetCustomIdentValue(NameIdBusProtocolName) : null;
            deviceIdentificationItem = new DeviceIdentificationItem(NameIdBusProtocolName, ProtocolSpecificNameIdBusProtocolName, identAttributeItem);
            deviceIdentificationItems.Add(deviceIdentificationItem);

            // IdAddress;
            identAttributeItem = scanIdentificationInfo != null ? scanIdentificationInfo.IdAddress : null;
            // IdAddress holds the sfgAddress attribute, while the IP address is kept separately as
            // a custom value in the next entry.
            deviceIdentificationItem = new DeviceIdentificationItem(NameIdAddress, ProtocolSpecificNameIdAddress, identAttributeItem);
            deviceIdentificationItems.Add(deviceIdentificationItem);

            // IdIpAddress;
            identAttributeItem = scanIdentificationInfo != null ? scanIdentificationInfo.GetCustomIdentValue(NameIdIpAddress) : null;
            deviceIdentificationItem = new DeviceIdentificationItem(NameIdIpAddress, ProtocolSpecificNameIdIpAddress, identAttributeItem);
            deviceIdentificationItems.Add(deviceIdentificationItem);

            // IdIdentifier;
            identAttributeItem = scanIdentificationInfo != null ? scanIdentificationInfo.GetCustomIdentValue(NameIdIdentifier) : null;
            deviceIdentificationItem = new DeviceIdentificationItem(NameIdIdentifier, ProtocolSpecificNameIdIdentifier, identAttributeItem);
            deviceIdentificationItems.Add(deviceIdentificationItem);

            return new ReadOnlyCollection<IDeviceIdentificationItem>(deviceIdentificationItems);
        }

        /// <summary>
        /// Ignores the given scan info and always returns an empty read-only list.
        /// </summary>
        public override ReadOnlyCollection<IDeviceIdentificationItem> GetPhysicalDeviceIdentifications(DeviceScanInfo deviceScanInfo)
        {
            Collection<IDeviceIdentificationItem> deviceIdentificationItems = new Collection<IDeviceIdentificationItem>();

            return new ReadOnlyCollection<IDeviceIdentificationItem>(deviceIdentificationItems);
        }

        /// <summary>
        /// Leaves the scan identification info unchanged and reports nothing through reportError.
        /// </summary>
        public override void UpdateScanIdentificationInfo(IFdtNetworkTopologyNodeCommChannel networkTopologyNodeCommChannel, IScanIdentificationInfo scanIdentificationInfo, IReportError reportError)
        {
            // Nothing to do here.
        }

        /// <summary>
        /// Copies the attributes of one EHSFG5xxDevice element into a scan identification entry.
        /// Fixed slots get their display name in every case, but get a value only when the
        /// attribute exists; otherwise they keep whatever value they already had. Custom values are
        /// always appended to IdValues, with an empty string for a missing attribute. Attribute
        /// names are unprefixed, so they match attributes in no namespace.
        /// </summary>
        private void ProcessProprietaryScanItem(ProprietaryScanIdentificationInfo scanIdentificationInfo, XPathNavigator sfg500Device, XmlNamespaceManager namespaceManager, IFdtContainerHost host)
        {
            scanIdentificationInfo.IdManufacturer.ProtocolSpecificName = ProtocolSpecificNameIdManufacturer;
            // SelectSingleNode returns null when the attribute is absent, and that is the only
            // case where the slot value is left untouched.
            XPathNavigator subnavi = sfg500Device.SelectSingleNode("@manufacturerId", namespaceManager);
            if (subnavi != null)
            {
                scanIdentificationInfo.IdManufacturer.Value = subnavi.Value;
            }

            // value is reset to empty before each optional custom attribute, so a missing
            // attribute never carries over the previous attribute's text.
            string value = string.Empty;
            subnavi = sfg500Device.SelectSingleNode("@manufacturerName", namespaceManager);
            if (subnavi != null)
            {
                value = subnavi.Value;
            }

            CustomIdentValue customIdentValue = new CustomIdentValue(ProtocolSpecificNameIdManufacturerName.ToString(), value, NameIdManufacturerName);
            // Custom values are wrapped with the host handed down from the scan result and stored
            // under the manufacturer name key.
            scanIdentificationInfo.IdValues.Add(new IdentAttributeItem(host, customIdentValue));

            scanIdentificationInfo.IdType.ProtocolSpecificName = ProtocolSpecificNameIdTypeId;
            // deviceTypeId fills the IdType slot, which GetPhysicalDeviceIdentifications lists
            // under the type id key for matching against the DTM.
            subnavi = sfg500Device.SelectSingleNode("@deviceTypeId", namespaceManager);
            if (subnavi != null)
            {
                scanIdentificationInfo.IdType.Value = subnavi.Value;
            }

            value = string.Empty;
            subnavi = sfg500Device.SelectSingleNode("@deviceTypeName", namespaceManager);
            if (subnavi != null)
            {
                value = subnavi.Value;
            }

            // The device type name is appended even when the attribute is missing, so the entry
            // always exists, possibly with empty text.
            customIdentValue = new CustomIdentValue(ProtocolSpecificNameIdDeviceTypeName.ToString(), value, NameIdDeviceTypeName);
            scanIdentificationInfo.IdValues.Add(new IdentAttributeItem(host, customIdentValue));

            scanIdentificationInfo.IdSoftwareRevision.ProtocolSpecificName = ProtocolSpecificNameIdSoftwareRevision;
            // The software revision is taken from the dtmInterfaceVersion attribute. A value like
            // "1.02" later compares as major 1 and minor 2 in DetermineQualityLevel.
            subnavi = sfg500Device.SelectSingleNode("@dtmInterfaceVersion", namespaceManager);
            if (subnavi != null)
            {
                scanIdentificationInfo.IdSoftwareRevision.Value = subnavi.Value;
            }

            scanIdentificationInfo.IdAddress.ProtocolSpecificName = ProtocolSpecificNameIdAddress;
            // sfgAddress fills the generic address slot.
            subnavi = sfg500Device.SelectSingleNode("@sfgAddress", namespaceManager);
            if (subnavi != null)
            {
                scanIdentificationInfo.IdAddress.Value = subnavi.Value;
            }

            scanIdentificationInfo.IdDeviceTag.ProtocolSpecificName = ProtocolSpecificNameIdDeviceTag;
            // sfgTag fills the device tag slot, the first entry of the physical identification
            // list.
            subnavi = sfg500Device.SelectSingleNode("@sfgTag", namespaceManager);
            if (subnavi != null)
            {
                scanIdentificationInfo.IdDeviceTag.Value = subnavi.Value;
            }

            value = string.Empty;
            subnavi = sfg500Device.SelectSingleNode("@ipAddress", namespaceManager);
            if (subnavi != null)
            {
                value = subnavi.Value;
            }

            // The IP address is a custom value rather than a fixed slot, so it is appended with
            // empty text when the attribute is missing.
            customIdentValue = new CustomIdentValue(ProtocolSpecificNameIdIpAddress.ToString(), value, NameIdIpAddress);
            scanIdentificationInfo.IdValues.Add(new IdentAttributeItem(host, customIdentValue));

            scanIdentificationInfo.IdSerialNumber.ProtocolSpecificName = ProtocolSpecificNameIdSerialNumber;
            // serialNumber fills the serial number slot and is left unchanged when the attribute
            // is absent.
            subnavi = sfg500Device.SelectSingleNode("@serialNumber", namespaceManager);
            if (subnavi != null)
            {
                scanIdentificationInfo.IdSerialNumber.Value = subnavi.Value;
            }

            value = string.Empty;
            subnavi = sfg500Device.SelectSingleNode("@identifier", namespaceManager);
            if (subnavi != null)
            {
                value = subnavi.Value;
            }

            // The identifier is appended under its own key and follows the same empty-text rule as
            // the other custom values.
            customIdentValue = new CustomIdentValue(ProtocolSpecificNameIdIdentifier.ToString(), value, NameIdIdentifier);
            scanIdentificationInfo.IdValues.Add(new IdentAttributeItem(host, customIdentValue));

            scanIdentificationInfo.IdBusProtocol.ProtocolSpecificName = ProtocolSpecificNameIdBusProtocol;
            // The bus protocol is not read from the XML: every scanned device is labelled
            // "SFG5xx", matching GetDeviceIdentificationIdBusProtocol for FDT 1.x DTMs.
            scanIdentificationInfo.IdBusProtocol.Value = "SFG5xx";

            customIdentValue = new CustomIdentValue(ProtocolSpecificNameIdBusProtocolName.ToString(), "SFG5xx", NameIdBusProtocolName);
            scanIdentificationInfo.IdValues.Add(new IdentAttributeItem(host, customIdentValue));

            // Store in scan identification info.
            scanIdentificationInfo.ProtocolId.ProtocolSpecificName = ProtocolSpecificNameIdBusProtocol;
            // The protocol id goes both into the ProtocolId slot and, below, into the bus protocol
            // id custom value. DetermineQualityLevel checks the latter first, through the bus
            // protocol id entry of the physical list.
            scanIdentificationInfo.ProtocolId.Value = ProtocolId;

            customIdentValue = new CustomIdentValue(ProtocolSpecificNameIdBusProtocolId.ToString(), ProtocolId, NameIdBusProtocolId);
            scanIdentificationInfo.IdValues.Add(new IdentAttributeItem(host, customIdentValue));
        }

        #endregion
    }
}
