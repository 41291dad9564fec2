/*
 * Maps Profibus devices to and from the identification items an FDT frame uses to match scanned
 * hardware against installed DTM device types. The DTM side is described by
 * GetDtmDeviceIdentifications and AddDeviceIdentificationCustomIdentAttributes.
 * UpdateScanIdentificationInfo talks to the device through an OnlineDeviceReader and fills an
 * IScanIdentificationInfo, which GetPhysicalDeviceIdentifications then turns into hardware-side
 * items. The online scan classes the device as DP, PA or IM, depending on which reads succeed, and
 * writes that class into IdBusProtocol. DetermineQualityLevel reads that class to pick its
 * matching rules and returns a rank from 1 to 8, and IsDtmDeviceTypeCompatible can still accept
 * rank 2 by comparing revision levels.
 */
#region Using directives

using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml.XPath;
using LANLAVAN.BRAMENO;
using LANLAVAN.BRAMENO.Fdt;
using LANLAVAN.BRAMENO.Fdt.DefaultWrapper;
using LANLAVAN.BRAMENO.Fdt.Exceptions;
using LANLAVAN.BRAMENO.Fdt.Scanning;
using LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineProfibus12X;
using LANLAVAN.BRAMENO.Fdt.Properties;
using LANLAVAN.BRAMENO.Helpers;
using OEMFDTContainer.Runtime;
using Fdt.Dtm;

#endregion

namespace LANLAVAN.BRAMENO.Fdt.Protocols
{
    /// <summary>
    /// The protocol handler for Profibus devices.
    /// </summary>
    [CLSCompliant(false)]
    public abstract class ProtocolHandlerProfibus : ProtocolHandlerBase
    {
        #region INSTANCE FIELDS
        /// <summary>
        /// Per-instance label objects follow. Each is a TranslatableString built from a resource
        /// key ending in "_Profibus", the shared resources base name and this assembly's full name.
        /// They are public, writable fields, so a caller can replace a label on one handler
        /// instance without affecting others. This one labels the device address item in both
        /// GetPhysicalDeviceIdentifications overloads and is assigned to IdAddress during
        /// UpdateScanIdentificationInfo.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdAddress = new TranslatableString(
            "ProtocolSpecificNameIdAddress_Profibus",
            "LANLAVAN.BRAMENO.Fdt.Properties.Resources",
            System.Reflection.Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Labels the bus protocol item: the fixed "Profibus" value built for FDT 1 DTMs, the DTM
        /// and physical item lists, and IdBusProtocol during an online scan.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdBusProtocol = new TranslatableString(
            "ProtocolSpecificNameIdBusProtocol_Profibus",
            "LANLAVAN.BRAMENO.Fdt.Properties.Resources",
            System.Reflection.Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Labels the bus protocol id item. Its ToString text also names the value
        /// GetDtmDeviceIdentifications builds from ProtocolId when no device identification is
        /// passed.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdBusProtocolId = new TranslatableString(
            "ProtocolSpecificNameIdBusProtocolId_Profibus",
            "LANLAVAN.BRAMENO.Fdt.Properties.Resources",
            System.Reflection.Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Labels the bus protocol name item. UpdateScanIdentificationInfo fills it from
        /// IdBusProtocol before the device class is known, and
        /// AddDeviceIdentificationCustomIdentAttributes fills it from the DTM's BusProtocol.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdBusProtocolName = new TranslatableString(
            "ProtocolSpecificNameIdBusProtocolName_Profibus",
            "LANLAVAN.BRAMENO.Fdt.Properties.Resources",
            System.Reflection.Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Labels the classification item. It holds the joined DTM classification list, the
        /// transducer block type name read from a PA device, or the empty value a DP device gets.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdClassification = new TranslatableString(
            "ProtocolSpecificNameIdClassification_Profibus",
            "LANLAVAN.BRAMENO.Fdt.Properties.Resources",
            System.Reflection.Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Labels the command revision. For a PA device it receives the same trimmed text as the
        /// software revision, and for FDT 1 DTMs it is decoded from the SOFTWARE_REVISION entry.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdCommandRevision = new TranslatableString(
            "ProtocolSpecificNameIdCommandRevision_Profibus",
            "LANLAVAN.BRAMENO.Fdt.Properties.Resources",
            System.Reflection.Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Labels the device revision level. Whether this item matches decides between rank 1 and
        /// rank 2 in DetermineQualityLevel, and its version comparison drives
        /// IsDtmDeviceTypeCompatible.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdDeviceRevisionLevel = new TranslatableString(
            "ProtocolSpecificNameIdDeviceRevisionLevel_Profibus",
            "LANLAVAN.BRAMENO.Fdt.Properties.Resources",
            System.Reflection.Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Labels the device tag. A PA scan reads it from the physical block, and both physical
        /// item lists pass "-" as its extra constructor argument.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdDeviceTag = new TranslatableString(
            "ProtocolSpecificNameIdDeviceTag_Profibus",
            "LANLAVAN.BRAMENO.Fdt.Properties.Resources",
            System.Reflection.Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Labels the device type name. For PA devices it carries the DEVICE_ID text that also
        /// drives the ident number lookup, and DetermineQualityLevel tests it for a partial match.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdDeviceTypeName = new TranslatableString(
            "ProtocolSpecificNameIdDeviceTypeName_Profibus",
            "LANLAVAN.BRAMENO.Fdt.Properties.Resources",
            System.Reflection.Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Labels the generic revision item. UpdateScanIdentificationInfo sets its value to "0",
        /// and the DTM list passes "0" as its extra constructor argument.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdGenericRevision = new TranslatableString(
            "ProtocolSpecificNameIdGenericRevision_Profibus",
            "LANLAVAN.BRAMENO.Fdt.Properties.Resources",
            System.Reflection.Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Labels the hardware revision, which a PA scan fills from the physical block read at
        /// index offset 9.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdHardwareRevision = new TranslatableString(
            "ProtocolSpecificNameIdHardwareRevision_Profibus",
            "LANLAVAN.BRAMENO.Fdt.Properties.Resources",
            System.Reflection.Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Labels the IM command revision, which OnlineProcessPaImDevice sets to the same text as
        /// the IM software revision.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdImCommandRevision = new TranslatableString(
            "ProtocolSpecificNameIdImCommandRevision_Profibus",
            "LANLAVAN.BRAMENO.Fdt.Properties.Resources",
            System.Reflection.Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Labels the IM device revision level, which is also copied from the IM software revision
        /// text.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdImDeviceRevisionLevel = new TranslatableString(
            "ProtocolSpecificNameIdImDeviceRevisionLevel_Profibus",
            "LANLAVAN.BRAMENO.Fdt.Properties.Resources",
            System.Reflection.Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Labels the IM hardware revision. It is taken either as text from a second IM read or as
        /// a decimal number from the first IM response.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdImHardwareRevision = new TranslatableString(
            "ProtocolSpecificNameIdImHardwareRevision_Profibus",
            "LANLAVAN.BRAMENO.Fdt.Properties.Resources",
            System.Reflection.Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Labels the IM manufacturer id, stored as the decimal text of the number read from the
        /// first IM response.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdImManufacturer = new TranslatableString(
            "ProtocolSpecificNameIdImManufacturer_Profibus",
            "LANLAVAN.BRAMENO.Fdt.Properties.Resources",
            System.Reflection.Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Labels the IM manufacturer name, resolved from the IM manufacturer id through
        /// GetManufacturerName; it stays empty when no table entry matches.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdImManufacturerName = new TranslatableString(
            "ProtocolSpecificNameIdImManufacturerName_Profibus",
            "LANLAVAN.BRAMENO.Fdt.Properties.Resources",
            System.Reflection.Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Labels the IM order id, the trimmed text read at offset 16 with length 20 from the first
        /// IM response.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdImOrderId = new TranslatableString(
            "ProtocolSpecificNameIdImOrderId_Profibus",
            "LANLAVAN.BRAMENO.Fdt.Properties.Resources",
            System.Reflection.Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Labels the IM serial number, the trimmed text read at offset 36 with length 16 from the
        /// first IM response.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdImSerialNumber = new TranslatableString(
            "ProtocolSpecificNameIdImSerialNumber_Profibus",
            "LANLAVAN.BRAMENO.Fdt.Properties.Resources",
            System.Reflection.Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Labels the IM software revision. It is decoded by ByteArrayHandler from eight characters
        /// of the first IM response, or read as text from the second IM record.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdImSoftwareRevision = new TranslatableString(
            "ProtocolSpecificNameIdImSoftwareRevision_Profibus",
            "LANLAVAN.BRAMENO.Fdt.Properties.Resources",
            System.Reflection.Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Labels the IM tag, set only when the separate IM1 read returns a long enough response
        /// with the expected prefix.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdImTag = new TranslatableString(
            "ProtocolSpecificNameIdImTag_Profibus",
            "LANLAVAN.BRAMENO.Fdt.Properties.Resources",
            System.Reflection.Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Labels the IsIDtm flag. It is decoded from the IS_iDTM entry for FDT 1 DTMs and given
        /// "0" as the extra argument in the DTM list.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdIsIDtm = new TranslatableString(
            "ProtocolSpecificNameIdIsIDtm_Profibus",
            "LANLAVAN.BRAMENO.Fdt.Properties.Resources",
            System.Reflection.Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Labels the offline availability flag. It is decoded from IS_OFFLINE_AVAILABLE for FDT 1
        /// DTMs and given "0" as the extra argument in the DTM list.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdIsOfflineAvailable = new TranslatableString(
            "ProtocolSpecificNameIdIsOfflineAvailable_Profibus",
            "LANLAVAN.BRAMENO.Fdt.Properties.Resources",
            System.Reflection.Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Labels the manufacturer id. A PA scan stores the number read at physical block index
        /// offset 10 as decimal text.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdManufacturer = new TranslatableString(
            "ProtocolSpecificNameIdManufacturer_Profibus",
            "LANLAVAN.BRAMENO.Fdt.Properties.Resources",
            System.Reflection.Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Labels the manufacturer name. For FDT 1 DTMs it is taken from the DTM vendor name;
        /// during a PA scan it comes from the manufacturer table.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdManufacturerName = new TranslatableString(
            "ProtocolSpecificNameIdManufacturerName_Profibus",
            "LANLAVAN.BRAMENO.Fdt.Properties.Resources",
            System.Reflection.Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Labels the profile revision. A PA scan builds it as two bytes joined by a dot and a DP
        /// scan blanks it; DetermineQualityLevel consults it on the generic and PA paths.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdProfileRevision = new TranslatableString(
            "ProtocolSpecificNameIdProfileRevision_Profibus",
            "LANLAVAN.BRAMENO.Fdt.Properties.Resources",
            System.Reflection.Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Labels the serial number, which a PA scan reads at physical block index offset 12.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdSerialNumber = new TranslatableString(
            "ProtocolSpecificNameIdSerialNumber_Profibus",
            "LANLAVAN.BRAMENO.Fdt.Properties.Resources",
            System.Reflection.Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Labels the software revision. It is used both for the decoded FDT 1 value and for the PA
        /// physical block read at index offset 8.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdSoftwareRevision = new TranslatableString(
            "ProtocolSpecificNameIdSoftwareRevision_Profibus",
            "LANLAVAN.BRAMENO.Fdt.Properties.Resources",
            System.Reflection.Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Labels the sub device type item, whose value is copied from a custom item literally
        /// named "SubDeviceType" when one exists.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdSubDeviceType = new TranslatableString(
            "ProtocolSpecificNameIdSubDeviceType_Profibus",
            "LANLAVAN.BRAMENO.Fdt.Properties.Resources",
            System.Reflection.Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Labels the type id. GetDeviceIdentificationIdTypeId and UpdateScanIdentificationInfo
        /// rebuild the type id under this label after reformatting its text through
        /// HexConverter.ReformatHex at width 2.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdTypeId = new TranslatableString(
            "ProtocolSpecificNameIdTypeId_Profibus",
            "LANLAVAN.BRAMENO.Fdt.Properties.Resources",
            System.Reflection.Assembly.GetExecutingAssembly().FullName);
        #endregion

        #region METHODS

        /// <summary>
        /// Gets the manufacturer name.
        /// </summary>
        /// <param name="manufacturerId">
        /// The manufacturer id.
        /// </param>
        /// <returns>
        /// The manufacturer name.
        /// </returns>
        [SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase", Justification = "Reviewed. Suppression is OK here.")]
        public static string GetManufacturerName(uint manufacturerId)
        {
            // Returns the name attribute of the Manufacturer entry whose id equals the lowercase
            // hex form of manufacturerId, read from
            // ProtocolHandlerCommon.AdditionalDeviceInformation. The empty string comes back when
            // that document is missing, yields no navigator, or has no matching entry. The method
            // is static and reads only shared state, so both the physical block path and the IM
            // path call it with the numbers they read.
            string result = string.Empty;

            // The id is converted with width argument 2, and then the first two characters of the
            // result are dropped. The remainder is what must equal the id attribute in the table.
            string hex = HexConverter.ConvertIntToHex(manufacturerId, 2);
            hex = hex.Substring(2);
            // The hex text is lowercased, and XPath compares attribute values case-sensitively, so
            // table ids must be written in lowercase to match. Hex digits contain no quote
            // character, so inserting the value between single quotes keeps the literal well
            // formed.
            string xpath = string.Format(CultureInfo.InvariantCulture, "{0:s}{1:s}{2:s}", "BRAMENO/ProfibusTables/Manufacturers/Manufacturer[@id='", hex.ToLowerInvariant(), "']/@name");

            if (ProtocolHandlerCommon.AdditionalDeviceInformation != null)
            {
                XPathNavigator xpathNavigatorDocument = ProtocolHandlerCommon.AdditionalDeviceInformation.CreateNavigator();
                if (xpathNavigatorDocument != null)
                {
                    // SelectSingleNode returns the first match in document order, so when ids are
                    // duplicated the earlier entry's name is returned.
                    XPathNavigator valueNode = xpathNavigatorDocument.SelectSingleNode(xpath);

                    if (valueNode != null)
                    {
                        result = valueNode.Value;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Sets the custom identification attributes for the DTM device identification.
        /// </summary>
        /// <param name="dtmDeviceIdentification">
        /// The DTM device identification.
        /// </param>
        /// <param name="customIdentAttributes">
        /// The custom ident attributes.
        /// </param>
        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1126:PrefixCallsCorrectly", Justification = "Reviewed. Suppression is OK here.")]
        public override void AddDeviceIdentificationCustomIdentAttributes(
            IDtmDeviceIdentification dtmDeviceIdentification,
            Collection<IIdentAttributeItem> customIdentAttributes)
        {
            // Fills customIdentAttributes with items derived from an FDT 1 DTM's declared
            // information. Both arguments are checked before anything else. For any other FDT
            // major version the method returns and leaves the collection unchanged. Items are
            // added in the order of the calls below, which is the order callers see in the
            // collection.
            if (dtmDeviceIdentification == null)
            {
                throw new ArgumentNullException("dtmDeviceIdentification");
            }

            if (customIdentAttributes == null)
            {
                throw new ArgumentNullException("customIdentAttributes");
            }

            if (dtmDeviceIdentification.DeviceType.FdtVersion.Major == 1)
            { 
                // The five-argument DecodeProprietaryMehtDeviceInformationItem overload receives
                // the target collection. The four-argument overload used in the other getters
                // instead returns its CustomIdentValue. The SOFTWARE_REVISION entry is decoded
                // twice here, once under the command revision id and once under the device
                // revision level id, so both items come from the same source value.
                ProtocolHandlerCommon.DecodeProprietaryMehtDeviceInformationItem(
                    dtmDeviceIdentification,
                    "SOFTWARE_REVISION",
                    NameIdCommandRevision,
                    this.ProtocolSpecificNameIdCommandRevision.ToString(),
                    customIdentAttributes);

                ProtocolHandlerCommon.DecodeProprietaryMehtDeviceInformationItem(
                    dtmDeviceIdentification,
                    "SOFTWARE_REVISION",
                    NameIdDeviceRevisionLevel,
                    this.ProtocolSpecificNameIdDeviceRevisionLevel.ToString(),
                    customIdentAttributes);

                // PROFILE_REVISION feeds the profile revision item, which DetermineQualityLevel
                // compares on its generic and PA paths.
                ProtocolHandlerCommon.DecodeProprietaryMehtDeviceInformationItem(
                    dtmDeviceIdentification,
                    "PROFILE_REVISION",
                    NameIdProfileRevision,
                    this.ProtocolSpecificNameIdProfileRevision.ToString(),
                    customIdentAttributes);

                // The IS_GENERIC entry is decoded under the generic revision id and label.
                ProtocolHandlerCommon.DecodeProprietaryMehtDeviceInformationItem(
                    dtmDeviceIdentification,
                    "IS_GENERIC",
                    NameIdGenericRevision,
                    this.ProtocolSpecificNameIdGenericRevision.ToString(),
                    customIdentAttributes);

                // The device type name is first added from DeviceType.Name. The DEVICE_ID decode
                // below targets the same id, so the collection can hold two items under
                // NameIdDeviceTypeName, with the plain name first.
                CustomIdentValue iav = new CustomIdentValue(
                    this.ProtocolSpecificNameIdDeviceTypeName.ToString(), 
                    dtmDeviceIdentification.DeviceType.Name, 
                    NameIdDeviceTypeName);
                // The item is created by the WrapperFactory of the host reached through
                // dtmDeviceIdentification, the same route every addition in this method uses.
                customIdentAttributes.Add(dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(iav));

                ProtocolHandlerCommon.DecodeProprietaryMehtDeviceInformationItem(
                    dtmDeviceIdentification,
                    "DEVICE_ID", 
                    NameIdDeviceTypeName,
                    this.ProtocolSpecificNameIdDeviceTypeName.ToString(),
                    customIdentAttributes);

                ProtocolHandlerCommon.DecodeProprietaryMehtDeviceInformationItem(
                    dtmDeviceIdentification,
                    "IS_iDTM",
                    NameIdIsIDtm,
                    this.ProtocolSpecificNameIdIsIDtm.ToString(),
                    customIdentAttributes);

                ProtocolHandlerCommon.DecodeProprietaryMehtDeviceInformationItem(
                    dtmDeviceIdentification,
                    "IS_OFFLINE_AVAILABLE",
                    NameIdIsOfflineAvailable,
                    this.ProtocolSpecificNameIdIsOfflineAvailable.ToString(),
                    customIdentAttributes);

                // The result of GetCustomIdentValue with true is dereferenced straight away, while
                // the call with false below is null-checked. This sub device type item is updated
                // on dtmDeviceIdentification itself and is not added to customIdentAttributes.
                IIdentAttributeItem subDeviceTypeIai = dtmDeviceIdentification.GetCustomIdentValue(
                    NameIdSubDeviceType, 
                    true);
                subDeviceTypeIai.ProtocolSpecificName = this.ProtocolSpecificNameIdSubDeviceType;

                // A custom value literally named "SubDeviceType" is copied over when present;
                // otherwise the item keeps whatever value it already had.
                IIdentAttributeItem subDeviceTypeIai2 = dtmDeviceIdentification.GetCustomIdentValue(
                    "SubDeviceType",
                    false);
                if (subDeviceTypeIai2 != null)
                {
                    subDeviceTypeIai.Value = subDeviceTypeIai2.Value;
                }

                iav = new CustomIdentValue(
                    this.ProtocolSpecificNameIdManufacturerName.ToString(), 
                    dtmDeviceIdentification.DeviceType.Vendor.Name, 
                    NameIdManufacturerName);
                customIdentAttributes.Add(dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(iav));

                // The bus protocol id is the identification's BusProtocolId. DetermineQualityLevel
                // passes NameIdBusProtocolId to IsCustomIdentificationMatching to reject DTMs of
                // another bus.
                iav = new CustomIdentValue(
                    this.ProtocolSpecificNameIdBusProtocolId.ToString(),
                    dtmDeviceIdentification.BusProtocolId,
                    NameIdBusProtocolId);
                customIdentAttributes.Add(dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(iav));

                iav = new CustomIdentValue(
                    this.ProtocolSpecificNameIdBusProtocolName.ToString(),
                    dtmDeviceIdentification.BusProtocol.Value,
                    NameIdBusProtocolName);
                customIdentAttributes.Add(dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(iav));

                // Classifications are joined in enumeration order with
                // Resources.ClassificationDelimiter between them; isFirst keeps the delimiter from
                // leading the text. With classifications pressure and flow and a delimiter text D,
                // the value becomes pressureDflow. With no classifications, an item with an empty
                // value is still added.
                StringBuilder strB = new StringBuilder();
                bool isFirst = true;

                foreach (IDtmDeviceClassification deviceClassification in dtmDeviceIdentification.DeviceType.Classifications)
                {
                    if (!isFirst)
                    {
                        strB.Append(Resources.ClassificationDelimiter);
                    }

                    strB.Append(deviceClassification.Classification);
                    isFirst = false;
                }

                iav = new CustomIdentValue(
                    this.ProtocolSpecificNameIdClassification.ToString(),
                    strB.ToString(),
                    NameIdClassification);
                customIdentAttributes.Add(dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(iav));
            }
        }

        /// <summary>
        /// Creates the proprietary scan identifications.
        /// </summary>
        /// <param name="proprietaryScanResult">
        /// The proprietary scan result.
        /// </param>
        /// <returns>
        /// A collection of scan identification information.
        /// </returns>
        public override Collection<IScanIdentificationInfo> CreateProprietaryScanIdentifications(IProprietaryScanHandlerData proprietaryScanResult)
        {
            // Returns null whatever proprietaryScanResult holds, so this handler contributes no
            // proprietary scan identifications.
            return null;
        }

        /// <summary>
        /// Determines the quality level.
        /// </summary>
        /// <param name="dtmDeviceType">
        /// The DTM device type.
        /// </param>
        /// <param name="physicalIdentificationItems">
        /// The physical identification items. Can be null if no hardware identification information is available.
        /// </param>
        /// <param name="details">
        /// The details. Can be null if not needed.
        /// </param>
        /// <returns>
        /// The quality level.
        /// </returns>
        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1126:PrefixCallsCorrectly", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "OK here.")]
        public override int DetermineQualityLevel(
            IDtmDeviceTypeInfo dtmDeviceType, 
            ReadOnlyCollection<IDeviceIdentificationItem> physicalIdentificationItems,
            StringBuilder details)
        {
            // Ranks how well dtmDeviceType fits the scanned hardware; a lower number means more
            // checks passed. The checks run in a fixed order and the first failing one decides the
            // rank. When details is given, it collects a trail of every decision, with "->" after
            // each passed check and "=> Quality N." at the end. Only the ranks 1, 2, 5, 7 and 8
            // have named constants; 3, 4 and 6 appear as literals in the generic and protocol
            // branches.
            const int placeholderDtmQuality = 5;
            const int completeConsistentMatching = 1;
            const int allMatchingDeviceIsGenericDevice = 2;
            const int incompatibleDtm = 8;

            // A null device type is a caller error and throws. A null physicalIdentificationItems
            // is a normal outcome that is reported as rank 8.
            if (dtmDeviceType == null)
            {
                throw new ArgumentNullException("dtmDeviceType");
            }

            if (physicalIdentificationItems == null)
            {
                if (details != null)
                {
                    details.Append("Hardware information not available => Quality 8.");
                }

                return incompatibleDtm;
            }
            
            if (details != null)
            {
                details.Append("Hardware information available -> ");
            }

            // A disabled device type and a bus protocol id mismatch share rank 7.
            const int wrongDtmEnabledState = 7;

            if (!dtmDeviceType.Enabled)
            {
                if (details != null)
                {
                    details.Append("Device type disabled => Quality 7.");
                }

                return wrongDtmEnabledState;
            }

            if (details != null)
            {
                details.Append("Device type enabled -> ");
            }

            // The bus protocol id is compared before anything protocol-specific. A DTM for another
            // bus stops here at rank 7, even if every other item would match.
            if (!ProtocolHandlerCommon.IsCustomIdentificationMatching(
                    NameIdBusProtocolId,
                    dtmDeviceType,
                    physicalIdentificationItems))
            {
                if (details != null)
                {
                    details.Append("Bus category mismatch => Quality 7.");
                }

                return wrongDtmEnabledState;
            }

            if (details != null)
            {
                details.Append("Bus category matches -> ");
            }

            // Placeholder DTMs are ranked 5 without any device-specific item being examined.
            if (dtmDeviceType.IsPlaceholderFieldDevice)
            {
                if (details != null)
                {
                    details.Append("DTM is placeholder => Quality 5.");
                }

                return placeholderDtmQuality;
            }

            if (details != null)
            {
                details.Append("DTM is not placeholder -> ");
            }

            string busProtocol;

            // Picks the scanned device class that UpdateScanIdentificationInfo wrote: protocol_DP,
            // protocol_PA, protocol_IM, or Profibus when the scan never got further. The Id
            // comparison uses string ==, which is ordinal.
            var physicalIdentificationItem =
                from dtmDeviceIdentification in physicalIdentificationItems
                where dtmDeviceIdentification.Id == NameIdBusProtocol
                select dtmDeviceIdentification;

            IDeviceIdentificationItem idPhysicalIdentificationItem = physicalIdentificationItem.FirstOrDefault();

            // A missing item or an empty value falls back to protocol_DP, so hardware lists
            // without this item are judged by the DP rules.
            if (idPhysicalIdentificationItem != null
                && idPhysicalIdentificationItem.Value != null
                && !string.IsNullOrEmpty(idPhysicalIdentificationItem.Value))
            {
                busProtocol = idPhysicalIdentificationItem.Value;
            }
            else
            {
                busProtocol = "protocol_DP";
            }

            // DTM-side items are fetched for this handler's ProtocolId. The Guid constructor
            // throws a FormatException if ProtocolId is not GUID text.
            ReadOnlyCollection<IDeviceIdentificationItem> dtmDeviceIdentifications =
                dtmDeviceType.GetDtmDeviceIdentificationsByProtocol(new Guid(this.ProtocolId));

            // Generic DTMs get rank 3, 4 or 6 only when the profile revision matches. When it does
            // not, control leaves this branch and continues into the protocol checks below, just
            // as for a non-generic DTM.
            if (ProtocolHandlerCommon.IsGeneric(dtmDeviceType))
            {
                if (details != null)
                {
                    details.Append("DTM is generic -> ");
                }

                if (ProtocolHandlerCommon.IsCustomIdentificationMatching(
                        NameIdProfileRevision,
                        dtmDeviceType,
                        physicalIdentificationItems))
                {
                    if (details != null)
                    {
                        details.Append("IdProfileRevision is matching -> ");
                    }

                    // Presence is tested on the DTM side only. If the DTM declares any
                    // classification item, the hardware classification must match it for rank 3,
                    // otherwise the rank is 6. A DTM declaring no classification gets rank 4.
                    var genericClassificationsInDeviceIdentification = 
                        from dtmDeviceIdentification in dtmDeviceIdentifications 
                        where string.CompareOrdinal(dtmDeviceIdentification.Id, NameIdClassification) == 0
                        select dtmDeviceIdentification;

                    if (genericClassificationsInDeviceIdentification.FirstOrDefault() != null)
                    {
                        if (details != null)
                        {
                            details.Append("classification in device identification is present -> ");
                        }

                        if (ProtocolHandlerCommon.IsCustomIdentificationMatching(
                                NameIdClassification,
                                dtmDeviceType,
                                physicalIdentificationItems))
                        {
                            if (details != null)
                            {
                                details.Append("IdClassification is matching => Quality 3.");
                            }

                            return 3;
                        }

                        if (details != null)
                        {
                            details.Append("IdClassification is not matching => Quality 6.");
                        }

                        return 6;
                    }

                    if (details != null)
                    {
                        details.Append("classification in device identification is not present => Quality 4.");
                    }

                    return 4;
                }

                if (details != null)
                {
                    details.Append("IdProfileRevision is not matching -> ");
                }
            }
            else
            {
                if (details != null)
                {
                    details.Append("DTM is not generic -> ");
                }

                // For a non-generic DTM on a PA device, a profile revision declared by the DTM
                // must match the hardware value, otherwise the rank is 6. A DTM without a profile
                // revision skips this test.
                if (busProtocol == "protocol_PA")
                {
                    var profileRevisionsInDeviceIdentification =
                        from dtmDeviceIdentification in dtmDeviceIdentifications
                        where (string.CompareOrdinal(dtmDeviceIdentification.Id, NameIdProfileRevision) == 0)
                        select dtmDeviceIdentification;

                    if (profileRevisionsInDeviceIdentification.FirstOrDefault() != null)
                    {
                        if (!ProtocolHandlerCommon.IsCustomIdentificationMatching(
                                NameIdProfileRevision,
                                dtmDeviceType,
                                physicalIdentificationItems))
                        {
                            if (details != null)
                            {
                                details.Append("PA: IdProfileRevision is not matching => Quality 6.");
                            }

                            return 6;
                        }
                    }
                }
            }

            // PA requires type id and manufacturer to match. The following partial-match test on
            // the device type name can still reject with 6.
            if (busProtocol == "protocol_PA")
            {
                // PA and IM run the same three tests. Type id and manufacturer are compared
                // through ProtocolHandlerCommon helpers, and then
                // IsCustomIdentificationPresentOnEachSideAndNotPartiallyMatching is applied to the
                // device type name. Passing all three leads on to the revision level test after
                // the chain.
                if (!ProtocolHandlerCommon.IsIdTypeIdMatching(dtmDeviceType, physicalIdentificationItems) ||
                    !ProtocolHandlerCommon.IsIdManufacturerMatching(dtmDeviceType, physicalIdentificationItems))
                {
                    if (details != null)
                    {
                        details.Append("PA: IdTypeId or IdManufacturer is not matching => Quality 6.");
                    }

                    return 6;
                }

                if (details != null)
                {
                    details.Append("PA: IdTypeId and IdManufacturer are matching -> ");
                }

                if (ProtocolHandlerCommon.IsCustomIdentificationPresentOnEachSideAndNotPartiallyMatching(
                        NameIdDeviceTypeName,
                        dtmDeviceType,
                        physicalIdentificationItems))
                {
                    if (details != null)
                    {
                        details.Append("PA: IdDeviceTypeName are present of both sides but do not partially match => Quality 6.");
                    }

                    return 6;
                }

                if (details != null)
                {
                    details.Append("PA: IdDeviceTypeName is not present of both sides or does partially match -> ");
                }
            }
            else if (busProtocol == "protocol_IM")
            {
                // IM devices are tested with exactly the same calls as PA; this branch differs
                // only in the trail text written to details.
                if (!ProtocolHandlerCommon.IsIdTypeIdMatching(dtmDeviceType, physicalIdentificationItems) ||
                    !ProtocolHandlerCommon.IsIdManufacturerMatching(dtmDeviceType, physicalIdentificationItems))
                {
                    if (details != null)
                    {
                        details.Append("IM: IdTypeId or IdManufacturer is not matching => Quality 6.");
                    }

                    return 6;
                }

                if (details != null)
                {
                    details.Append("IM: IdTypeId and IdManufacturer are matching -> ");
                }

                if (ProtocolHandlerCommon.IsCustomIdentificationPresentOnEachSideAndNotPartiallyMatching(
                        NameIdDeviceTypeName,
                        dtmDeviceType,
                        physicalIdentificationItems))
                {
                    if (details != null)
                    {
                        details.Append("IM: IdDeviceTypeName are present of both sides but do not partially match => Quality 6.");
                    }

                    return 6;
                }

                if (details != null)
                {
                    details.Append("IM: IdDeviceTypeName is not present of both sides or does partially match -> ");
                }
            }
            else if (busProtocol == "protocol_DP"
                     || busProtocol == "Profibus")
            {
                // DP and the pre-scan value Profibus share this branch. Unlike PA, the
                // manufacturer is not compared. Any DTM that declares a non-empty profile revision
                // is rejected with rank 6, while a DP scan itself leaves the hardware profile
                // revision empty.
                var profileRevisionsInDeviceIdentification =
                    from dtmDeviceIdentification in dtmDeviceIdentifications
                    where (string.CompareOrdinal(dtmDeviceIdentification.Id, NameIdProfileRevision) == 0)
                    select dtmDeviceIdentification;

                IDeviceIdentificationItem dtmProfileRevision = profileRevisionsInDeviceIdentification.FirstOrDefault();
                if (!ProtocolHandlerCommon.IsIdTypeIdMatching(dtmDeviceType, physicalIdentificationItems) ||
                    (dtmProfileRevision != null && !string.IsNullOrEmpty(dtmProfileRevision.Value)))
                {
                    if (details != null)
                    {
                        details.Append("DP: IdTypeId not matching => Quality 6.");
                    }

                    return 6;
                }

                if (details != null)
                {
                    details.Append("DP: IdTypeId is matching -> ");
                }

                if (ProtocolHandlerCommon.IsCustomIdentificationPresentOnEachSideAndNotPartiallyMatching(
                        NameIdDeviceTypeName,
                        dtmDeviceType,
                        physicalIdentificationItems))
                {
                    if (details != null)
                    {
                        details.Append("DP: IdDeviceTypeName are present of both sides but do not partially match => Quality 6.");
                    }

                    return 6;
                }

                if (details != null)
                {
                    details.Append("DP: IdDeviceTypeName is not present of both sides or does partially match -> ");
                }
            }
            else
            {
                // Any other bus protocol text is ranked 6. For example, PROTOCOL_DP lands here
                // because the comparisons above are ordinal and case-sensitive.
                if (details != null)
                {
                    details.Append("Unknown bus protocol => Quality 6.");
                }

                return 6;
            }

            // This test is reached only after the protocol branch passed. A device revision level
            // mismatch gives rank 2, which IsDtmDeviceTypeCompatible can still accept by version
            // comparison; a match gives rank 1. Trace: an enabled, non-placeholder, non-generic
            // DTM, a hardware bus protocol of protocol_PA, matching type id and manufacturer,
            // names that partially match, and different revision levels give 2.
            if (!ProtocolHandlerCommon.IsCustomIdentificationMatching(
                    NameIdDeviceRevisionLevel,
                    dtmDeviceType,
                    physicalIdentificationItems))
            {
                if (details != null)
                {
                    details.Append("IdDeviceRevisionLevel is not matching => Quality 2.");
                }

                return allMatchingDeviceIsGenericDevice;
            }

            if (details != null)
            {
                details.Append("IdDeviceRevisionLevel is matching => Quality 1.");
            }

            return completeConsistentMatching;
        }

        /// <summary>
        /// Gets the device identification ID bus protocol.
        /// </summary>
        /// <param name="dtmDeviceIdentification">
        /// The DTM device identification.
        /// </param>
        /// <returns>
        /// The device identification ID bus protocol.
        /// </returns>
        public override IIdentAttributeItem GetDeviceIdentificationIdBusProtocol(IDtmDeviceIdentification dtmDeviceIdentification)
        {
            // Builds the bus protocol item for FDT 1 DTMs with the fixed value Profibus, the same
            // value UpdateScanIdentificationInfo writes before the device class is known. Other
            // major versions yield null.
            if (dtmDeviceIdentification == null)
            {
                throw new ArgumentNullException("dtmDeviceIdentification");
            }

            if (dtmDeviceIdentification.DeviceType.FdtVersion.Major == 1)
            { 
                CustomIdentValue iav = new CustomIdentValue(
                    this.ProtocolSpecificNameIdBusProtocol.ToString(), 
                    "Profibus", 
                    NameIdBusProtocol);
                return dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(iav);
            }
            else return null;
        }

        /// <summary>
        /// Gets the device identification ID manufacturer.
        /// </summary>
        /// <param name="dtmDeviceIdentification">
        /// The DTM device identification.
        /// </param>
        /// <returns>
        /// The device identification ID manufacturer.
        /// </returns>
        public override IIdentAttributeItem GetDeviceIdentificationIdManufacturer(IDtmDeviceIdentification dtmDeviceIdentification)
        {
            // Wraps the runtime frame entry's ManufacturerId for FDT 1 DTMs and returns null for
            // other major versions. A null argument throws before the version is read.
            if (dtmDeviceIdentification == null)
            {
                throw new ArgumentNullException("dtmDeviceIdentification");
            }

            if (dtmDeviceIdentification.DeviceType.FdtVersion.Major == 1)
            { 
                IdentAttribute ia = dtmDeviceIdentification.RuntimeFrameDeviceIdentificationEntry.ManufacturerId;
                return dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(ia);
            }
            else return null;
        }

        /// <summary>
        /// Gets the device identification ID software revision.
        /// </summary>
        /// <param name="dtmDeviceIdentification">
        /// The DTM device identification.
        /// </param>
        /// <returns>
        /// The device identification ID software revision.
        /// </returns>
        public override IIdentAttributeItem GetDeviceIdentificationIdSoftwareRevision(IDtmDeviceIdentification dtmDeviceIdentification)
        {
            // Prefers a software revision decoded from the proprietary SOFTWARE_REVISION entry.
            // Only when that decode returns null does the method fall back to the runtime frame
            // entry's SoftwareRevision. Other major versions return null.
            if (dtmDeviceIdentification == null)
            {
                throw new ArgumentNullException("dtmDeviceIdentification");
            }

            if (dtmDeviceIdentification.DeviceType.FdtVersion.Major == 1)
            { 
                CustomIdentValue iavMeht = ProtocolHandlerCommon.DecodeProprietaryMehtDeviceInformationItem(
                    dtmDeviceIdentification,
                    "SOFTWARE_REVISION",
                    NameIdSoftwareRevision,
                    this.ProtocolSpecificNameIdSoftwareRevision.ToString());

                if (iavMeht != null)
                {
                    return dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(iavMeht);
                }

                IdentAttribute ia = dtmDeviceIdentification.RuntimeFrameDeviceIdentificationEntry.SoftwareRevision;
                return dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(ia);
            }
            else return null;

        }

        /// <summary>
        /// Gets the device identification ID type id.
        /// </summary>
        /// <param name="dtmDeviceIdentification">
        /// The DTM device identification.
        /// </param>
        /// <returns>
        /// The device identification ID type id.
        /// </returns>
        public override IIdentAttributeItem GetDeviceIdentificationIdTypeId(IDtmDeviceIdentification dtmDeviceIdentification)
        {
            // Builds the type id item for FDT 1 DTMs. A decoded IDENT_NUMBER entry is used if
            // there is one. Otherwise the runtime entry's DeviceTypeId text is normalised with
            // HexConverter.ReformatHex at width 2, unless it is a pattern. Other major versions
            // return null.
            if (dtmDeviceIdentification == null)
            {
                throw new ArgumentNullException("dtmDeviceIdentification");
            }

            if (dtmDeviceIdentification.DeviceType.FdtVersion.Major == 1)
            { 
                CustomIdentValue iavMeht = ProtocolHandlerCommon.DecodeProprietaryMehtDeviceInformationItem(
                    dtmDeviceIdentification,
                    "IDENT_NUMBER",
                    NameIdTypeId,
                    this.ProtocolSpecificNameIdTypeId.ToString());

                if (iavMeht != null)
                {
                    return dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(iavMeht);
                }

                string deviceTypeId = dtmDeviceIdentification.RuntimeFrameDeviceIdentificationEntry.DeviceTypeId.ToString();

                // A DeviceTypeId counts as a pattern when it is a RegExpIdentAttribute, or a
                // CustomIdentValue that reports regexp attributes. Such values skip reformatting
                // and are passed on as their plain text.
                bool iaIsRegExp = false;

                if (dtmDeviceIdentification.RuntimeFrameDeviceIdentificationEntry.DeviceTypeId is CustomIdentValue)
                {
                    CustomIdentValue civ = (CustomIdentValue)dtmDeviceIdentification.RuntimeFrameDeviceIdentificationEntry.DeviceTypeId;
                    iaIsRegExp = civ.HasRegexpAttributes();
                }
                if (dtmDeviceIdentification.RuntimeFrameDeviceIdentificationEntry.DeviceTypeId is RegExpIdentAttribute)
                {
                    iaIsRegExp = true;
                }

                if (!iaIsRegExp)
                {
                    // Empty text stays empty. Text that ReformatHex rejects with a FormatException
                    // is restored to the unchanged DeviceTypeId text, so a non-hex id still yields
                    // an item rather than an exception.
                    if (deviceTypeId.Length > 0)
                    {
                        try
                        {
                            deviceTypeId = HexConverter.ReformatHex(deviceTypeId, 2);
                        }
                        catch (FormatException)
                        {
                            deviceTypeId = dtmDeviceIdentification.RuntimeFrameDeviceIdentificationEntry.DeviceTypeId.ToString();
                        }
                    }
                }

                CustomIdentValue iav = new CustomIdentValue(
                    this.ProtocolSpecificNameIdTypeId.ToString(), 
                    deviceTypeId, 
                    NameIdTypeId);
                return dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(iav);
            }
            else return null;
        }

        /// <summary>
        /// Gets the DTM device identifications.
        /// </summary>
        /// <param name="deviceIdentification">
        /// The device identification.
        /// </param>
        /// <returns>
        /// The device identifications.
        /// </returns>
        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1126:PrefixCallsCorrectly", Justification = "Reviewed. Suppression is OK here.")]
        public override ReadOnlyCollection<IDeviceIdentificationItem> GetDtmDeviceIdentifications(
            IDtmDeviceIdentification deviceIdentification)
        {
            // Builds the DTM-side item list in a fixed order of known ids, then appends each
            // remaining custom attribute whose name is not yet used. A null deviceIdentification
            // is accepted: each known item is then created with a null attribute. The exception is
            // the bus protocol id, which is built from ProtocolId so that this item still carries
            // a value.
            Collection<IDeviceIdentificationItem> dtmDeviceIdentifications = new Collection<IDeviceIdentificationItem>();

            IIdentAttributeItem ianswRevision = deviceIdentification != null ? deviceIdentification.SoftwareRevision : null;
            DeviceIdentificationItem diiSwRevision = new DeviceIdentificationItem(
                NameIdSoftwareRevision, 
                this.ProtocolSpecificNameIdSoftwareRevision, 
                ianswRevision);
            dtmDeviceIdentifications.Add(diiSwRevision);

            IIdentAttributeItem ianhwRevision = deviceIdentification != null ? deviceIdentification.HardwareRevision : null;
            DeviceIdentificationItem diiHwRevision = new DeviceIdentificationItem(
                NameIdHardwareRevision,
                this.ProtocolSpecificNameIdHardwareRevision,
                ianhwRevision);
            dtmDeviceIdentifications.Add(diiHwRevision);

            IIdentAttributeItem iaCommanddRevision = deviceIdentification != null ? deviceIdentification.GetCustomIdentValue(NameIdCommandRevision) : null;
            DeviceIdentificationItem diiCmdRevision = new DeviceIdentificationItem(
                NameIdCommandRevision,
                this.ProtocolSpecificNameIdCommandRevision,
                iaCommanddRevision);
            dtmDeviceIdentifications.Add(diiCmdRevision);

            IIdentAttributeItem iaProfileRevision = deviceIdentification != null ? deviceIdentification.GetCustomIdentValue(NameIdProfileRevision) : null;
            DeviceIdentificationItem dii = new DeviceIdentificationItem(
                NameIdProfileRevision,
                this.ProtocolSpecificNameIdProfileRevision,
                iaProfileRevision);
            dtmDeviceIdentifications.Add(dii);

            IIdentAttributeItem iaDeviceTypeName = deviceIdentification != null ? deviceIdentification.GetCustomIdentValue(NameIdDeviceTypeName) : null;
            dii = new DeviceIdentificationItem(
                NameIdDeviceTypeName,
                this.ProtocolSpecificNameIdDeviceTypeName,
                iaDeviceTypeName);
            dtmDeviceIdentifications.Add(dii);

            // The type id item is given string.Empty as the extra constructor argument, while the
            // flag-like items further down are given "0".
            IIdentAttributeItem iaTypeId = deviceIdentification != null ? deviceIdentification.DeviceTypeId : null;
            dii = new DeviceIdentificationItem(
                NameIdTypeId,
                this.ProtocolSpecificNameIdTypeId,
                iaTypeId,
                string.Empty);
            dtmDeviceIdentifications.Add(dii);

            IIdentAttributeItem iaSubDeviceType = deviceIdentification != null ? deviceIdentification.GetCustomIdentValue(NameIdSubDeviceType) : null;
            dii = new DeviceIdentificationItem(
                NameIdSubDeviceType,
                this.ProtocolSpecificNameIdSubDeviceType,
                iaSubDeviceType);
            dtmDeviceIdentifications.Add(dii);

            IIdentAttributeItem iaManufacturerName = deviceIdentification != null ? deviceIdentification.GetCustomIdentValue(NameIdManufacturerName) : null;
            dii = new DeviceIdentificationItem(
                NameIdManufacturerName,
                this.ProtocolSpecificNameIdManufacturerName,
                iaManufacturerName);
            dtmDeviceIdentifications.Add(dii);

            IIdentAttributeItem iaManufacturer = deviceIdentification != null ? deviceIdentification.ManufacturerId : null;
            dii = new DeviceIdentificationItem(
                NameIdManufacturer,
                this.ProtocolSpecificNameIdManufacturer,
                iaManufacturer);
            dtmDeviceIdentifications.Add(dii);

            IIdentAttributeItem iaBusProtocol = deviceIdentification != null ? deviceIdentification.BusProtocol : null;
            dii = new DeviceIdentificationItem(
                NameIdBusProtocol,
                this.ProtocolSpecificNameIdBusProtocol,
                iaBusProtocol);
            dtmDeviceIdentifications.Add(dii);

            // With no identification, the value is an IdentAttributeItem2 wrapping a
            // DeviceScanValue built from the label text and this.ProtocolId. With an
            // identification, it is whatever custom value the identification holds under
            // NameIdBusProtocolId.
            IIdentAttributeItem iaBusProtocolId = deviceIdentification != null ? 
                deviceIdentification.GetCustomIdentValue(NameIdBusProtocolId) :
                new IdentAttributeItem2(this.ProtocolSpecificNameIdBusProtocolId.ToString(), new DeviceScanValue(this.ProtocolSpecificNameIdBusProtocolId.ToString(), this.ProtocolId));
            dii = new DeviceIdentificationItem(
                NameIdBusProtocolId,
                this.ProtocolSpecificNameIdBusProtocolId,
                iaBusProtocolId);
            dtmDeviceIdentifications.Add(dii);

            IIdentAttributeItem iaBusProtocolName = deviceIdentification != null ? deviceIdentification.GetCustomIdentValue(NameIdBusProtocolName) : null;
            dii = new DeviceIdentificationItem(
                NameIdBusProtocolName,
                this.ProtocolSpecificNameIdBusProtocolName,
                iaBusProtocolName);
            dtmDeviceIdentifications.Add(dii);

            IIdentAttributeItem iaDeviceRevisionLevel = deviceIdentification != null ? deviceIdentification.GetCustomIdentValue(NameIdDeviceRevisionLevel) : null;
            dii = new DeviceIdentificationItem(
                NameIdDeviceRevisionLevel,
                this.ProtocolSpecificNameIdDeviceRevisionLevel,
                iaDeviceRevisionLevel);
            dtmDeviceIdentifications.Add(dii);

            IIdentAttributeItem iaGenericRevision = deviceIdentification != null ? deviceIdentification.GetCustomIdentValue(NameIdGenericRevision) : null;
            dii = new DeviceIdentificationItem(
                NameIdGenericRevision,
                this.ProtocolSpecificNameIdGenericRevision,
                iaGenericRevision,
                "0");
            dtmDeviceIdentifications.Add(dii);

            IIdentAttributeItem iaClassification = deviceIdentification != null ? deviceIdentification.GetCustomIdentValue(NameIdClassification) : null;
            dii = new DeviceIdentificationItem(
                NameIdClassification,
                this.ProtocolSpecificNameIdClassification,
                iaClassification);
            dtmDeviceIdentifications.Add(dii);

            IIdentAttributeItem iaIsIDtm = deviceIdentification != null ? deviceIdentification.GetCustomIdentValue(NameIdIsIDtm) : null;
            dii = new DeviceIdentificationItem(
                NameIdIsIDtm,
                this.ProtocolSpecificNameIdIsIDtm,
                iaIsIDtm,
                "0");
            dtmDeviceIdentifications.Add(dii);

            IIdentAttributeItem iaIsOffAvail = deviceIdentification != null ? deviceIdentification.GetCustomIdentValue(NameIdIsOfflineAvailable) : null;
            dii = new DeviceIdentificationItem(
                NameIdIsOfflineAvailable,
                this.ProtocolSpecificNameIdIsOfflineAvailable,
                iaIsOffAvail,
                "0");
            dtmDeviceIdentifications.Add(dii);

            if (deviceIdentification != null)
            {
                // Add other identifications as custom propietary values.
                foreach (IIdentAttributeItem item in deviceIdentification.CustomIdentAttributes)
                {
                    // Each collected Id is compared with item.Name by ordinal equality. A custom
                    // attribute that shares a known id is dropped and the known item is kept. Of
                    // two custom attributes with the same name, only the first is added. For
                    // example, an attribute named like NameIdProfileRevision is skipped, while an
                    // unknown name is appended with its own ProtocolSpecificName.
                    if (dtmDeviceIdentifications.All(identificationItem => identificationItem.Id != item.Name))
                    {
                        dii = new DeviceIdentificationItem(item.Name, item.ProtocolSpecificName, item);
                        dtmDeviceIdentifications.Add(dii);
                    }
                }
            }

            return new ReadOnlyCollection<IDeviceIdentificationItem>(dtmDeviceIdentifications);
        }

        /// <summary>
        /// Determines whether [is DTM device type compatible if not identical] [the specified DTM device type].
        /// </summary>
        /// <param name="dtmDeviceType">
        /// The DTM device type.
        /// </param>
        /// <param name="physicalIdentificationItems">
        /// The physical identification items.
        /// </param>
        /// <param name="quality">
        /// The quality.
        /// </param>
        /// <returns>
        /// True if is DTM device type compatible if not identical; otherwise, false.
        /// </returns>
        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1126:PrefixCallsCorrectly", Justification = "Reviewed. Suppression is OK here.")]
        public override bool IsDtmDeviceTypeCompatible(
            IDtmDeviceTypeInfo dtmDeviceType,
            ReadOnlyCollection<IDeviceIdentificationItem> physicalIdentificationItems,
            int quality)
        {
            // Accepts whatever the base rule accepts, plus one extra case: rank 2 from
            // DetermineQualityLevel, where everything except the device revision level matched. In
            // that case the DTM is accepted when IsValueBiggerOrEqualAsVersion says the hardware
            // revision level is greater than or equal to the DTM's. The value 2 is declared again
            // here and has to stay equal to allMatchingDeviceIsGenericDevice in
            // DetermineQualityLevel.
            const int allMatchingDeviceIsGenericDevice = 2;

            if (base.IsDtmDeviceTypeCompatible(dtmDeviceType, physicalIdentificationItems, quality))
            {
                return true;
            }

            if (quality == allMatchingDeviceIsGenericDevice)
            {
                // Allow compatibility if the current revision is greater or equal to the one used by the DTM.
                if (dtmDeviceType == null || physicalIdentificationItems == null)
                {
                    return false;
                }

                // The bus protocol id item from the hardware list selects which DTM identification
                // set GetDtmIdentificationValue reads. Without that item no comparison is made and
                // the answer is false.
                IDeviceIdentificationItem deviceIdentificationItemBusProtocolId = 
                    ProtocolHandlerCommon.GetProtocolId(physicalIdentificationItems);
                if (deviceIdentificationItemBusProtocolId == null)
                {
                    return false;
                }

                // Check revision level. 
                IDeviceIdentificationItem revisionPhysical =
                    ProtocolHandlerCommon.GetHardwareIdentificationValue(
                        NameIdDeviceRevisionLevel,
                        physicalIdentificationItems);

                IDeviceIdentificationItem revisionDtm =
                    ProtocolHandlerCommon.GetDtmIdentificationValue(
                        NameIdDeviceRevisionLevel,
                        dtmDeviceType,
                        deviceIdentificationItemBusProtocolId);
                // Only the hardware-side value is null-checked. The DTM-side value is handed to
                // IsValueBiggerOrEqualAsVersion as it was returned.
                if (revisionPhysical != null)
                {
                    if (revisionPhysical.IsValueBiggerOrEqualAsVersion(revisionDtm))
                    {
                        return true;
                    }
                }

                return false;
            }

            return false;
        }

        /// <summary>
        /// Gets the physical device identifications.
        /// </summary>
        /// <param name="scanIdentificationInfo">
        /// Information about the scan identification.
        /// </param>
        /// <returns>
        /// The physical device identifications.
        /// </returns>
        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1126:PrefixCallsCorrectly", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "OK here")]
        public override ReadOnlyCollection<IDeviceIdentificationItem> GetPhysicalDeviceIdentifications(IScanIdentificationInfo scanIdentificationInfo)
        {
            // Turns a scan result into the hardware-side list in a fixed order: the general
            // Profibus items first, then the address, revision level, generic revision and
            // classification, then the IM items. A null scanIdentificationInfo yields the same
            // items with null attributes. Unlike GetDtmDeviceIdentifications, this list does not
            // append the scan's other custom attributes.
            Collection<IDeviceIdentificationItem> deviceIdentificationItems = new Collection<IDeviceIdentificationItem>();

            IIdentAttributeItem iaDeviceTag = scanIdentificationInfo != null ? scanIdentificationInfo.IdDeviceTag : null;
            // The device tag is given "-" as its extra argument and the type id is given
            // string.Empty; no other item in this list passes one.
            DeviceIdentificationItem dii = new DeviceIdentificationItem(
                NameIdDeviceTag,
                this.ProtocolSpecificNameIdDeviceTag,
                iaDeviceTag,
                "-");
            deviceIdentificationItems.Add(dii);

            IIdentAttributeItem iaSerialNumber = scanIdentificationInfo != null ? scanIdentificationInfo.IdSerialNumber : null;
            dii = new DeviceIdentificationItem(
                NameIdSerialNumber,
                this.ProtocolSpecificNameIdSerialNumber,
                iaSerialNumber);
            deviceIdentificationItems.Add(dii);

            IIdentAttributeItem iaHardwareRevision = scanIdentificationInfo != null ? scanIdentificationInfo.IdHardwareRevision : null;
            dii = new DeviceIdentificationItem(
                NameIdHardwareRevision,
                this.ProtocolSpecificNameIdHardwareRevision,
                iaHardwareRevision);
            deviceIdentificationItems.Add(dii);

            IIdentAttributeItem iaSoftwareRevision = scanIdentificationInfo != null ? scanIdentificationInfo.IdSoftwareRevision : null;
            dii = new DeviceIdentificationItem(
                NameIdSoftwareRevision,
                this.ProtocolSpecificNameIdSoftwareRevision,
                iaSoftwareRevision);
            deviceIdentificationItems.Add(dii);

            IIdentAttributeItem iaCommanddRevision = scanIdentificationInfo != null ? scanIdentificationInfo.GetCustomIdentValue(NameIdCommandRevision) : null;
            dii = new DeviceIdentificationItem(
                NameIdCommandRevision,
                this.ProtocolSpecificNameIdCommandRevision,
                iaCommanddRevision);
            deviceIdentificationItems.Add(dii);

            IIdentAttributeItem iaProfileRevision = scanIdentificationInfo != null ? scanIdentificationInfo.GetCustomIdentValue(NameIdProfileRevision) : null;
            dii = new DeviceIdentificationItem(
                NameIdProfileRevision,
                this.ProtocolSpecificNameIdProfileRevision,
                iaProfileRevision);
            deviceIdentificationItems.Add(dii);

            IIdentAttributeItem iaDeviceTypeName = scanIdentificationInfo != null ? scanIdentificationInfo.GetCustomIdentValue(NameIdDeviceTypeName) : null;
            dii = new DeviceIdentificationItem(
                NameIdDeviceTypeName,
                this.ProtocolSpecificNameIdDeviceTypeName,
                iaDeviceTypeName);
            deviceIdentificationItems.Add(dii);

            // The type id comes from IdType. UpdateScanIdentificationInfo replaced IdType with a
            // reformatted wrapper, and the PA path may have filled it from the ident number
            // lookup.
            IIdentAttributeItem iaTypeId = scanIdentificationInfo != null ? scanIdentificationInfo.IdType : null;
            dii = new DeviceIdentificationItem(
                NameIdTypeId,
                this.ProtocolSpecificNameIdTypeId,
                iaTypeId,
                string.Empty);
            deviceIdentificationItems.Add(dii);

            IIdentAttributeItem iaSubDeviceType = scanIdentificationInfo != null ? scanIdentificationInfo.GetCustomIdentValue(NameIdSubDeviceType) : null;
            dii = new DeviceIdentificationItem(
                NameIdSubDeviceType,
                this.ProtocolSpecificNameIdSubDeviceType,
                iaSubDeviceType);
            deviceIdentificationItems.Add(dii);

            IIdentAttributeItem iaManufacturerName = scanIdentificationInfo != null ? scanIdentificationInfo.GetCustomIdentValue(NameIdManufacturerName) : null;
            dii = new DeviceIdentificationItem(
                NameIdManufacturerName,
                this.ProtocolSpecificNameIdManufacturerName,
                iaManufacturerName);
            deviceIdentificationItems.Add(dii);

            IIdentAttributeItem iaManufacturer = scanIdentificationInfo != null ? scanIdentificationInfo.IdManufacturer : null;
            dii = new DeviceIdentificationItem(
                NameIdManufacturer,
                this.ProtocolSpecificNameIdManufacturer,
                iaManufacturer);
            deviceIdentificationItems.Add(dii);

            IIdentAttributeItem iaBusProtocol = scanIdentificationInfo != null ? scanIdentificationInfo.IdBusProtocol : null;
            dii = new DeviceIdentificationItem(
                NameIdBusProtocol,
                this.ProtocolSpecificNameIdBusProtocol,
                iaBusProtocol);
            deviceIdentificationItems.Add(dii);

            IIdentAttributeItem iaBusProtocolId = scanIdentificationInfo != null ? scanIdentificationInfo.GetCustomIdentValue(NameIdBusProtocolId) : null;
            dii = new DeviceIdentificationItem(
                NameIdBusProtocolId,
                this.ProtocolSpecificNameIdBusProtocolId,
                iaBusProtocolId);
            deviceIdentificationItems.Add(dii);

            IIdentAttributeItem iaBusProtocolName = scanIdentificationInfo != null ? scanIdentificationInfo.GetCustomIdentValue(NameIdBusProtocolName) : null;
            dii = new DeviceIdentificationItem(
                NameIdBusProtocolName,
                this.ProtocolSpecificNameIdBusProtocolName,
                iaBusProtocolName);
            deviceIdentificationItems.Add(dii);

            IIdentAttributeItem iaAddress = scanIdentificationInfo != null ? scanIdentificationInfo.IdAddress : null;
            dii = new DeviceIdentificationItem(
                NameIdAddress,
                this.ProtocolSpecificNameIdAddress,
                iaAddress);
            deviceIdentificationItems.Add(dii);

            IIdentAttributeItem iaDeviceRevisionLevel = scanIdentificationInfo != null ? scanIdentificationInfo.GetCustomIdentValue(NameIdDeviceRevisionLevel) : null;
            dii = new DeviceIdentificationItem(
                NameIdDeviceRevisionLevel,
                this.ProtocolSpecificNameIdDeviceRevisionLevel,
                iaDeviceRevisionLevel);
            deviceIdentificationItems.Add(dii);

            IIdentAttributeItem iaGenericRevision = scanIdentificationInfo != null ? scanIdentificationInfo.GetCustomIdentValue(NameIdGenericRevision) : null;
            dii = new DeviceIdentificationItem(
                NameIdGenericRevision,
                this.ProtocolSpecificNameIdGenericRevision,
                iaGenericRevision);
            deviceIdentificationItems.Add(dii);

            IIdentAttributeItem iaClassification = scanIdentificationInfo != null ? scanIdentificationInfo.GetCustomIdentValue(NameIdClassification) : null;
            dii = new DeviceIdentificationItem(
                NameIdClassification,
                this.ProtocolSpecificNameIdClassification,
                iaClassification);
            deviceIdentificationItems.Add(dii);

            // The twelve IM-related items are added for every device, but their values are filled
            // only when the scan went through OnlineProcessPaImDevice.
            IIdentAttributeItem iaImManufacturer = scanIdentificationInfo != null ? scanIdentificationInfo.GetCustomIdentValue(NameIdImManufacturer) : null;
            dii = new DeviceIdentificationItem(
                NameIdImManufacturer,
                this.ProtocolSpecificNameIdImManufacturer,
                iaImManufacturer);
            deviceIdentificationItems.Add(dii);

            IIdentAttributeItem iaImManufacturerName = scanIdentificationInfo != null ? scanIdentificationInfo.GetCustomIdentValue(NameIdImManufacturerName) : null;
            dii = new DeviceIdentificationItem(
                NameIdImManufacturerName,
                this.ProtocolSpecificNameIdImManufacturerName,
                iaImManufacturerName);
            deviceIdentificationItems.Add(dii);

            IIdentAttributeItem iaImSerialNumber = scanIdentificationInfo != null ? scanIdentificationInfo.GetCustomIdentValue(NameIdImSerialNumber) : null;
            dii = new DeviceIdentificationItem(
                NameIdImSerialNumber,
                this.ProtocolSpecificNameIdImSerialNumber,
                iaImSerialNumber);
            deviceIdentificationItems.Add(dii);

            IIdentAttributeItem iaImOrderId = scanIdentificationInfo != null ? scanIdentificationInfo.GetCustomIdentValue(NameIdImOrderId) : null;
            dii = new DeviceIdentificationItem(
                NameIdImOrderId,
                this.ProtocolSpecificNameIdImOrderId,
                iaImOrderId);
            deviceIdentificationItems.Add(dii);

            IIdentAttributeItem iaImHardwareRevision = scanIdentificationInfo != null ? scanIdentificationInfo.GetCustomIdentValue(NameIdImHardwareRevision) : null;
            dii = new DeviceIdentificationItem(
                NameIdImHardwareRevision,
                this.ProtocolSpecificNameIdImHardwareRevision,
                iaImHardwareRevision);
            deviceIdentificationItems.Add(dii);

            IIdentAttributeItem iaImSoftwareRevision = scanIdentificationInfo != null ? scanIdentificationInfo.GetCustomIdentValue(NameIdImSoftwareRevision) : null;
            dii = new DeviceIdentificationItem(
                NameIdImSoftwareRevision,
                this.ProtocolSpecificNameIdImSoftwareRevision,
                iaImSoftwareRevision);
            deviceIdentificationItems.Add(dii);

            IIdentAttributeItem iaImCommandRevision = scanIdentificationInfo != null ? scanIdentificationInfo.GetCustomIdentValue(NameIdImCommandRevision) : null;
            dii = new DeviceIdentificationItem(
                NameIdImCommandRevision,
                this.ProtocolSpecificNameIdImCommandRevision,
                iaImCommandRevision);
            deviceIdentificationItems.Add(dii);

            IIdentAttributeItem iaImDeviceRevisionLevel = scanIdentificationInfo != null ? scanIdentificationInfo.GetCustomIdentValue(NameIdImDeviceRevisionLevel) : null;
            dii = new DeviceIdentificationItem(
                NameIdImDeviceRevisionLevel,
                this.ProtocolSpecificNameIdImDeviceRevisionLevel,
                iaImDeviceRevisionLevel);
            deviceIdentificationItems.Add(dii);

            IIdentAttributeItem iaImTag = scanIdentificationInfo != null ? scanIdentificationInfo.GetCustomIdentValue(NameIdImTag) : null;
            dii = new DeviceIdentificationItem(
                NameIdImTag,
                this.ProtocolSpecificNameIdImTag,
                iaImTag);
            deviceIdentificationItems.Add(dii);

            return new ReadOnlyCollection<IDeviceIdentificationItem>(deviceIdentificationItems);
        }

        /// <summary>
        /// Gets the physical device identifications.
        /// </summary>
        /// <param name="deviceScanInfo">
        /// Information about device scan.
        /// </param>
        /// <returns>
        /// Collection of physical device identifications.
        /// </returns>
        public override ReadOnlyCollection<IDeviceIdentificationItem> GetPhysicalDeviceIdentifications(DeviceScanInfo deviceScanInfo)
        {
            // Unlike the other overload, this one throws on a null argument.
            if (deviceScanInfo == null)
            {
                throw new ArgumentNullException("deviceScanInfo");
            }

            // The values an FDT 2.0 scan delivers; the bus protocol stays "Profibus", which DetermineQualityLevel treats like "protocol_DP".
            Collection<IDeviceIdentificationItem> deviceIdentificationItems = new Collection<IDeviceIdentificationItem>();
            deviceIdentificationItems.Add(new DeviceIdentificationItem(NameIdDeviceTag, this.ProtocolSpecificNameIdDeviceTag, deviceScanInfo.Tag, "-"));
            deviceIdentificationItems.Add(new DeviceIdentificationItem(NameIdSerialNumber, this.ProtocolSpecificNameIdSerialNumber, deviceScanInfo.SerialNumber));
            deviceIdentificationItems.Add(new DeviceIdentificationItem(NameIdHardwareRevision, this.ProtocolSpecificNameIdHardwareRevision, deviceScanInfo.HardwareRevision));
            deviceIdentificationItems.Add(new DeviceIdentificationItem(NameIdSoftwareRevision, this.ProtocolSpecificNameIdSoftwareRevision, deviceScanInfo.SoftwareRevision));
            deviceIdentificationItems.Add(new DeviceIdentificationItem(NameIdTypeId, this.ProtocolSpecificNameIdTypeId, deviceScanInfo.DeviceTypeId));
            deviceIdentificationItems.Add(new DeviceIdentificationItem(NameIdManufacturer, this.ProtocolSpecificNameIdManufacturer, deviceScanInfo.ManufacturerId));
            deviceIdentificationItems.Add(new DeviceIdentificationItem(NameIdBusProtocol, this.ProtocolSpecificNameIdBusProtocol, new DeviceScanValue(this.ProtocolSpecificNameIdBusProtocol.ToString(), "Profibus")));
            // The bus protocol id is the scan's own ProtocolId converted with ToString.
            deviceIdentificationItems.Add(new DeviceIdentificationItem(NameIdBusProtocolId, this.ProtocolSpecificNameIdBusProtocolId, new DeviceScanValue(this.ProtocolSpecificNameIdBusProtocolId.ToString(), deviceScanInfo.ProtocolId.ToString())));
            deviceIdentificationItems.Add(new DeviceIdentificationItem(NameIdBusProtocolName, this.ProtocolSpecificNameIdBusProtocolName, new DeviceScanValue(this.ProtocolSpecificNameIdBusProtocolName.ToString(), "Profibus")));
            // A missing Address gives an empty address value rather than an exception.
            deviceIdentificationItems.Add(new DeviceIdentificationItem(NameIdAddress, this.ProtocolSpecificNameIdAddress, new DeviceScanValue(this.ProtocolSpecificNameIdAddress.ToString(), deviceScanInfo.Address != null ? deviceScanInfo.Address.Address : string.Empty)));

            return new ReadOnlyCollection<IDeviceIdentificationItem>(deviceIdentificationItems);
        }

        /// <summary>
        /// Updates the scan identification info.
        /// </summary>
        /// <param name="networkTopologyNodeCommChannel">
        /// The network topology node comm channel.
        /// </param>
        /// <param name="scanIdentificationInfo">
        /// Scan identification info.
        /// </param>
        /// <param name="reportError">
        /// The report error.
        /// </param>
        public override void UpdateScanIdentificationInfo(
            IFdtNetworkTopologyNodeCommChannel networkTopologyNodeCommChannel, 
            IScanIdentificationInfo scanIdentificationInfo, IReportError reportError)
        {
            // Runs one online identification of a Profibus device. Labels and baseline values are
            // written into scanIdentificationInfo first. The device is then read and classed as DP
            // or PA, and a PA device may later be upgraded to IM. The reader lives for the whole
            // method and is disposed by the using block, and GoOffline follows every successful
            // GoOnline.
            if (scanIdentificationInfo == null)
            {
                throw new ArgumentNullException("scanIdentificationInfo");
            }

            // Three retries are used when no channel is given. With a channel, the host's
            // CommunicationRetries value replaces that default, whatever that value is.
            int numberOfRetries = 3;

            if (networkTopologyNodeCommChannel != null)
            {
                numberOfRetries = networkTopologyNodeCommChannel.FdtContainer.Host.CommunicationRetries;
            }

            // The scan info reaches the state machine through an as cast, so an object that is not
            // an IFsmPhysicalDeviceInformation arrives as null.
            using (OnlineDeviceReader profibusOnlineDeviceReader =
                ProtocolHandlerProfibus.CreateOnlineDeviceReader(
                    networkTopologyNodeCommChannel,
                    scanIdentificationInfo as IFsmPhysicalDeviceInformation,
                    reportError,
                    numberOfRetries))
                {
                    scanIdentificationInfo.IdAddress.ProtocolSpecificName = this.ProtocolSpecificNameIdAddress;
                    // Profibus is a provisional value. OnlineProcessDpDevice,
                    // OnlineProcessPaDevice and OnlineProcessPaImDevice overwrite it. It remains
                    // when GoOnline fails, and DetermineQualityLevel then treats it like DP.
                    scanIdentificationInfo.IdBusProtocol.Value = "Profibus";
                    scanIdentificationInfo.IdBusProtocol.ProtocolSpecificName = this.ProtocolSpecificNameIdBusProtocol;
                    scanIdentificationInfo.IdManufacturer.ProtocolSpecificName = this.ProtocolSpecificNameIdManufacturer;

                    // The scanned type id text is normalised through ReformatHex at width 2. A
                    // FormatException from ReformatHex is not caught here, so it leaves the method
                    // before the device is read.
                    CustomIdentValue iav = new CustomIdentValue(
                        this.ProtocolSpecificNameIdTypeId.ToString(),
                        HexConverter.ReformatHex(scanIdentificationInfo.IdType.ToString(), 2),
                        NameIdTypeId);

                    // A new wrapper object replaces IdType, so the label has to be assigned again
                    // on that new object at the next step.
                    scanIdentificationInfo.IdType = scanIdentificationInfo.Host.WrapperFactory.CreateIdentAttribute(iav);
                    scanIdentificationInfo.IdType.ProtocolSpecificName = this.ProtocolSpecificNameIdTypeId;
                    scanIdentificationInfo.IdSoftwareRevision.ProtocolSpecificName = this.ProtocolSpecificNameIdSoftwareRevision;
                    scanIdentificationInfo.IdHardwareRevision.ProtocolSpecificName = this.ProtocolSpecificNameIdHardwareRevision;
                    scanIdentificationInfo.IdDeviceTag.ProtocolSpecificName = this.ProtocolSpecificNameIdDeviceTag;
                    scanIdentificationInfo.IdSerialNumber.ProtocolSpecificName = this.ProtocolSpecificNameIdSerialNumber;

                    IIdentAttributeItem iaBusProtocolId = scanIdentificationInfo.GetCustomIdentValue(NameIdBusProtocolId, true);
                    iaBusProtocolId.ProtocolSpecificName = this.ProtocolSpecificNameIdBusProtocolId;
                    iaBusProtocolId.Value = scanIdentificationInfo.ProtocolId.Value;

                    IIdentAttributeItem iaBusProtocolName = scanIdentificationInfo.GetCustomIdentValue(NameIdBusProtocolName, true);
                    iaBusProtocolName.ProtocolSpecificName = this.ProtocolSpecificNameIdBusProtocolName;
                    // The bus protocol name copies IdBusProtocol while it still holds Profibus. It
                    // keeps that value after the device class is later written into IdBusProtocol.
                    iaBusProtocolName.Value = scanIdentificationInfo.IdBusProtocol.Value;

                    IIdentAttributeItem iaGenericRevision = scanIdentificationInfo.GetCustomIdentValue(NameIdGenericRevision, true);
                    iaGenericRevision.ProtocolSpecificName = this.ProtocolSpecificNameIdGenericRevision;
                    // The generic revision is set to "0" without reading it from the device.
                    iaGenericRevision.Value = "0";

                    IIdentAttributeItem iaSubDeviceType = scanIdentificationInfo.GetCustomIdentValue(NameIdSubDeviceType, true);
                    iaSubDeviceType.ProtocolSpecificName = this.ProtocolSpecificNameIdSubDeviceType;

                    // As in AddDeviceIdentificationCustomIdentAttributes, a custom value literally
                    // named "SubDeviceType" overrides the sub device type only when it exists.
                    IIdentAttributeItem subDeviceTypeIai2 = scanIdentificationInfo.GetCustomIdentValue(
                        "SubDeviceType",
                        false);
                    if (subDeviceTypeIai2 != null)
                    {
                        iaSubDeviceType.Value = subDeviceTypeIai2.Value;
                    }

                    // Nothing is read when GoOnline fails. The values set above remain, and this
                    // method raises no error.
                    if (profibusOnlineDeviceReader.GoOnline())
                    {
                        try
                        {
                            // DIRECTORY_HEADER is read at slot 1, index 0; its validity and
                            // response length decide the device class.
                            ReadRequestResult directoryHeader = profibusOnlineDeviceReader.ReadRequest(
                                "DIRECTORY_HEADER", 
                                1, 
                                0);
                            if (!directoryHeader.Valid)
                            {
                                // Without a directory header the device is treated as a DP-Slave.
                                this.OnlineProcessDpDevice(scanIdentificationInfo);
                                return;
                            }

                            // A valid header with content means PA. A valid but empty response is
                            // handled as DP, the same as an invalid one. Exceptions from the PA
                            // path, such as the FdtException for a missing physical block, leave
                            // through the finally block, so GoOffline still runs.
                            if (directoryHeader.Response.Length > 0)
                            {
                                this.OnlineProcessPaDevice(
                                    profibusOnlineDeviceReader, 
                                    scanIdentificationInfo, 
                                    reportError, 
                                    directoryHeader);
                            }
                            else
                            {
                                this.OnlineProcessDpDevice(scanIdentificationInfo);
                            }
                        }
                        finally
                        {
                            // Runs on the normal path, on the early return after the DP case and
                            // on exceptions, so every path out of the try takes the device offline
                            // again.
                            profibusOnlineDeviceReader.GoOffline();
                        }
                    }
                }
        }

        /// <summary>
        /// This method creates an online device reader object for device specific communication.
        /// </summary>
        /// <param name="networkTopologyNodeCommChannel">
        /// The network topology node comm channel.
        /// </param>
        /// <param name="fsmPhysicalDeviceInformation">
        /// The fsm physical device information.
        /// </param>
        /// <param name="reportError">
        /// The report error.
        /// </param>
        /// <param name="retryLimit">
        /// The retry limit.
        /// </param>
        /// <returns>The device specific online device reader object created.</returns>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "OK here.")]
        private static OnlineDeviceReader CreateOnlineDeviceReader(
            IFdtNetworkTopologyNodeCommChannel networkTopologyNodeCommChannel,
            IFsmPhysicalDeviceInformation fsmPhysicalDeviceInformation, 
            IReportError reportError,
            int retryLimit)
        {
            // Builds the Profibus state machine from the device information, the channel and the
            // error sink, and initialises it before the reader wraps it. Ownership of the new
            // reader passes to the caller, which disposes it in a using block. retryLimit is
            // passed on unchanged.
            FsmProfibus12X profibus12XStateMachine =
                new FsmProfibus12X(fsmPhysicalDeviceInformation, networkTopologyNodeCommChannel, reportError);
            profibus12XStateMachine.Initialize();

            OnlineDeviceReader result = new OnlineDeviceReader(profibus12XStateMachine, retryLimit);

            return result;
        }

        /// <summary>
        /// Processes a device which has been detected as a DP-Slave device.
        /// </summary>
        /// <param name="scanIdentificationInfo">
        /// Buffer for storing identification item value.
        /// </param>
        private void OnlineProcessDpDevice(IScanIdentificationInfo scanIdentificationInfo)
        {
            // Marks the device as DP and blanks the profile revision, device revision level and
            // classification. The GetCustomIdentValue results with true are written without a null
            // check. The DP branch of DetermineQualityLevel rejects DTMs that declare a non-empty
            // profile revision, while a DP device's own value stays empty.
            scanIdentificationInfo.IdBusProtocol.Value = "protocol_DP";

            IIdentAttributeItem iaProfileRevision = scanIdentificationInfo.GetCustomIdentValue(NameIdProfileRevision, true);
            iaProfileRevision.ProtocolSpecificName = this.ProtocolSpecificNameIdProfileRevision;
            iaProfileRevision.Value = string.Empty;

            IIdentAttributeItem iaDeviceRevisionLevel = scanIdentificationInfo.GetCustomIdentValue(NameIdDeviceRevisionLevel, true);
            iaDeviceRevisionLevel.ProtocolSpecificName = this.ProtocolSpecificNameIdDeviceRevisionLevel;
            iaDeviceRevisionLevel.Value = string.Empty;

            IIdentAttributeItem iaClassification = scanIdentificationInfo.GetCustomIdentValue(NameIdClassification, true);
            iaClassification.ProtocolSpecificName = this.ProtocolSpecificNameIdClassification;
            iaClassification.Value = string.Empty;
        }

        /// <summary>
        /// Processes a device which has been detected as a profibus-PA device.
        /// </summary>
        /// <param name="profibusOnlineDeviceReader">
        /// Online device reader object used for special Profibus communication.
        /// </param>
        /// <param name="scanIdentificationInfo">
        /// Buffer to store identification information.
        /// </param>
        /// <param name="reportError">
        /// Error reporting object.
        /// </param>
        /// <param name="directoryHeader">
        /// Previous read profibus directory header response.
        /// </param>
        private void OnlineProcessPaDevice(
            OnlineDeviceReader profibusOnlineDeviceReader,
            IScanIdentificationInfo scanIdentificationInfo, 
            IReportError reportError,
            ReadRequestResult directoryHeader)
        {
            // Marks the device as PA before any read, so every early return or exception below
            // leaves protocol_PA in place. Only the IM step can change it again.
            scanIdentificationInfo.IdBusProtocol.Value = "protocol_PA";

            const int numberOfCldEsOffset = 8;
            // Two counts are taken from the header response at offsets 8 and 10, each with length
            // 2, as ByteArrayHandler reads them. numberOfCldEs positions the physical block entry
            // in the directory, and numberOfBlockDirEs tells how many block entries exist.
            int numberOfCldEs = (int)ByteArrayHandler.GetBytesFromByteArrayAsUInt32(directoryHeader.Response, numberOfCldEsOffset, 2);

            const int numberOfBlockDirEsOffset = 10;
            int numberOfBlockDirEs = (int)ByteArrayHandler.GetBytesFromByteArrayAsUInt32(directoryHeader.Response, numberOfBlockDirEsOffset, 2);

            // Check if at least one block directory entry for physical device block is available
            // because a transducer block could be missing.
            if (numberOfBlockDirEs < 1)
            {
                // Zero block entries is a hard failure. The FdtException propagates out of
                // UpdateScanIdentificationInfo after GoOffline runs.
                throw new FdtException(Resources.ItIsASevereErrorIfNoPhysicalBlockIsAvailable);
            }

            // Get block locations for physical and transducer block.
            ReadRequestResult directory = profibusOnlineDeviceReader.ReadRequest(
                "DIRECTORY", 
                1, 
                1);
            // An invalid DIRECTORY read at slot 1, index 1 ends PA processing with no error
            // reported. Only the bus protocol value has been set at that point.
            if (!directory.Valid)
            {
                return;
            }

            // The physical block location comes from the directory entry at position
            // numberOfCldEs, and the transducer block from the next one, numberOfCldEs + 1. For
            // example, with numberOfCldEs 3 the physical entry is 3 and the transducer entry is 4.
            BlockLocation physicalBlockLocation = profibusOnlineDeviceReader.GetBlockLocationForProfibus(directory.Response, numberOfCldEs);
            if (!physicalBlockLocation.Valid)
            {
                throw new FdtException(Resources.CouldNotGetBlockLocationOfFirstPhysicalBlock);
            }

            BlockLocation transducerBlockLocation = null;
            // !(x < 2) reads as x >= 2. A single block entry leaves transducerBlockLocation null,
            // which the transducer step treats as nothing to do.
            if (!(numberOfBlockDirEs < 2))
            {
                transducerBlockLocation = profibusOnlineDeviceReader.GetBlockLocationForProfibus(
                    directory.Response, 
                    numberOfCldEs + 1);
            }

            // The three steps run in order, and each later step needs the earlier one to succeed.
            // A failed physical block read skips both the transducer and IM steps, and a failed
            // transducer read skips IM. These failures are reported through reportError, not
            // thrown.
            if (!OnlineProcessPaDevicePhysicalBlock(profibusOnlineDeviceReader, scanIdentificationInfo, reportError, physicalBlockLocation))
            {
                return; 
            }

            // The value passed in as the method's numberOfCldEs parameter is numberOfBlockDirEs,
            // so the transducer step's count check works on the number of block entries.
            if (!OnlineProcessPaDeviceTransducerBlock(
                    profibusOnlineDeviceReader, 
                    scanIdentificationInfo, 
                    reportError, 
                    transducerBlockLocation, 
                    numberOfBlockDirEs))
            {
                return;
            }

            // Determine IM description.
            this.OnlineProcessPaImDevice(profibusOnlineDeviceReader, scanIdentificationInfo);
        }

        /// <summary>
        /// This method reads and processes the physical block of a PA device.
        /// </summary>
        /// <param name="profibusOnlineDeviceReader">The profibus online device reader to use.</param>
        /// <param name="scanIdentificationInfo">The scan identification info.</param>
        /// <param name="reportError">The reportError object used to indicate errors.</param>
        /// <param name="physicalBlockLocation">The physical block location.</param>
        /// <returns>True if the processing has succeeded, false otherwise.</returns>
        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1126:PrefixCallsCorrectly", Justification = "Reviewed. Suppression is OK here.")]
        private bool OnlineProcessPaDevicePhysicalBlock(
            OnlineDeviceReader profibusOnlineDeviceReader, 
            IScanIdentificationInfo scanIdentificationInfo, 
            IReportError reportError,
            BlockLocation physicalBlockLocation)
        {
            // Get PB_BLOCK_OBJECT.
            int slot = physicalBlockLocation.Slot;
            // Reads the PA physical block's identification parameters at index offsets from its
            // start, all in the block's slot. The offsets are: block object +0, tag +2, software
            // revision +8, hardware revision +9, manufacturer id +10, device id +11 and serial
            // number +12. Each invalid read reports an error and returns false at once, keeping
            // the values already written.
            int index = physicalBlockLocation.Index;

            ReadRequestResult pbBlockObject = profibusOnlineDeviceReader.ReadRequest(
                "PB_BLOCK_OBJECT", 
                slot, 
                index);
            if (!pbBlockObject.Valid)
            {
                reportError.ReportError(Resources.CouldNotReadPbBlockObject);
                return false;
            }

            StringBuilder pbBlockObjectProfileRevision = new StringBuilder();
            // The profile revision is the byte at offset 12 and the byte at offset 13 of the block
            // object, each written in decimal and joined by a dot. For example, bytes 3 and 2 give
            // "3.2".
            pbBlockObjectProfileRevision.Append(
                ByteArrayHandler
                .GetSingleByteFromByteArrayInStringAsByte(pbBlockObject.Response, 12)
                .ToString(CultureInfo.InvariantCulture));
            pbBlockObjectProfileRevision.Append(".");
            pbBlockObjectProfileRevision.Append(
                ByteArrayHandler
                .GetSingleByteFromByteArrayInStringAsByte(pbBlockObject.Response, 13)
                .ToString(CultureInfo.InvariantCulture));

            IIdentAttributeItem iaProfileRevision = scanIdentificationInfo.GetCustomIdentValue(NameIdProfileRevision, true);
            iaProfileRevision.ProtocolSpecificName = this.ProtocolSpecificNameIdProfileRevision;
            iaProfileRevision.Value = pbBlockObjectProfileRevision.ToString();

            // Get SoftwareRevision
            index = physicalBlockLocation.Index + 8;
            ReadRequestResult softwareRevision = profibusOnlineDeviceReader.ReadRequest(
                "SOFTWARE_REVISION",
                slot,
                index);
            if (!softwareRevision.Valid)
            {
                reportError.ReportError(Resources.CouldNotReadSoftwareRevision);
                return false;
            }

            // Leading and trailing white space is removed from each text read before it is stored.
            string revision = ByteArrayHandler.GetStringFromByteArray(softwareRevision.Response);
            revision = revision.Trim();

            scanIdentificationInfo.IdSoftwareRevision.Value = revision;

            // The same revision text fills three items, so a DTM's command revision and device
            // revision level are both compared against the PA device's software revision.
            IIdentAttributeItem iaCommanddRevision = scanIdentificationInfo.GetCustomIdentValue(NameIdCommandRevision, true);
            iaCommanddRevision.ProtocolSpecificName = this.ProtocolSpecificNameIdCommandRevision;
            iaCommanddRevision.Value = revision;

            IIdentAttributeItem iaDeviceRevisionLevel = scanIdentificationInfo.GetCustomIdentValue(NameIdDeviceRevisionLevel, true);
            iaDeviceRevisionLevel.ProtocolSpecificName = this.ProtocolSpecificNameIdDeviceRevisionLevel;
            iaDeviceRevisionLevel.Value = revision;

            // Get HardwareRevision
            index = physicalBlockLocation.Index + 9;
            ReadRequestResult hardwareRevision = profibusOnlineDeviceReader.ReadRequest(
                "HARDWARE_REVISION",
                slot,
                index);
            if (!hardwareRevision.Valid)
            {
                reportError.ReportError(Resources.CouldNotReadHardwareRevision);
                return false;
            }

            string hardwRevision = ByteArrayHandler.GetStringFromByteArray(hardwareRevision.Response);
            hardwRevision = hardwRevision.Trim();

            scanIdentificationInfo.IdHardwareRevision.Value = hardwRevision;

            // Get ManId
            index = physicalBlockLocation.Index + 10;
            ReadRequestResult manId = profibusOnlineDeviceReader.ReadRequest(
                "DEVICE_MAN_ID",
                slot,
                index);
            if (!manId.Valid)
            {
                reportError.ReportError(Resources.CouldNotReadDeviceManId);
                return false;
            }

            // The manufacturer id is decoded as an unsigned number from the whole response and
            // stored in decimal. The same number goes to GetManufacturerName, and its result is
            // stored even when it is empty because the table has no entry.
            uint manIdUint32 = ByteArrayHandler.GetBytesFromByteArrayAsUInt32(manId.Response);

            scanIdentificationInfo.IdManufacturer.Value = manIdUint32.ToString(CultureInfo.InvariantCulture);

            string manufacturerName = GetManufacturerName(manIdUint32);

            IIdentAttributeItem iaManufacturerName = scanIdentificationInfo.GetCustomIdentValue(NameIdManufacturerName, true);
            iaManufacturerName.ProtocolSpecificName = this.ProtocolSpecificNameIdManufacturerName;
            iaManufacturerName.Value = manufacturerName;

            // Get DeviceId
            index = physicalBlockLocation.Index + 11;
            ReadRequestResult deviceId = profibusOnlineDeviceReader.ReadRequest(
                "DEVICE_ID",
                slot,
                index);
            if (!deviceId.Valid)
            {
                reportError.ReportError(Resources.CouldNotReadDeviceId);
                return false;
            }

            string devId = ByteArrayHandler.GetStringFromByteArray(deviceId.Response);
            devId = devId.Trim();

            IIdentAttributeItem iaDeviceTypeName = scanIdentificationInfo.GetCustomIdentValue(NameIdDeviceTypeName, true);
            iaDeviceTypeName.ProtocolSpecificName = this.ProtocolSpecificNameIdDeviceTypeName;
            iaDeviceTypeName.Value = devId;

            // The ident number lookup runs only when the type id is still empty or "0x0000" and a
            // device id was read. XPath 1.0 string literals have no escape for quotes, so the
            // device id is wrapped in whichever quote character it does not contain. An id
            // containing both kinds skips the lookup. For example, device id AB'1 yields the
            // predicate DeviceId = "AB'1".
            if ((string.IsNullOrEmpty(scanIdentificationInfo.IdType.Value) || scanIdentificationInfo.IdType.Value == "0x0000") &&
                !string.IsNullOrEmpty(devId) && !(devId.Contains("'") && devId.Contains("\"")))
            {
                string quote = devId.Contains("'") ? "\"" : "'";
                string xpath = string.Format(CultureInfo.InvariantCulture, "{0:s}{1}{2}{1}{3:s}", "//IdentNumberLookup/DeviceType[DeviceId = ", quote, devId, "]/IdentNumber");

                // The lookup document is shared through ProtocolHandlerCommon. When it is missing,
                // or no DeviceType matches, the type id stays as it was.
                if (ProtocolHandlerCommon.ProfibusIdentNumberLookupInformation != null)
                {
                    XPathNavigator xpathNavigatorDocument = ProtocolHandlerCommon.ProfibusIdentNumberLookupInformation.CreateNavigator();

                    if (xpathNavigatorDocument != null)
                    {
                        XPathNavigator valueNode = xpathNavigatorDocument.SelectSingleNode(xpath);

                        if (valueNode != null)
                        {
                            // The first IdentNumber found is converted by
                            // HexConverter.ConvertIntToHex at width 2 and overwrites IdType's
                            // value in place. UpdateScanIdentificationInfo, by contrast, replaced
                            // the whole IdType object.
                            scanIdentificationInfo.IdType.Value = 
                                HexConverter.ConvertIntToHex(valueNode.Value, 2);
                        }
                    }
                }
            }

            // Get DeviceSerNum
            index = physicalBlockLocation.Index + 12;
            ReadRequestResult deviceSerNum = profibusOnlineDeviceReader.ReadRequest(
                "DEVICE_SER_NUM",
                slot,
                index);
            if (!deviceSerNum.Valid)
            {
                reportError.ReportError(Resources.CouldNotReadDeviceSerNum);
                return false;
            }

            string devSerNum = ByteArrayHandler.GetStringFromByteArray(deviceSerNum.Response);
            devSerNum = devSerNum.Trim();

            scanIdentificationInfo.IdSerialNumber.Value = devSerNum;

            // Get TagDesc
            index = physicalBlockLocation.Index + 2;
            // The tag is read last even though its offset, +2, is the lowest, so a failing tag
            // read still leaves the serial number and the other values filled.
            ReadRequestResult tagDesc = profibusOnlineDeviceReader.ReadRequest(
                "TAG_DESC",
                slot,
                index);
            if (!tagDesc.Valid)
            {
                reportError.ReportError(Resources.CouldNotReadTagDesc);
                return false;
            }

            string tDesc = ByteArrayHandler.GetStringFromByteArray(tagDesc.Response);
            tDesc = tDesc.Trim();

            scanIdentificationInfo.IdDeviceTag.Value = tDesc;

            // True means every read succeeded and OnlineProcessPaDevice may go on to the
            // transducer block.
            return true;
        }

        /// <summary>
        /// This method reads and processes the transduder block of a PA device.
        /// </summary>
        /// <param name="profibusOnlineDeviceReader">The profibus online device reader to use.</param>
        /// <param name="scanIdentificationInfo">The scan identification info.</param>
        /// <param name="reportError">The reportError object used to indicate errors.</param>
        /// <param name="transducerBlockLocation">The transducerBlockLocation.</param>
        /// <param name="numberOfCldEs">The number of CLD elements.</param>
        /// <returns>True if the processing has succeeded, false otherwise.</returns>
        private bool OnlineProcessPaDeviceTransducerBlock(
            OnlineDeviceReader profibusOnlineDeviceReader,
            IScanIdentificationInfo scanIdentificationInfo, 
            IReportError reportError,
            BlockLocation transducerBlockLocation,
            int numberOfCldEs)
        {
            // Returns true without reading when the count is below two or no location was
            // computed, so the device proceeds to the IM step with its classification unchanged.
            // Otherwise the block type at offset 2 of the TB_BLOCK_OBJECT response is mapped to a
            // classification text.
            if (numberOfCldEs < 2 || transducerBlockLocation == null)
            {
                return true;
            }

            // Get TB_BLOCK_OBJECT.
            int slot = transducerBlockLocation.Slot;
            int index = transducerBlockLocation.Index;
            ReadRequestResult tbBlockObject = profibusOnlineDeviceReader.ReadRequest(
                "TB_BLOCK_OBJECT",
                slot,
                index);
            // An invalid block object read is reported and returns false, which stops
            // OnlineProcessPaDevice before the IM step.
            if (!tbBlockObject.Valid)
            {
                reportError.ReportError(Resources.CouldNotReadTbBlockObject);
                return false;
            }

            byte blockType = ByteArrayHandler.GetSingleByteFromByteArrayInStringAsByte(tbBlockObject.Response, 2);
            string classification = string.Empty;

            // Codes 0x01 to 0x07 map to named classes, and 0xF0 to 0xF9 and 0xFD map to
            // dtmSpecific. Any other code, for example 0x00 or 0xFE, leaves the classification
            // empty.
            switch (blockType)
            {
                case 0x01:
                    // Pressure.
                    classification = "pressure";
                    break;

                case 0x02:
                    // Temperature.
                    classification = "temperature";
                    break;

                case 0x03:
                    // Flow.
                    classification = "flow";
                    break;

                case 0x04:
                    // Level.
                    classification = "level";
                    break;

                case 0x05:
                    // On/Off valve.
                    classification = "actuator";
                    break;
                case 0x06:
                    // Digital Input.
                    classification = "digitalInput";
                    break;

                case 0x07:
                    // Electro chemical analyser.
                    classification = "electrochemicalAnalyser";
                    break;
                case 0xF0:
                case 0xF1:
                case 0xF2:
                case 0xF3:
                case 0xF4:
                case 0xF5:
                case 0xF6:
                case 0xF7:
                case 0xF8:
                case 0xF9:
                    classification = "dtmSpecific";
                    break;
                case 0xfD:
                    classification = "dtmSpecific";
                    break;
            }

            // The classification item is written even when the text is empty, replacing any
            // earlier value, and the method still returns true for an unknown block type.
            IIdentAttributeItem iaClassification = scanIdentificationInfo.GetCustomIdentValue(NameIdClassification, true);
            iaClassification.ProtocolSpecificName = this.ProtocolSpecificNameIdClassification;
            iaClassification.Value = classification;

            return true;
        }

        /// <summary>
        /// Reads the im device.
        /// </summary>
        /// <param name="profibusOnlineDeviceReader">
        /// The profibus online device reader.
        /// </param>
        /// <param name="scanIdentificationInfo">
        /// The scan identification info.
        /// </param>
        private void OnlineProcessPaImDevice(
            OnlineDeviceReader profibusOnlineDeviceReader,
            IScanIdentificationInfo scanIdentificationInfo)
        {
            // Get IM
            int slot = 0;
            // Reads the device's IM records through slot 0, index 255. Each record is requested by
            // writing a request string and then reading back. A response counts only if it is
            // valid, long enough and starts with the same request string. A valid first record
            // switches the bus protocol to protocol_IM and fills the IM items, and a later request
            // fetches the IM tag. If the first record fails, nothing changes and the device stays
            // PA.
            int index = 255;

            // If the write fails, the read is skipped and the check below tests this
            // default-constructed result instead.
            ReadRequestResult im0BlockObject = new ReadRequestResult();

            if (profibusOnlineDeviceReader.WriteRequest(slot, index, "0800FDE8"))
            {
                im0BlockObject = profibusOnlineDeviceReader.ReadRequest("IM0_BLOCK_OBJECT", slot, index);
            }

            // The response text must be at least 0x88 (136) characters long. Its prefix is
            // compared case-insensitively with the written request string, so an answer to a
            // different request is not accepted.
            if (im0BlockObject.Valid && im0BlockObject.Response.Length >= 0x88 && im0BlockObject.Response.StartsWith("0800FDE8", StringComparison.OrdinalIgnoreCase))
            {
                scanIdentificationInfo.IdBusProtocol.Value = "protocol_IM";

                // The offsets are the values passed to ByteArrayHandler: the manufacturer number
                // at 14 with length 2, the order id text at 16 with length 20, and the serial
                // number text at 36 with length 16.
                uint immanid = ByteArrayHandler.GetBytesFromByteArrayAsUInt32(im0BlockObject.Response, 14, 2);

                IIdentAttributeItem iaImManufacturer = scanIdentificationInfo.GetCustomIdentValue(NameIdImManufacturer, true);
                iaImManufacturer.ProtocolSpecificName = this.ProtocolSpecificNameIdImManufacturer;
                iaImManufacturer.Value = immanid.ToString(CultureInfo.InvariantCulture);

                string manufacturerName = GetManufacturerName(immanid);

                IIdentAttributeItem iaImManufacturerName = scanIdentificationInfo.GetCustomIdentValue(NameIdImManufacturerName, true);
                iaImManufacturerName.ProtocolSpecificName = this.ProtocolSpecificNameIdImManufacturerName;
                iaImManufacturerName.Value = manufacturerName;

                string immordid = ByteArrayHandler.GetStringFromByteArray(im0BlockObject.Response, 16, 20);
                immordid = immordid.Trim();

                IIdentAttributeItem iaImOrderId = scanIdentificationInfo.GetCustomIdentValue(NameIdImOrderId, true);
                iaImOrderId.ProtocolSpecificName = this.ProtocolSpecificNameIdImOrderId;
                iaImOrderId.Value = immordid;

                string immsernum = ByteArrayHandler.GetStringFromByteArray(im0BlockObject.Response, 36, 16);
                immsernum = immsernum.Trim();

                IIdentAttributeItem iaImSerialNumber = scanIdentificationInfo.GetCustomIdentValue(NameIdImSerialNumber, true);
                iaImSerialNumber.ProtocolSpecificName = this.ProtocolSpecificNameIdImSerialNumber;
                iaImSerialNumber.Value = immsernum;

                // This result starts with an empty Response, so the length test in the software
                // revision step works even when the hardware revision step never issued the second
                // request.
                ReadRequestResult im1BlockObjectHardSoftRev = new ReadRequestResult() { Response = string.Empty };

                // When the four characters at 0x68 read "FFFF" (an ordinal, case-sensitive
                // comparison), the hardware revision is fetched as text at offset 12, length 16,
                // from a second record requested with its own write. That record must be at least
                // 0x80 (128) characters long, otherwise the IM hardware revision is left unset.
                // For any other four characters, the hardware revision is the number at offset 52,
                // length 2, written as decimal text.
                if (im0BlockObject.Response.Substring(0x68, 0x4) == "FFFF")
                {
                    if (profibusOnlineDeviceReader.WriteRequest(slot, index, "0800FDF8"))
                    {
                        im1BlockObjectHardSoftRev = profibusOnlineDeviceReader.ReadRequest("IM_BLOCK_OBJECT_HARDSOFTREV", slot, index);

                        if (im1BlockObjectHardSoftRev.Valid)
                        {
                            if (im1BlockObjectHardSoftRev.Response.Length >= 0x80)
                            {
                                string imhardrev = ByteArrayHandler.GetStringFromByteArray(im1BlockObjectHardSoftRev.Response, 12, 16);
                                imhardrev = imhardrev.Trim();

                                IIdentAttributeItem iaImHardwareRevision = scanIdentificationInfo.GetCustomIdentValue(NameIdImHardwareRevision, true);
                                iaImHardwareRevision.ProtocolSpecificName = this.ProtocolSpecificNameIdImHardwareRevision;
                                iaImHardwareRevision.Value = imhardrev;
                            }
                        }
                    }
                }
                else
                {
                    uint imhardrevint = ByteArrayHandler.GetBytesFromByteArrayAsUInt32(im0BlockObject.Response, 52, 2);
                    string imhardrev = imhardrevint.ToString(CultureInfo.InvariantCulture);
                    imhardrev = imhardrev.Trim();

                    IIdentAttributeItem iaImHardwareRevision = scanIdentificationInfo.GetCustomIdentValue(NameIdImHardwareRevision, true);
                    iaImHardwareRevision.ProtocolSpecificName = this.ProtocolSpecificNameIdImHardwareRevision;
                    iaImHardwareRevision.Value = imhardrev;
                }

                // When the eight characters at 0x6C read "0056FFFF", the software revision comes
                // from the second record at offset 28, length 16. That record is reused if the
                // hardware step already fetched one long enough, and requested again otherwise.
                // This text is stored without trimming, unlike the other IM strings. Any other
                // eight characters are decoded by GetIMSoftwareRevisionFromByteArray.
                if (im0BlockObject.Response.Substring(0x6C, 0x08) == "0056FFFF")
                {
                    if (im1BlockObjectHardSoftRev.Response.Length < 0x80)
                    {
                        if (profibusOnlineDeviceReader.WriteRequest(slot, index, "0800FDF8"))
                        {
                            im1BlockObjectHardSoftRev = profibusOnlineDeviceReader.ReadRequest("IM_BLOCK_OBJECT_HARDSOFTREV", slot, index);
                        }
                    }

                    if (im1BlockObjectHardSoftRev.Valid)
                    {
                        if (im1BlockObjectHardSoftRev.Response.Length >= 0x80)
                        {
                            string imsoftrev = ByteArrayHandler.GetStringFromByteArray(im1BlockObjectHardSoftRev.Response, 28, 16);

                            // One software revision value fills three items, as in the physical
                            // block step, where the software revision also sets the command
                            // revision and the device revision level.
                            IIdentAttributeItem iaImSoftwareRevision = scanIdentificationInfo.GetCustomIdentValue(NameIdImSoftwareRevision, true);
                            iaImSoftwareRevision.ProtocolSpecificName = this.ProtocolSpecificNameIdImSoftwareRevision;
                            iaImSoftwareRevision.Value = imsoftrev;

                            IIdentAttributeItem iaImCommandRevision = scanIdentificationInfo.GetCustomIdentValue(NameIdImCommandRevision, true);
                            iaImCommandRevision.ProtocolSpecificName = this.ProtocolSpecificNameIdImCommandRevision;
                            iaImCommandRevision.Value = imsoftrev;

                            IIdentAttributeItem iaImDeviceRevisionLevel = scanIdentificationInfo.GetCustomIdentValue(NameIdImDeviceRevisionLevel, true);
                            iaImDeviceRevisionLevel.ProtocolSpecificName = this.ProtocolSpecificNameIdImDeviceRevisionLevel;
                            iaImDeviceRevisionLevel.Value = imsoftrev;
                        }
                    }
                }
                else
                {
                    string imsoftrev = ByteArrayHandler.GetIMSoftwareRevisionFromByteArray(im0BlockObject.Response.Substring(0x6c, 0x08));

                    IIdentAttributeItem iaImSoftwareRevision = scanIdentificationInfo.GetCustomIdentValue(NameIdImSoftwareRevision, true);
                    iaImSoftwareRevision.ProtocolSpecificName = this.ProtocolSpecificNameIdImSoftwareRevision;
                    iaImSoftwareRevision.Value = imsoftrev;

                    IIdentAttributeItem iaImCommandRevision = scanIdentificationInfo.GetCustomIdentValue(NameIdImCommandRevision, true);
                    iaImCommandRevision.ProtocolSpecificName = this.ProtocolSpecificNameIdImCommandRevision;
                    iaImCommandRevision.Value = imsoftrev;

                    IIdentAttributeItem iaImDeviceRevisionLevel = scanIdentificationInfo.GetCustomIdentValue(NameIdImDeviceRevisionLevel, true);
                    iaImDeviceRevisionLevel.ProtocolSpecificName = this.ProtocolSpecificNameIdImDeviceRevisionLevel;
                    iaImDeviceRevisionLevel.Value = imsoftrev;
                }

                slot = 0;
                index = 255;

                // The IM1 record follows the same write-then-read pattern, with its own request
                // string and a 0x80 (128) character minimum. When it fails, only the IM tag is
                // missing and the other IM values stay set.
                ReadRequestResult im1BlockObject = new ReadRequestResult();

                if (profibusOnlineDeviceReader.WriteRequest(slot, index, "0800FDE9"))
                {
                    im1BlockObject = profibusOnlineDeviceReader.ReadRequest("IM1_BLOCK_OBJECT", slot, index);
                }

                if (im1BlockObject.Valid && im1BlockObject.Response.Length >=  0x80 && im1BlockObject.Response.StartsWith("0800FDE9", StringComparison.OrdinalIgnoreCase))
                {
                    // The IM tag is the trimmed text at offset 14 with length 32.
                    string imtag = ByteArrayHandler.GetStringFromByteArray(im1BlockObject.Response, 14, 32);
                    imtag = imtag.Trim();

                    IIdentAttributeItem iaImTag = scanIdentificationInfo.GetCustomIdentValue(NameIdImTag, true);
                    iaImTag.ProtocolSpecificName = this.ProtocolSpecificNameIdImTag;
                    iaImTag.Value = imtag;
                }
            }
        }

        #endregion
    }
}
