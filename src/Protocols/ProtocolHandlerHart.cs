/*
 * Maps HART field devices onto the FDT frame's identification model. It builds ordered lists of
 * identification items for DTM device types and for scanned physical devices, rates how well a DTM
 * type fits a device, and reads identification data from the device online.
 * UpdateScanIdentificationInfo drives the online path: it opens an OnlineDeviceReader, sends
 * command 0 first, and then sends the commands whose choice depends on what command 0 wrote into
 * the scan info, namely bus protocol version, manufacturer and command revision. Manufacturer,
 * device type and serial number lookups read static XML tables held by ProtocolHandlerCommon, so
 * every instance shares them. For DTM types with FDT major version 1, identification values are
 * decoded from the type's device information string, and each value gets one of the translatable
 * display names declared at the top.
 */
namespace LANLAVAN.BRAMENO.Fdt.Protocols
{
    using System;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Xml.XPath;

    using LANLAVAN.BRAMENO.Fdt.Plugin.Hart;
    using LANLAVAN.BRAMENO.Fdt.Properties;
    using LANLAVAN.BRAMENO.Fdt.Scanning;
    using LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineHart12X;
    using LANLAVAN.BRAMENO.Helpers;
    using global::Fdt.Dtm;

    /// <summary>
    /// Protocol handler for devices using HART protocol.
    /// </summary>
    [CLSCompliant(false)] // PR400557 - Hide warning. (correct datatype for underlying communication server)
    public class ProtocolHandlerHart : ProtocolHandlerBase
    {
        /// <summary>Name specific to the FDT protocol ID (Hart) for the identification item: SubDeviceType</summary>
        /// <remarks>Used by method GetDeviceIdentificationSubDeviceType in base class. Can be overwritten</remarks>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdSubDeviceType = new TranslatableString("ProtocolSpecificNameIdSubDeviceType_Hart", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);

        /// <summary>Name specific to the Hart protocol for the identification item: Address, NetworkAddress</summary>
        /// <remarks>Used by method GetDeviceIdentificationIdAddress in base class. Can be overwritten</remarks>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdAddress = new TranslatableString("ProtocolSpecificNameIdAddress_Hart", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);

        /// <summary>Name specific to the Hart protocol for the identification item: BusCategory</summary>
        /// <remarks>Used by method GetDeviceIdentificationIdBusCategory in base class. Can be overwritten</remarks>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdBusProtocol = new TranslatableString("ProtocolSpecificNameIdBusProtocol_Hart", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);

        /// <summary>Name specific to the Hart protocol for the identification item: BusProtocolId</summary>
        /// <remarks>Used by method AddDeviceIdentificationCustomIdentAttributes in derived classes. Can be overwritten</remarks>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdBusProtocolId = new TranslatableString("ProtocolSpecificNameIdBusProtocolId_Hart", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);

        /// <summary>Name specific to the Hart protocol for the identification item: BusProtocolName</summary>
        /// <remarks>Used by method AddDeviceIdentificationCustomIdentAttributes in derived classes. Can be overwritten</remarks>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdBusProtocolName = new TranslatableString("ProtocolSpecificNameIdBusProtocolName_Hart", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);

        /// <summary>Name specific to the Hart protocol for the identification item: BusProtocolVersion, NetworkVersion</summary>
        /// <remarks>Used by method GetDeviceIdentificationIdBusProtocolVersion in base class. Can be overwritten</remarks>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdBusProtocolVersion = new TranslatableString("ProtocolSpecificNameIdBusProtocolVersion_Hart", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);

        /// <summary>Name specific to the FDT protocol ID (Hart) for the identification item: Classification</summary>
        /// <remarks>Used in method GetDtmDeviceAndModeIdentifications in derived classes. Can be overwritten</remarks>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdClassification = new TranslatableString("ProtocolSpecificNameIdClassification_Hart", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);

        /// <summary>Name specific to the Hart protocol for the identification item: CommandRevision</summary>
        /// <remarks>Used by method AddDeviceIdentificationCustomIdentAttributes in derived classes. Can be overwritten</remarks>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdCommandRevision = new TranslatableString("ProtocolSpecificNameIdCommandRevision_Hart", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);

        /// <summary>Name specific to the FDT protocol ID (Hart) for the identification item: DeviceDescriptionRevision</summary>
        /// <remarks>Used in method GetDtmDeviceAndModeIdentifications in derived classes. Can be overwritten</remarks>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdDeviceDescriptionRevision = new TranslatableString("ProtocolSpecificNameIdDeviceDescriptionRevision_Hart", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);

        /// <summary>Name specific to the FDT protocol ID (Hart) for the identification item: DeviceRevisionLevel</summary>
        /// <remarks>Used in method GetDtmDeviceAndModeIdentifications in derived classes. Can be overwritten</remarks>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdDeviceRevisionLevel = new TranslatableString("ProtocolSpecificNameIdDeviceRevisionLevel_Hart", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);

        /// <summary>Name specific to the FDT protocol ID (Hart) for the identification item: DeviceCommandRevisionLevel</summary>
        /// <remarks>Used in method GetDtmDeviceAndModeIdentifications in derived classes. Can be overwritten</remarks>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameDeviceCommandRevisionLevel = new TranslatableString("ProtocolSpecificNameDeviceCommandRevisionLevel_Hart", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);

        /// <summary>Name specific to the Hart protocol for the identification item: DeviceTag, EnpTagManufacturersTag</summary>
        /// <remarks>Used by method GetDeviceIdentificationIdDeviceTag in base class. Can be overwritten</remarks>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdDeviceTag = new TranslatableString("ProtocolSpecificNameIdDeviceTag_Hart", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);

        /// <summary>Name specific to the Hart protocol for the identification item: DeviceTypeName</summary>
        /// <remarks>Used by method AddDeviceIdentificationCustomIdentAttributes in derived classes. Can be overwritten</remarks>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdDeviceTypeName = new TranslatableString("ProtocolSpecificNameIdDeviceTypeName_Hart", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);

        /// <summary>Name specific to the Hart protocol for the identification item: ExtendedOrderCode</summary>
        /// <remarks>Used by method GetPhysicalDeviceIdentifications in derived classes. Can be overwritten</remarks>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdEnpExtendedOrderCode = new TranslatableString("ProtocolSpecificNameIdEnpExtendedOrderCode_Hart", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);

        /// <summary>Name specific to the Hart protocol for the identification item: OrderCode</summary>
        /// <remarks>Used by method GetPhysicalDeviceIdentifications in derived classes. Can be overwritten</remarks>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdEnpOrderCode = new TranslatableString("ProtocolSpecificNameIdEnpOrderCode_Hart", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);

        /// <summary>Name specific to the Hart protocol for the identification item: SerialNumber</summary>
        /// <remarks>Used by method GetPhysicalDeviceIdentifications in derived classes. Can be overwritten</remarks>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdEnpSerialNumber = new TranslatableString("ProtocolSpecificNameIdEnpSerialNumber_Hart", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);

        /// <summary>Name specific to the Hart protocol for the identification item: SoftwareRevision (Enp)</summary>
        /// <remarks>Used by method GetPhysicalDeviceIdentifications in derived classes. Can be overwritten</remarks>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdEnpSoftwareRevision = new TranslatableString("ProtocolSpecificNameIdEnpSoftwareRevision_Hart", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);

        /// <summary>Name specific to the Hart protocol for the identification item: EnpTag</summary>
        /// <remarks>Used by method GetPhysicalDeviceIdentifications in derived classes. Can be overwritten</remarks>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdEnpTag = new TranslatableString("ProtocolSpecificNameIdEnpTag_Hart", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);

        /// <summary>Name specific to the Hart protocol for the identification item: EnpVersion</summary>
        /// <remarks>Used by method GetPhysicalDeviceIdentifications in derived classes. Can be overwritten</remarks>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdEnpVersion = new TranslatableString("ProtocolSpecificNameIdEnpVersion_Hart", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);

        /// <summary>Name specific to the Hart protocol for the identification item: GenericRevision</summary>
        /// <remarks>Used by method GetDtmDeviceAndModeIdentifications in derived classes. Can be overwritten</remarks>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdGenericRevision = new TranslatableString("ProtocolSpecificNameIdGenericRevision_Hart", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);

        /// <summary>Name specific to the Hart protocol for the identification item: HardwareRevision</summary>
        /// <remarks>Used by method GetDeviceIdentificationIdHardwareRevision in base class. Can be overwritten</remarks>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdHardwareRevision = new TranslatableString("ProtocolSpecificNameIdHardwareRevision_Hart", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);

        /// <summary>Name specific to the Hart protocol for the identification item: IsIDtm</summary>
        /// <remarks>Used by method AddDeviceIdentificationCustomIdentAttributes in derived classes. Can be overwritten</remarks>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdIsIDtm = new TranslatableString("ProtocolSpecificNameIdIsIDtm_Hart", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);

        /// <summary>Name specific to the Hart protocol for the identification item: IsOfflineAvailable</summary>
        /// <remarks>Used by method GetDtmDeviceAndModeIdentifications in derived classes. Can be overwritten</remarks>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdIsOfflineAvailable = new TranslatableString("ProtocolSpecificNameIdIsOfflineAvailable_Hart", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);

        /// <summary>Name specific to the Hart protocol for the identification item: ManufacturerId</summary>
        /// <remarks>Used by method GetDeviceIdentificationIdManufacturer in base class. Can be overwritten</remarks>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdManufacturer = new TranslatableString("ProtocolSpecificNameIdManufacturer_Hart", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);

        /// <summary>Name specific to the Hart protocol for the identification item: ManufacturerName</summary>
        /// <remarks>Used by method AddDeviceIdentificationCustomIdentAttributes in derived classes. Can be overwritten</remarks>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdManufacturerName = new TranslatableString("ProtocolSpecificNameIdManufacturerName_Hart", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);

        /// <summary>Name specific to the Hart protocol for the identification item: PhysicalLayer</summary>
        /// <remarks>Used by method GetPhysicalDeviceIdentifications in derived classes. Can be overwritten</remarks>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdPhysicalLayer = new TranslatableString("ProtocolSpecificNameIdPhysicalLayer_Hart", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);

        /// <summary>Name specific to the Hart protocol for the identification item: ProfileRevision</summary>
        /// <remarks>Used by method AddDeviceIdentificationCustomIdentAttributes in derived classes. Can be overwritten</remarks>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdProfileRevision = new TranslatableString("ProtocolSpecificNameIdProfileRevision_Hart", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);

        /// <summary>Name specific to the Hart protocol for the identification item: SerialNumber</summary>
        /// <remarks>Used by method GetDeviceIdentificationIdSerialNumber in base class. Can be overwritten</remarks>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdSerialNumber = new TranslatableString("ProtocolSpecificNameIdSerialNumber_Hart", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);

        /// <summary>Name specific to the Hart protocol for the identification item: SoftwareRevision</summary>
        /// <remarks>Used by method GetDeviceIdentificationIdSoftwareRevision in base class. Can be overwritten</remarks>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdSoftwareRevision = new TranslatableString("ProtocolSpecificNameIdSoftwareRevision_Hart", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);

        /// <summary>Name specific to the Hart protocol for the identification item: TypeId</summary>
        /// <remarks>Used by method GetDeviceIdentificationIdTypeId in base class. Can be overwritten</remarks>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdTypeId = new TranslatableString("ProtocolSpecificNameIdTypeId_Hart", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Gets the FDT protocol identifier
        /// </summary>
        public override string ProtocolId
        {
            get
            {
                // This value is also what GetDtmDeviceIdentifications puts into the default
                // BusProtocolId attribute it creates when no DTM identification is passed in.
                return ProtocolIdDefinitions.Hart;
            }
        }

        /// <summary>
        /// Gets the manufacturer name and the device type name for the specified manufacturer and device type ID.
        /// </summary>
        /// <param name="manufacturerId">Id of the device manufacturer</param>
        /// <param name="deviceTypeId">Id of the device type</param>
        /// <returns>The manufacturer name and the device type name.</returns>
        [SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase", Justification = "Reviewed. Suppression is OK here.")]
        public static ManufacturerNameDeviceTypeName GetManufacturerAndDeviceTypeName(uint manufacturerId, uint deviceTypeId)
        {
            // Both names start at whatever ManufacturerNameDeviceTypeName holds after
            // construction. Each name stays that way when the table is not loaded, when the
            // navigator cannot be created, or when no node matches, so callers always get an
            // object and never null.
            ManufacturerNameDeviceTypeName manufacturerDeviceTypeName = new ManufacturerNameDeviceTypeName();

            // e.i. for manufacturer id 17: "000011" (ConvertIntToHex() has one byte as minimum, but at maximum 2 bytes) --> "11"
            string manufacturerIdAsString = HexConverter.ConvertIntToHex(manufacturerId, 1);
            // Both ids go through the same hex conversion with a one-byte minimum, so the
            // manufacturer and device type strings are built the same way before they are joined
            // into one device id below.
            string deviceTypeIdAsString = HexConverter.ConvertIntToHex(deviceTypeId, 1);

            // Convert to at maximum 2 byte length. e.i. for manufacturer id 17: "000011"  --> "11"
            manufacturerIdAsString = manufacturerIdAsString.Substring(2);
            // The first two characters of each hex string are dropped. The strings are then
            // lowercased when placed into the XPath, and XPath string comparison is
            // case-sensitive, so the table's id attributes only match if they are stored in
            // lowercase hex.
            deviceTypeIdAsString = deviceTypeIdAsString.Substring(2);

            // Get the manufacturer name based on the manufacturer Id.
            string xPathManufacturer = string.Format(CultureInfo.InvariantCulture, "BRAMENO/HARTTables/T8-Manufacturers/Manufacturer[@id='{0:s}']/@name", manufacturerIdAsString.ToLowerInvariant());

            // AdditionalDeviceInformation is static state shared through ProtocolHandlerCommon.
            // The null check lets this method run before any table is loaded, returning unset
            // names instead of failing.
            if (ProtocolHandlerCommon.AdditionalDeviceInformation != null)
            {
                // A fresh navigator is created for each lookup, and the second lookup below
                // repeats the same null checks, so the two lookups stay independent: a missing
                // manufacturer entry does not stop the device type lookup.
                XPathNavigator treeNavigator = ProtocolHandlerCommon.AdditionalDeviceInformation.CreateNavigator();
                if (treeNavigator != null)
                {
                    // SelectSingleNode returns the first matching attribute node or null. If the
                    // table lists the same manufacturer id more than once, only the first entry is
                    // used.
                    XPathNavigator xPathNavigator = treeNavigator.SelectSingleNode(xPathManufacturer);
                    if (xPathNavigator != null)
                    {
                        // The manufacturer name is trimmed of surrounding white space, while the
                        // device type name below is stored exactly as it appears in the table.
                        manufacturerDeviceTypeName.ManufacturerName = xPathNavigator.Value.Trim();
                    }
                }
            }

            // Get the device type name based on the manufacturer Id and device type Id.
            string xPathDeviceType = string.Format(CultureInfo.InvariantCulture, "BRAMENO/HARTTables/T1-Devices/Device[@id='{0:s}{1:s}']/@name", manufacturerIdAsString.ToLowerInvariant(), deviceTypeIdAsString.ToLowerInvariant());

            // Device types are keyed by the manufacturer hex followed directly by the device type
            // hex in a single id attribute. A device type name is therefore only found together
            // with its manufacturer, and two manufacturers can reuse the same device type id
            // without clashing.
            if (ProtocolHandlerCommon.AdditionalDeviceInformation != null)
            {
                XPathNavigator treeNavigator = ProtocolHandlerCommon.AdditionalDeviceInformation.CreateNavigator();
                if (treeNavigator != null)
                {
                    XPathNavigator xPathNavigator = treeNavigator.SelectSingleNode(xPathDeviceType);
                    if (xPathNavigator != null)
                    {
                        manufacturerDeviceTypeName.DeviceTypeName = xPathNavigator.Value;
                    }
                }
            }

            // The callers in this class are OnlineProcessCommand0, which stores both names as
            // custom ident attributes, and the DeviceScanInfo overload of
            // GetPhysicalDeviceIdentifications, which adds them as items.
            return manufacturerDeviceTypeName;
        }

        /// <summary>
        /// Adds the protocol specific custom ident attributes to the device identification
        /// When the default wrapper is used, extends the DtmDeviceIdentification with custom ident attributes
        /// Implement this function when the default wrapper is used. Otherwise leave it empty
        /// </summary>
        /// <param name="dtmDeviceIdentification">Target DTM device identification</param>
        /// <param name="customIdentAttributes">Protocol specific (custom) ident attributes</param>
        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1126:PrefixCallsCorrectly", Justification = "Reviewed. Suppression is OK here.")]
        public override void AddDeviceIdentificationCustomIdentAttributes(IDtmDeviceIdentification dtmDeviceIdentification, Collection<IIdentAttributeItem> customIdentAttributes)
        {
            // Both arguments are mandatory. The method fills customIdentAttributes in place and
            // returns nothing, so the caller's collection collects every attribute added here.
            if (dtmDeviceIdentification == null)
            {
                throw new ArgumentNullException("dtmDeviceIdentification");
            }

            if (customIdentAttributes == null)
            {
                throw new ArgumentNullException("customIdentAttributes");
            }

            // Decode the AdditionalDeviceInformation XML-String which is held in deprecatedMethCommDeviceInformation.
            if (dtmDeviceIdentification.DeviceType.FdtVersion.Major == 1)
            {
                // Only FDT major version 1 device types are handled; for any other version the
                // method returns without adding anything. The regex match over
                // DeviceTypeInformation supplies named groups, of which deviceRevLevel,
                // deviceDescrRev and description are read in this method.
                Match match = ProtocolHandlerCommon.DecodeProprietaryMehtDeviceInformation(dtmDeviceIdentification.DeviceType.DeviceTypeInformation);

                // One variable is reused for every attribute. Each value is passed through the
                // host's wrapper factory before it is added, so the collection receives the
                // factory's result, not the CustomIdentValue object itself.
                OEMFDTContainer.Runtime.CustomIdentValue customIdentAttribute;
                if (match.Success)
                {
                    // The single deviceRevLevel group feeds three attributes: command revision,
                    // device revision level and device command revision level. When the pattern
                    // matches, all three carry the same value.
                    customIdentAttribute = new OEMFDTContainer.Runtime.CustomIdentValue(ProtocolSpecificNameIdCommandRevision.ToString(), match.Groups["deviceRevLevel"].Value, NameIdCommandRevision);
                    customIdentAttributes.Add(dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(customIdentAttribute));

                    customIdentAttribute = new OEMFDTContainer.Runtime.CustomIdentValue(ProtocolSpecificNameIdDeviceRevisionLevel.ToString(), match.Groups["deviceRevLevel"].Value, NameIdDeviceRevisionLevel);
                    customIdentAttributes.Add(dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(customIdentAttribute));

                    customIdentAttribute = new OEMFDTContainer.Runtime.CustomIdentValue(ProtocolSpecificNameDeviceCommandRevisionLevel.ToString(), match.Groups["deviceRevLevel"].Value, NameDeviceCommandRevisionLevel);
                    customIdentAttributes.Add(dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(customIdentAttribute));

                    // The device description revision comes from its own group, deviceDescrRev,
                    // and is independent of the revision level.
                    customIdentAttribute = new OEMFDTContainer.Runtime.CustomIdentValue(ProtocolSpecificNameIdDeviceDescriptionRevision.ToString(), match.Groups["deviceDescrRev"].Value, NameIdDeviceDescriptionRevision);
                    customIdentAttributes.Add(dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(customIdentAttribute));

                    // When the pattern matches, the description group becomes the device type
                    // name. This is the only attribute that the else branch also fills.
                    customIdentAttribute = new OEMFDTContainer.Runtime.CustomIdentValue(ProtocolSpecificNameIdDeviceTypeName.ToString(), match.Groups["description"].Value, NameIdDeviceTypeName);
                    customIdentAttributes.Add(dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(customIdentAttribute));
                }
                else
                {
                    // Without a match, the device type name falls back to the DTM device type's
                    // Name and no revision attributes are added on this path. Revision values can
                    // still come from the key lookups that follow.
                    customIdentAttribute = new OEMFDTContainer.Runtime.CustomIdentValue(ProtocolSpecificNameIdDeviceTypeName.ToString(), dtmDeviceIdentification.DeviceType.Name, NameIdDeviceTypeName);
                    customIdentAttributes.Add(dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(customIdentAttribute));
                }

                // Each call looks up one key in the device information and passes the neutral
                // name, the Hart display name and the same customIdentAttributes collection to
                // ProtocolHandlerCommon. These calls run whether or not the regex matched.
                ProtocolHandlerCommon.DecodeProprietaryMehtDeviceInformationItem(dtmDeviceIdentification, "PROFILE_REVISION", NameIdProfileRevision, ProtocolSpecificNameIdProfileRevision.ToString(), customIdentAttributes);
                ProtocolHandlerCommon.DecodeProprietaryMehtDeviceInformationItem(dtmDeviceIdentification, "IS_GENERIC", NameIdGenericRevision, ProtocolSpecificNameIdGenericRevision.ToString(), customIdentAttributes);
                ProtocolHandlerCommon.DecodeProprietaryMehtDeviceInformationItem(dtmDeviceIdentification, "IS_iDTM", NameIdIsIDtm, ProtocolSpecificNameIdIsIDtm.ToString(), customIdentAttributes);
                ProtocolHandlerCommon.DecodeProprietaryMehtDeviceInformationItem(dtmDeviceIdentification, "IS_OFFLINE_AVAILABLE", NameIdIsOfflineAvailable, ProtocolSpecificNameIdIsOfflineAvailable.ToString(), customIdentAttributes);
                // DEVICE_REVISION is looked up three times, once for each of the three revision
                // identifiers. This mirrors the three deviceRevLevel attributes added above.
                ProtocolHandlerCommon.DecodeProprietaryMehtDeviceInformationItem(dtmDeviceIdentification, "DEVICE_REVISION", NameIdCommandRevision, ProtocolSpecificNameIdCommandRevision.ToString(), customIdentAttributes);
                ProtocolHandlerCommon.DecodeProprietaryMehtDeviceInformationItem(dtmDeviceIdentification, "DEVICE_REVISION", NameIdDeviceRevisionLevel, ProtocolSpecificNameIdDeviceRevisionLevel.ToString(), customIdentAttributes);
                ProtocolHandlerCommon.DecodeProprietaryMehtDeviceInformationItem(dtmDeviceIdentification, "DEVICE_REVISION", NameDeviceCommandRevisionLevel, ProtocolSpecificNameDeviceCommandRevisionLevel.ToString(), customIdentAttributes);
                ProtocolHandlerCommon.DecodeProprietaryMehtDeviceInformationItem(dtmDeviceIdentification, "DD_REVISION", NameIdDeviceDescriptionRevision, ProtocolSpecificNameIdDeviceDescriptionRevision.ToString(), customIdentAttributes);

                // When GetCustomIdentValue is called with true, its result is used without a null
                // check. The call with false below may return null and is checked. The attribute
                // under NameIdSubDeviceType gets the Hart display name here, whether or not a
                // value exists.
                IIdentAttributeItem subDeviceTypeIdentAttribute = dtmDeviceIdentification.GetCustomIdentValue(NameIdSubDeviceType, true);
                subDeviceTypeIdentAttribute.ProtocolSpecificName = ProtocolSpecificNameIdSubDeviceType;
                // If an attribute exists under the literal key "SubDeviceType", its value is
                // copied into the NameIdSubDeviceType attribute. Values stored under that key
                // therefore show up under the neutral name. The same step appears in
                // UpdateScanIdentificationInfo.
                IIdentAttributeItem subDeviceTypeOldIdentAttribute = dtmDeviceIdentification.GetCustomIdentValue("SubDeviceType", false);
                if (subDeviceTypeOldIdentAttribute != null)
                {
                    subDeviceTypeIdentAttribute.Value = subDeviceTypeOldIdentAttribute.Value;
                }

                // Manufacturer name, bus protocol id and bus protocol name come straight from the
                // DTM identification and its vendor. They do not depend on the regex result and
                // are added in every version 1 case.
                customIdentAttribute = new OEMFDTContainer.Runtime.CustomIdentValue(ProtocolSpecificNameIdManufacturerName.ToString(), dtmDeviceIdentification.DeviceType.Vendor.Name, NameIdManufacturerName);
                customIdentAttributes.Add(dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(customIdentAttribute));

                customIdentAttribute = new OEMFDTContainer.Runtime.CustomIdentValue(ProtocolSpecificNameIdBusProtocolId.ToString(), dtmDeviceIdentification.BusProtocolId, NameIdBusProtocolId);
                customIdentAttributes.Add(dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(customIdentAttribute));

                customIdentAttribute = new OEMFDTContainer.Runtime.CustomIdentValue(ProtocolSpecificNameIdBusProtocolName.ToString(), dtmDeviceIdentification.BusProtocol.Value, NameIdBusProtocolName);
                customIdentAttributes.Add(dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(customIdentAttribute));

                // Classifications are joined in enumeration order, with
                // Resources.ClassificationDelimiter placed only between entries. For example, two
                // classifications A and B give A, then the delimiter, then B. With no
                // classifications, the attribute receives an empty string.
                StringBuilder identification = new StringBuilder();
                bool isFirst = true;
                foreach (IDtmDeviceClassification classification in dtmDeviceIdentification.DeviceType.Classifications)
                {
                    if (!isFirst)
                    {
                        identification.Append(Resources.ClassificationDelimiter);
                    }

                    identification.Append(classification.Classification);
                    isFirst = false;
                }

                // The classification attribute is the last one this method adds. Code that depends
                // on attribute order sees it after all the others.
                customIdentAttribute = new OEMFDTContainer.Runtime.CustomIdentValue(ProtocolSpecificNameIdClassification.ToString(), identification.ToString(), NameIdClassification);
                customIdentAttributes.Add(dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(customIdentAttribute));
            }
        }

        /// <summary>
        /// Return of a list of DeviceIdentifications for a scanned device
        /// </summary>
        /// <param name="proprietaryScanResult">IProprietaryScanHandlerData object</param>
        /// <returns>
        /// list of device identifications
        /// </returns>
        public override Collection<IScanIdentificationInfo> CreateProprietaryScanIdentifications(IProprietaryScanHandlerData proprietaryScanResult)
        {
            // No proprietary implementation, use common flow.
            return null;
        }

        /// <summary>
        /// Determines quality level and reason for decission to describe the compliance of the physical device with the DTM device (are they suitable to combine/ assign)
        /// </summary>
        /// <param name="dtmDeviceType">The DTM device type which should be checked if physical device (device identification items) is compatible to it</param>
        /// <param name="physicalIdentificationItems">Physical device identification items</param>
        /// <param name="details">The StringBuilder which will contain detailed information on the decission reason.</param>
        /// <returns>Quality level</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Refactor later.")]
        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1126:PrefixCallsCorrectly", Justification = "Reviewed. Suppression is OK here.")]
        public override int DetermineQualityLevel(IDtmDeviceTypeInfo dtmDeviceType, ReadOnlyCollection<IDeviceIdentificationItem> physicalIdentificationItems, StringBuilder details)
        {
            // The checks form a fixed chain and the first deciding check returns. The possible
            // levels are 8, 7, 5, 3, 6, 2 and 1, and 1 is returned only when every check passes.
            // When details is not null, each passed check appends a fragment ending in "->" and
            // the deciding check appends one ending in "=> Quality n.". A null details skips all
            // text but gives the same result. A null DTM type throws, while null identification
            // items are handled as a normal case.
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

                // Missing hardware information is checked before the enabled flag, so a disabled
                // DTM type still gets 8 when no items are given.
                return 8;
            }

            if (details != null)
            {
                // From here on, every fragment is appended to the same StringBuilder, so the
                // finished text reads as a left-to-right trace of the checks that were passed.
                details.Append("Hardware information available -> ");
            }

            // A disabled DTM type gets 7 before any identification value is compared.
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

            // The bus protocol id is the first identification value compared. A mismatch returns
            // 7, the same level as a disabled type, so the two cases can only be told apart by the
            // details text.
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

            // Placeholder DTMs stop at 5 before any manufacturer or type comparison. A placeholder
            // therefore never reaches levels 3, 6, 2 or 1.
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

            // For a generic DTM, a matching profile revision returns 3 here, before type and
            // manufacturer are compared. If the profile revision does not match, evaluation
            // continues with the type checks. Non-generic DTMs skip this block without adding
            // text.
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
                else
                {
                    if (details != null)
                    {
                        details.Append("IdProfileRevision does not match => continue.");
                    }
                }
            }

            // A mismatch in either the type id or the manufacturer enters this branch. The branch
            // appends its own generic and profile revision text to details before ending.
            if (!ProtocolHandlerCommon.IsIdTypeIdMatching(dtmDeviceType, physicalIdentificationItems) || !ProtocolHandlerCommon.IsIdManufacturerMatching(dtmDeviceType, physicalIdentificationItems))
            {
                if (details != null)
                {
                    details.Append("IdTypeId or IdManufacturer do not match -> ");
                }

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
                    else
                    {
                        if (details != null)
                        {
                            details.Append("IdProfileRevision does not match => Quality 6.");
                        }
                    }
                }
                else
                {
                    if (details != null)
                    {
                        details.Append("DTM is not generic => Quality 6.");
                    }
                }

                // Every path through the mismatch branch that does not return 3 ends here with 6.
                return 6;
            }

            if (details != null)
            {
                details.Append("IdTypeId and IdManufacturer do match -> ");
            }

            // Gets the IdentAttributeItem "CommandRevision" or "DeviceCommandRevisionLevel" from the custom ident attributes collection. 
            // If "CommandRevision" is null, "DeviceCommandRevisionLevel" will be checked. 
            // Additional check, seems that the prop. Ident value "CommandRevision" is not available in Hart.
            if (!ProtocolHandlerCommon.IsCustomIdentificationMatching(NameIdDeviceRevisionLevel, dtmDeviceType, physicalIdentificationItems) && !ProtocolHandlerCommon.IsCustomIdentificationMatching(NameDeviceCommandRevisionLevel, dtmDeviceType, physicalIdentificationItems))
            {
                if (details != null)
                {
                    details.Append("IdDeviceRevisionLevel does not match => Quality 2.");
                }

                // Level 2 means type and manufacturer match but neither revision level does.
                // IsDtmDeviceTypeCompatible gives exactly this level a second chance with a
                // greater-or-equal comparison.
                return 2;
            }

            if (details != null)
            {
                details.Append("IdDeviceRevisionLevel does match => Quality 1.");
            }

            // Example for a DTM that is enabled, has a matching bus protocol id, is neither a
            // placeholder nor generic, and matches type, manufacturer and device revision level.
            // Details reads "Hardware information available -> Device type enabled -> Bus category
            // matches -> DTM is not placeholder -> IdTypeId and IdManufacturer do match ->
            // IdDeviceRevisionLevel does match => Quality 1." and the method returns 1.
            return 1;
        }

        /// <summary>
        /// This methods returns the BusProtocol from the dtmDeviceIdentification.
        /// The property RuntimeFrameDeviceIdentification.ProtocolId is used als default value.
        /// Implement this method in a derived class if another implementation is required.
        /// The Ident element BusCategory must be handled in the same way as IdentElement DeviceTypeName
        /// </summary>
        /// <param name="dtmDeviceIdentification">Target dtm device identification</param>
        /// <returns>BusProtocol of the dtmDeviceIdentification</returns>
        /// <exception cref="System.ArgumentNullException">Thrown when an input parameter is null.</exception>
        public override IIdentAttributeItem GetDeviceIdentificationIdBusProtocol(IDtmDeviceIdentification dtmDeviceIdentification)
        {
            // Only FDT major version 1 gets a bus protocol attribute. Its value is always the
            // fixed text HART with the Hart display name, and any other version returns null.
            if (dtmDeviceIdentification == null)
            {
                throw new ArgumentNullException("dtmDeviceIdentification");
            }

            if (dtmDeviceIdentification.DeviceType.FdtVersion.Major == 1)
            {
                OEMFDTContainer.Runtime.CustomIdentValue ident = new OEMFDTContainer.Runtime.CustomIdentValue(ProtocolSpecificNameIdBusProtocol.ToString(), "HART", NameIdBusProtocol);
                return dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(ident);
            }

            return null;
        }

        /// <summary>
        /// Gets the manufacturer Id
        /// </summary>
        /// <param name="dtmDeviceIdentification">Target dtm device identification</param>
        /// <returns>The ManufacturerIdIdentAttribute derived from the given dtmDeviceIdentification</returns>
        /// <exception cref="System.ArgumentNullException">Thrown when an input parameter is null.</exception>
        public override IIdentAttributeItem GetDeviceIdentificationIdManufacturer(IDtmDeviceIdentification dtmDeviceIdentification)
        {
            if (dtmDeviceIdentification == null)
            {
                throw new ArgumentNullException("dtmDeviceIdentification");
            }

            if (dtmDeviceIdentification.DeviceType.FdtVersion.Major == 1)
            {
                // Decode the AdditionalDeviceInformation XML-String which is held in deprecatedMethCommDeviceInformation.
                Match match = ProtocolHandlerCommon.DecodeProprietaryMehtDeviceInformation(dtmDeviceIdentification.DeviceType.DeviceTypeInformation);
                // For FDT major version 1, the manufacturer comes from the manufacturer group of
                // the decoded device information. If the pattern does not match, the runtime
                // frame's ManufacturerId entry is wrapped instead. Other versions return null.
                if (match.Success)
                {
                    OEMFDTContainer.Runtime.CustomIdentValue customIdentAttribute = new OEMFDTContainer.Runtime.CustomIdentValue(ProtocolSpecificNameIdManufacturer.ToString(), match.Groups["manufacturer"].Value, NameIdManufacturer);
                    return dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(customIdentAttribute);
                }
                else
                {
                    // The fallback wraps the runtime frame's own attribute object, so it keeps
                    // that entry's name, not the Hart display name used in the matched case.
                    OEMFDTContainer.Runtime.IdentAttribute identificationItem = dtmDeviceIdentification.RuntimeFrameDeviceIdentificationEntry.ManufacturerId;
                    return dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(identificationItem);
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the software.
        /// </summary>
        /// <param name="dtmDeviceIdentification">Target dtm device identification</param>
        /// <returns>The SoftwareRevisionIdentAttribute derived from the given dtmDeviceIdentification</returns>
        /// <exception cref="System.ArgumentNullException">Thrown when an input parameter is null.</exception>
        public override IIdentAttributeItem GetDeviceIdentificationIdSoftwareRevision(IDtmDeviceIdentification dtmDeviceIdentification)
        {
            if (dtmDeviceIdentification == null)
            {
                throw new ArgumentNullException("dtmDeviceIdentification");
            }

            if (dtmDeviceIdentification.DeviceType.FdtVersion.Major == 1)
            {
                // Decode the AdditionalDeviceInformation XML-String which is held in deprecatedMethCommDeviceInformation.
                Match match = ProtocolHandlerCommon.DecodeProprietaryMehtDeviceInformation(dtmDeviceIdentification.DeviceType.DeviceTypeInformation);
                // The software revision is taken from the deviceRevLevel group, the same group
                // that supplies the three revision attributes in
                // AddDeviceIdentificationCustomIdentAttributes. Without a match, the runtime
                // frame's SoftwareRevision entry is used. Other FDT versions return null.
                if (match.Success)
                {
                    OEMFDTContainer.Runtime.CustomIdentValue customIdentAttribute = new OEMFDTContainer.Runtime.CustomIdentValue(ProtocolSpecificNameIdSoftwareRevision.ToString(), match.Groups["deviceRevLevel"].Value, NameIdSoftwareRevision);
                    return dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(customIdentAttribute);
                }
                else
                {
                    OEMFDTContainer.Runtime.IdentAttribute identificationItem = dtmDeviceIdentification.RuntimeFrameDeviceIdentificationEntry.SoftwareRevision;
                    return dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(identificationItem);
                }
            }

            return null;
        }

        /// <summary>
        /// Return of a protocol specific TypeId (converted from an uint by the RuntimeFrame flow).
        /// Implement this method in a derived class if a protocol specific item should be generated, 
        /// otherwise this item will not be available.
        /// </summary>
        /// <param name="dtmDeviceIdentification">Target dtm device identification</param>
        /// <returns>
        ///   <see cref="IIdentAttributeItem"/> object
        /// </returns>
        /// <exception cref="System.ArgumentNullException">Thrown when an input parameter is null.</exception>
        public override IIdentAttributeItem GetDeviceIdentificationIdTypeId(IDtmDeviceIdentification dtmDeviceIdentification)
        {
            if (dtmDeviceIdentification == null)
            {
                throw new ArgumentNullException("dtmDeviceIdentification");
            }

            if (dtmDeviceIdentification.DeviceType.FdtVersion.Major == 1)
            {
                // Decode the AdditionalDeviceInformation XML-String which is held in deprecatedMethCommDeviceInformation.
                Match match = ProtocolHandlerCommon.DecodeProprietaryMehtDeviceInformation(dtmDeviceIdentification.DeviceType.DeviceTypeInformation);
                // Only the deviceTypeId group is used. Unlike the manufacturer and software
                // revision getters there is no runtime frame fallback, so a failed match also
                // returns null.
                if (match.Success)
                {
                    OEMFDTContainer.Runtime.CustomIdentValue customIdentAttribute = new OEMFDTContainer.Runtime.CustomIdentValue(ProtocolSpecificNameIdTypeId.ToString(), match.Groups["deviceTypeId"].Value, NameIdTypeId);
                    return dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(customIdentAttribute);
                }
            }

            return null;
        }

        /// <summary>
        /// Adds the protocol specific ident attributes (protocol specific names, DTM device identification) to the device identification items.
        /// The standard flow will always add required ident attributes from the device-, and dtm-identification. 
        /// Single device identification items can be changed or removed later, to add protocol specific ident attributes can be sufficient here.
        /// Create a devices identification items collection when protocol specific information have to be taken into account explicitly. 
        /// In this case may use properties and provide a protocol specific name.
        /// (Do not use ...Available-, AccessAvailable-, enabled- properties. This is handled by the standard flow)
        /// </summary>
        /// <param name="deviceIdentification">DTM device identification</param>
        /// <returns><see cref="ReadOnlyCollection{T}" /> object</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Refactor later.")]
        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1126:PrefixCallsCorrectly", Justification = "Reviewed. Suppression is OK here.")]
        public override ReadOnlyCollection<IDeviceIdentificationItem> GetDtmDeviceIdentifications(IDtmDeviceIdentification deviceIdentification)
        {
            // Items are added in a fixed order, one for each standard identifier, whether or not a
            // value exists. A null deviceIdentification is accepted and yields the same list with
            // null attributes, except for BusProtocolId.
            Collection<IDeviceIdentificationItem> deviceIdentificationItems = new Collection<IDeviceIdentificationItem>();

            // Standard ident attributes. 
            // Delegates from base implementation taken over as far as possible.
            IIdentAttributeItem identAttribute;

            // Each group of three lines follows one pattern: read one attribute, pair it with the
            // neutral id and the Hart display name, and append it. The order of these groups is
            // the order consumers of the returned collection see.
            identAttribute = deviceIdentification != null ? deviceIdentification.SoftwareRevision : null;
            IDeviceIdentificationItem identificationItem = new DeviceIdentificationItem(NameIdSoftwareRevision, ProtocolSpecificNameIdSoftwareRevision, identAttribute);
            deviceIdentificationItems.Add(identificationItem);

            identAttribute = deviceIdentification != null ? deviceIdentification.HardwareRevision : null;
            identificationItem = new DeviceIdentificationItem(NameIdHardwareRevision, ProtocolSpecificNameIdHardwareRevision, identAttribute);
            deviceIdentificationItems.Add(identificationItem);

            // Command revision, profile revision and device type name are custom attributes. On
            // FDT version 1 types they are the ones AddDeviceIdentificationCustomIdentAttributes
            // adds, and here they are read back by their neutral names.
            identAttribute = deviceIdentification != null ? deviceIdentification.GetCustomIdentValue(NameIdCommandRevision) : null;
            identificationItem = new DeviceIdentificationItem(NameIdCommandRevision, ProtocolSpecificNameIdCommandRevision, identAttribute);
            deviceIdentificationItems.Add(identificationItem);

            identAttribute = deviceIdentification != null ? deviceIdentification.GetCustomIdentValue(NameIdProfileRevision) : null;
            identificationItem = new DeviceIdentificationItem(NameIdProfileRevision, ProtocolSpecificNameIdProfileRevision, identAttribute);
            deviceIdentificationItems.Add(identificationItem);

            identAttribute = deviceIdentification != null ? deviceIdentification.GetCustomIdentValue(NameIdDeviceTypeName) : null;
            identificationItem = new DeviceIdentificationItem(NameIdDeviceTypeName, ProtocolSpecificNameIdDeviceTypeName, identAttribute);
            deviceIdentificationItems.Add(identificationItem);

            identAttribute = deviceIdentification != null ? deviceIdentification.DeviceTypeId : null;
            identificationItem = new DeviceIdentificationItem(NameIdTypeId, ProtocolSpecificNameIdTypeId, identAttribute);
            deviceIdentificationItems.Add(identificationItem);

            // SubDeviceType is read under NameIdSubDeviceType, the key into which the
            // "SubDeviceType" value is copied elsewhere in this class.
            identAttribute = deviceIdentification != null ? deviceIdentification.GetCustomIdentValue(NameIdSubDeviceType) : null;
            identificationItem = new DeviceIdentificationItem(NameIdSubDeviceType, ProtocolSpecificNameIdSubDeviceType, identAttribute);
            deviceIdentificationItems.Add(identificationItem);

            identAttribute = deviceIdentification != null ? deviceIdentification.GetCustomIdentValue(NameIdManufacturerName) : null;
            identificationItem = new DeviceIdentificationItem(NameIdManufacturerName, ProtocolSpecificNameIdManufacturerName, identAttribute);
            deviceIdentificationItems.Add(identificationItem);

            identAttribute = deviceIdentification != null ? deviceIdentification.ManufacturerId : null;
            identificationItem = new DeviceIdentificationItem(NameIdManufacturer, ProtocolSpecificNameIdManufacturer, identAttribute);
            deviceIdentificationItems.Add(identificationItem);

            identAttribute = deviceIdentification != null ? deviceIdentification.BusProtocol : null;
            identificationItem = new DeviceIdentificationItem(NameIdBusProtocol, ProtocolSpecificNameIdBusProtocol, identAttribute);
            deviceIdentificationItems.Add(identificationItem);

            // BusProtocolId is the one item that always gets an attribute. When there is no
            // identification, it receives a new IdentAttributeItem2 whose value is this handler's
            // ProtocolId.
            identAttribute = deviceIdentification != null ? deviceIdentification.GetCustomIdentValue(NameIdBusProtocolId) : new DefaultWrapper.IdentAttributeItem2(ProtocolSpecificNameIdBusProtocolId.ToString(), new DeviceScanValue(ProtocolSpecificNameIdBusProtocolId.ToString(), ProtocolId));
            identificationItem = new DeviceIdentificationItem(NameIdBusProtocolId, ProtocolSpecificNameIdBusProtocolId, identAttribute);
            deviceIdentificationItems.Add(identificationItem);

            identAttribute = deviceIdentification != null ? deviceIdentification.GetCustomIdentValue(NameIdBusProtocolName) : null;
            identificationItem = new DeviceIdentificationItem(NameIdBusProtocolName, ProtocolSpecificNameIdBusProtocolName, identAttribute);
            deviceIdentificationItems.Add(identificationItem);

            // Device revision level and device command revision level are both listed, matching
            // the two revision values that DetermineQualityLevel and IsDtmDeviceTypeCompatible
            // compare.
            identAttribute = deviceIdentification != null ? deviceIdentification.GetCustomIdentValue(NameIdDeviceRevisionLevel) : null;
            identificationItem = new DeviceIdentificationItem(NameIdDeviceRevisionLevel, ProtocolSpecificNameIdDeviceRevisionLevel, identAttribute);
            deviceIdentificationItems.Add(identificationItem);

            identAttribute = deviceIdentification != null ? deviceIdentification.GetCustomIdentValue(NameDeviceCommandRevisionLevel) : null;
            identificationItem = new DeviceIdentificationItem(NameDeviceCommandRevisionLevel, ProtocolSpecificNameDeviceCommandRevisionLevel, identAttribute);
            deviceIdentificationItems.Add(identificationItem);

            identAttribute = deviceIdentification != null ? deviceIdentification.GetCustomIdentValue(NameIdDeviceDescriptionRevision) : null;
            identificationItem = new DeviceIdentificationItem(NameIdDeviceDescriptionRevision, ProtocolSpecificNameIdDeviceDescriptionRevision, identAttribute);
            deviceIdentificationItems.Add(identificationItem);

            identAttribute = deviceIdentification != null ? deviceIdentification.GetCustomIdentValue(NameIdGenericRevision) : null;
            // Generic revision, IsIDtm and IsOfflineAvailable pass "0" as an extra constructor
            // argument, unlike the other items built here.
            identificationItem = new DeviceIdentificationItem(NameIdGenericRevision, ProtocolSpecificNameIdGenericRevision, identAttribute, "0");
            deviceIdentificationItems.Add(identificationItem);

            identAttribute = deviceIdentification != null ? deviceIdentification.GetCustomIdentValue(NameIdClassification) : null;
            identificationItem = new DeviceIdentificationItem(NameIdClassification, ProtocolSpecificNameIdClassification, identAttribute);
            deviceIdentificationItems.Add(identificationItem);

            identAttribute = deviceIdentification != null ? deviceIdentification.GetCustomIdentValue(NameIdIsIDtm) : null;
            identificationItem = new DeviceIdentificationItem(NameIdIsIDtm, ProtocolSpecificNameIdIsIDtm, identAttribute, "0");
            deviceIdentificationItems.Add(identificationItem);

            identAttribute = deviceIdentification != null ? deviceIdentification.GetCustomIdentValue(NameIdIsOfflineAvailable) : null;
            identificationItem = new DeviceIdentificationItem(NameIdIsOfflineAvailable, ProtocolSpecificNameIdIsOfflineAvailable, identAttribute, "0");
            deviceIdentificationItems.Add(identificationItem);

            // Add special remaining custom ident attributes additionally. Take custom ident attributes which are not already available.
            if (deviceIdentification != null)
            {
                // Custom attributes whose Name differs from every Id already in the list are
                // appended with their own name and display name. The check also sees items
                // appended inside this loop, so only the first of several attributes with the same
                // Name is added. For example, a custom attribute named like NameIdCommandRevision
                // is skipped because that item already exists.
                foreach (IIdentAttributeItem item in deviceIdentification.CustomIdentAttributes)
                {
                    if (deviceIdentificationItems.All(identificationItem1 => identificationItem1.Id != item.Name))
                    {
                        identificationItem = new DeviceIdentificationItem(item.Name, item.ProtocolSpecificName, item);
                        deviceIdentificationItems.Add(identificationItem);
                    }
                }
            }

            // Only a read-only wrapper is handed out, so callers cannot add or remove items from
            // the list.
            return new ReadOnlyCollection<IDeviceIdentificationItem>(deviceIdentificationItems);
        }

        /// <summary>
        /// Determines if the given DTM device type is a suitable device DTM for the given physical device or not
        /// </summary>
        /// <param name="dtmDeviceType">The DTM device type</param>
        /// <param name="physicalIdentificationItems">Physical identification items</param>
        /// <param name="quality">Quality value reflecting the DTM devicetype to physical device match</param>
        /// <returns>True when the DTM device type is compatible; false when not</returns>
        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1126:PrefixCallsCorrectly", Justification = "Reviewed. Suppression is OK here.")]
        public override bool IsDtmDeviceTypeCompatible(IDtmDeviceTypeInfo dtmDeviceType, ReadOnlyCollection<IDeviceIdentificationItem> physicalIdentificationItems, int quality)
        {
            // The base check runs first and a true result from it stands. The HART-specific
            // relaxation below applies only when the base check returned false.
            if (base.IsDtmDeviceTypeCompatible(dtmDeviceType, physicalIdentificationItems, quality))
            {
                return true;
            }

            // Only quality 2, where type and manufacturer match but the revision levels differ,
            // gets the revision comparison. Every other quality value returns false here.
            if (quality == 2)
            {
                if (dtmDeviceType == null || physicalIdentificationItems == null)
                {
                    return false;
                }

                // The protocol id item from the physical items selects which DTM identification
                // values are fetched. Without it no comparison is possible and the method returns
                // false.
                IDeviceIdentificationItem busProtocolItem = ProtocolHandlerCommon.GetProtocolId(physicalIdentificationItems);
                if (busProtocolItem == null)
                {
                    return false;
                }

                // Check for device revision level.
                IDeviceIdentificationItem physicalDeviceRevision = ProtocolHandlerCommon.GetHardwareIdentificationValue(NameIdDeviceRevisionLevel, physicalIdentificationItems);
                // The device revision level is tried first. The device passes when
                // IsValueBiggerOrEqualAsInteger reports the physical value at least the DTM's, so
                // a device value of 7 against a DTM value of 5 returns true, while 4 against 5
                // falls through to the next test.
                IDeviceIdentificationItem dtmDeviceRevision = ProtocolHandlerCommon.GetDtmIdentificationValue(NameIdDeviceRevisionLevel, dtmDeviceType, busProtocolItem);
                if (physicalDeviceRevision != null)
                {
                    if (physicalDeviceRevision.IsValueBiggerOrEqualAsInteger(dtmDeviceRevision))
                    {
                        return true;
                    }
                }

                // Check for device command revision level.
                physicalDeviceRevision = ProtocolHandlerCommon.GetHardwareIdentificationValue(NameDeviceCommandRevisionLevel, physicalIdentificationItems);
                // The device command revision level gets the same test as a second chance. A
                // missing physical value skips its test instead of failing the method on its own.
                dtmDeviceRevision = ProtocolHandlerCommon.GetDtmIdentificationValue(NameDeviceCommandRevisionLevel, dtmDeviceType, busProtocolItem);
                if (physicalDeviceRevision != null)
                {
                    if (physicalDeviceRevision.IsValueBiggerOrEqualAsInteger(dtmDeviceRevision))
                    {
                        return true;
                    }
                }

                // False is returned only after both revision tests have failed or been skipped.
                return false;
            }

            return false;
        }

        /// <summary>
        /// Returns the identification items of a physical device based on the scan identification info.
        /// </summary>
        /// <param name="scanIdentificationInfo">Scan identification info of the physical device</param>
        /// <returns><see cref="ReadOnlyCollection{T}" /> object</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "OK here.")]
        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1126:PrefixCallsCorrectly", Justification = "Reviewed. Suppression is OK here.")]
        public override ReadOnlyCollection<IDeviceIdentificationItem> GetPhysicalDeviceIdentifications(IScanIdentificationInfo scanIdentificationInfo)
        {
            // Unlike the DeviceScanInfo overload, this one accepts null. When hasInfo is false,
            // every item is built with a null attribute, in the same fixed order.
            Collection<IDeviceIdentificationItem> deviceIdentificationItems = new Collection<IDeviceIdentificationItem>();
            bool hasInfo = scanIdentificationInfo != null;

            IIdentAttributeItem identAttribute = hasInfo ? scanIdentificationInfo.IdDeviceTag : null;
            // The device tag passes "-" as the extra argument, as the DeviceScanInfo overload does
            // for its tag.
            deviceIdentificationItems.Add(new DeviceIdentificationItem(NameIdDeviceTag, ProtocolSpecificNameIdDeviceTag, identAttribute, "-"));

            identAttribute = hasInfo ? scanIdentificationInfo.IdSerialNumber : null;
            deviceIdentificationItems.Add(new DeviceIdentificationItem(NameIdSerialNumber, ProtocolSpecificNameIdSerialNumber, identAttribute));

            identAttribute = hasInfo ? scanIdentificationInfo.IdHardwareRevision : null;
            deviceIdentificationItems.Add(new DeviceIdentificationItem(NameIdHardwareRevision, ProtocolSpecificNameIdHardwareRevision, identAttribute));

            identAttribute = hasInfo ? scanIdentificationInfo.IdSoftwareRevision : null;
            deviceIdentificationItems.Add(new DeviceIdentificationItem(NameIdSoftwareRevision, ProtocolSpecificNameIdSoftwareRevision, identAttribute));

            // Command revision, profile revision, device type name and the revision levels read
            // here are the custom attributes that OnlineProcessCommand0 creates from command 0.
            identAttribute = hasInfo ? scanIdentificationInfo.GetCustomIdentValue(NameIdCommandRevision) : null;
            deviceIdentificationItems.Add(new DeviceIdentificationItem(NameIdCommandRevision, ProtocolSpecificNameIdCommandRevision, identAttribute));

            identAttribute = hasInfo ? scanIdentificationInfo.GetCustomIdentValue(NameIdProfileRevision) : null;
            deviceIdentificationItems.Add(new DeviceIdentificationItem(NameIdProfileRevision, ProtocolSpecificNameIdProfileRevision, identAttribute));

            identAttribute = hasInfo ? scanIdentificationInfo.GetCustomIdentValue(NameIdDeviceTypeName) : null;
            deviceIdentificationItems.Add(new DeviceIdentificationItem(NameIdDeviceTypeName, ProtocolSpecificNameIdDeviceTypeName, identAttribute));

            identAttribute = hasInfo ? scanIdentificationInfo.IdType : null;
            deviceIdentificationItems.Add(new DeviceIdentificationItem(NameIdTypeId, ProtocolSpecificNameIdTypeId, identAttribute));

            identAttribute = hasInfo ? scanIdentificationInfo.GetCustomIdentValue(NameIdSubDeviceType) : null;
            deviceIdentificationItems.Add(new DeviceIdentificationItem(NameIdSubDeviceType, ProtocolSpecificNameIdSubDeviceType, identAttribute));

            identAttribute = hasInfo ? scanIdentificationInfo.GetCustomIdentValue(NameIdManufacturerName) : null;
            deviceIdentificationItems.Add(new DeviceIdentificationItem(NameIdManufacturerName, ProtocolSpecificNameIdManufacturerName, identAttribute));

            identAttribute = hasInfo ? scanIdentificationInfo.IdManufacturer : null;
            deviceIdentificationItems.Add(new DeviceIdentificationItem(NameIdManufacturer, ProtocolSpecificNameIdManufacturer, identAttribute));

            identAttribute = hasInfo ? scanIdentificationInfo.IdBusProtocol : null;
            deviceIdentificationItems.Add(new DeviceIdentificationItem(NameIdBusProtocol, ProtocolSpecificNameIdBusProtocol, identAttribute));

            // Bus protocol id and name are the custom attributes that UpdateScanIdentificationInfo
            // fills from ProtocolId and from the fixed HART text.
            identAttribute = hasInfo ? scanIdentificationInfo.GetCustomIdentValue(NameIdBusProtocolId) : null;
            deviceIdentificationItems.Add(new DeviceIdentificationItem(NameIdBusProtocolId, ProtocolSpecificNameIdBusProtocolId, identAttribute));

            identAttribute = hasInfo ? scanIdentificationInfo.GetCustomIdentValue(NameIdBusProtocolName) : null;
            deviceIdentificationItems.Add(new DeviceIdentificationItem(NameIdBusProtocolName, ProtocolSpecificNameIdBusProtocolName, identAttribute));

            identAttribute = hasInfo ? scanIdentificationInfo.IdAddress : null;
            deviceIdentificationItems.Add(new DeviceIdentificationItem(NameIdAddress, ProtocolSpecificNameIdAddress, identAttribute));

            identAttribute = hasInfo ? scanIdentificationInfo.IdBusProtocolVersion : null;
            deviceIdentificationItems.Add(new DeviceIdentificationItem(NameIdBusProtocolVersion, ProtocolSpecificNameIdBusProtocolVersion, identAttribute));

            identAttribute = hasInfo ? scanIdentificationInfo.GetCustomIdentValue(NameIdDeviceRevisionLevel) : null;
            deviceIdentificationItems.Add(new DeviceIdentificationItem(NameIdDeviceRevisionLevel, ProtocolSpecificNameIdDeviceRevisionLevel, identAttribute));

            identAttribute = hasInfo ? scanIdentificationInfo.GetCustomIdentValue(NameDeviceCommandRevisionLevel) : null;
            deviceIdentificationItems.Add(new DeviceIdentificationItem(NameDeviceCommandRevisionLevel, ProtocolSpecificNameDeviceCommandRevisionLevel, identAttribute));

            identAttribute = hasInfo ? scanIdentificationInfo.GetCustomIdentValue(NameIdGenericRevision) : null;
            deviceIdentificationItems.Add(new DeviceIdentificationItem(NameIdGenericRevision, ProtocolSpecificNameIdGenericRevision, identAttribute));

            // The Enp items are filled by the OnlineReadEnp methods only when the manufacturer
            // value is 17. For other devices these items carry an attribute only if one was set
            // elsewhere.
            identAttribute = hasInfo ? scanIdentificationInfo.GetCustomIdentValue(NameIdEnpTag) : null;
            deviceIdentificationItems.Add(new DeviceIdentificationItem(NameIdEnpTag, ProtocolSpecificNameIdEnpTag, identAttribute));

            identAttribute = hasInfo ? scanIdentificationInfo.GetCustomIdentValue(NameIdEnpSoftwareRevision) : null;
            deviceIdentificationItems.Add(new DeviceIdentificationItem(NameIdEnpSoftwareRevision, ProtocolSpecificNameIdEnpSoftwareRevision, identAttribute));

            identAttribute = hasInfo ? scanIdentificationInfo.GetCustomIdentValue(NameIdEnpVersion) : null;
            deviceIdentificationItems.Add(new DeviceIdentificationItem(NameIdEnpVersion, ProtocolSpecificNameIdEnpVersion, identAttribute));

            identAttribute = hasInfo ? scanIdentificationInfo.GetCustomIdentValue(NameIdEnpSerialNumber) : null;
            deviceIdentificationItems.Add(new DeviceIdentificationItem(NameIdEnpSerialNumber, ProtocolSpecificNameIdEnpSerialNumber, identAttribute));

            identAttribute = hasInfo ? scanIdentificationInfo.GetCustomIdentValue(NameIdEnpOrderCode) : null;
            deviceIdentificationItems.Add(new DeviceIdentificationItem(NameIdEnpOrderCode, ProtocolSpecificNameIdEnpOrderCode, identAttribute));

            identAttribute = hasInfo ? scanIdentificationInfo.GetCustomIdentValue(NameIdEnpExtendedOrderCode) : null;
            deviceIdentificationItems.Add(new DeviceIdentificationItem(NameIdEnpExtendedOrderCode, ProtocolSpecificNameIdEnpExtendedOrderCode, identAttribute));

            // The extended serial number keeps the name given while reading it from the device, if available.
            identAttribute = hasInfo ? scanIdentificationInfo.GetCustomIdentValue(NameIdExtendedHartSerialNumber) : null;
            // When the attribute exists, its display name comes from the attribute itself, which
            // OnlineReadExtendedHartSerialNumber builds from the command number and byte range.
            // Otherwise a generic ExtendedHartSerialNumber resource name is used.
            ITranslatableString extendedSerialNumberName = identAttribute != null
                ? identAttribute.ProtocolSpecificName
                : new TranslatableString("ExtendedHartSerialNumber", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);
            deviceIdentificationItems.Add(new DeviceIdentificationItem(NameIdExtendedHartSerialNumber, extendedSerialNumberName, identAttribute));

            // Physical layer is the last item. It holds the text that OnlineProcessCommand0
            // derived from byte 7 of command 0, possibly an empty string.
            identAttribute = hasInfo ? scanIdentificationInfo.GetCustomIdentValue(NameIdPhysicalLayer) : null;
            deviceIdentificationItems.Add(new DeviceIdentificationItem(NameIdPhysicalLayer, ProtocolSpecificNameIdPhysicalLayer, identAttribute));

            return new ReadOnlyCollection<IDeviceIdentificationItem>(deviceIdentificationItems);
        }

        /// <summary>
        /// Returns the identification items of a physical device based on the FDT device scan info.
        /// </summary>
        /// <param name="deviceScanInfo">Device scan info of the physical device</param>
        /// <returns><see cref="ReadOnlyCollection{T}" /> object</returns>
        /// <exception cref="System.ArgumentNullException">Thrown when an input parameter is null.</exception>
        public override ReadOnlyCollection<IDeviceIdentificationItem> GetPhysicalDeviceIdentifications(DeviceScanInfo deviceScanInfo)
        {
            // A null scan info throws here, unlike in the IScanIdentificationInfo overload.
            if (deviceScanInfo == null)
            {
                throw new ArgumentNullException("deviceScanInfo");
            }

            Collection<IDeviceIdentificationItem> deviceIdentificationItems = new Collection<IDeviceIdentificationItem>();

            // Values come directly from the scan info fields, with no online read. Bus protocol
            // and bus protocol name are fixed to HART, and the protocol id is converted with
            // ToString.
            deviceIdentificationItems.Add(new DeviceIdentificationItem(NameIdDeviceTag, ProtocolSpecificNameIdDeviceTag, deviceScanInfo.Tag, "-"));
            deviceIdentificationItems.Add(new DeviceIdentificationItem(NameIdSerialNumber, ProtocolSpecificNameIdSerialNumber, deviceScanInfo.SerialNumber));
            deviceIdentificationItems.Add(new DeviceIdentificationItem(NameIdHardwareRevision, ProtocolSpecificNameIdHardwareRevision, deviceScanInfo.HardwareRevision));
            deviceIdentificationItems.Add(new DeviceIdentificationItem(NameIdSoftwareRevision, ProtocolSpecificNameIdSoftwareRevision, deviceScanInfo.SoftwareRevision));
            deviceIdentificationItems.Add(new DeviceIdentificationItem(NameIdTypeId, ProtocolSpecificNameIdTypeId, deviceScanInfo.DeviceTypeId));
            deviceIdentificationItems.Add(new DeviceIdentificationItem(NameIdManufacturer, ProtocolSpecificNameIdManufacturer, deviceScanInfo.ManufacturerId));
            deviceIdentificationItems.Add(new DeviceIdentificationItem(NameIdBusProtocol, ProtocolSpecificNameIdBusProtocol, new DeviceScanValue(ProtocolSpecificNameIdBusProtocolId.ToString(), "HART")));
            deviceIdentificationItems.Add(new DeviceIdentificationItem(NameIdBusProtocolId, ProtocolSpecificNameIdBusProtocolId, new DeviceScanValue(ProtocolSpecificNameIdBusProtocolId.ToString(), deviceScanInfo.ProtocolId.ToString())));
            deviceIdentificationItems.Add(new DeviceIdentificationItem(NameIdBusProtocolName, ProtocolSpecificNameIdBusProtocolName, new DeviceScanValue(ProtocolSpecificNameIdBusProtocolId.ToString(), "HART")));

            // A missing address or physical layer object becomes an empty string, so both items
            // still get a value.
            string address = deviceScanInfo.Address != null ? deviceScanInfo.Address.Address : string.Empty;
            deviceIdentificationItems.Add(new DeviceIdentificationItem(NameIdAddress, ProtocolSpecificNameIdAddress, new DeviceScanValue(ProtocolSpecificNameIdAddress.ToString(), address)));

            string physicalLayer = deviceScanInfo.PhysicalLayer != null ? deviceScanInfo.PhysicalLayer.Name : string.Empty;
            deviceIdentificationItems.Add(new DeviceIdentificationItem(NameIdPhysicalLayer, ProtocolSpecificNameIdPhysicalLayer, new DeviceScanValue(ProtocolSpecificNameIdProfileRevision.ToString(), physicalLayer)));

            // Manufacturer and device type names are appended last, and only when both ids are
            // present and both parse as uint. NumberStyles.Any accepts signs, separators and
            // currency symbols but not a hex prefix, so "17" parses while "0x11" leaves both names
            // out.
            if (deviceScanInfo.ManufacturerId != null && deviceScanInfo.DeviceTypeId != null)
            {
                uint manufacturerId;
                uint deviceTypeId;
                if (uint.TryParse(deviceScanInfo.ManufacturerId.Value, NumberStyles.Any, CultureInfo.InvariantCulture, out manufacturerId)
                    && uint.TryParse(deviceScanInfo.DeviceTypeId.Value, NumberStyles.Any, CultureInfo.InvariantCulture, out deviceTypeId))
                {
                    // The decimal ids are converted to hex inside GetManufacturerAndDeviceTypeName
                    // before the table lookup.
                    ManufacturerNameDeviceTypeName manufacturerDeviceTypeName = GetManufacturerAndDeviceTypeName(manufacturerId, deviceTypeId);
                    deviceIdentificationItems.Add(new DeviceIdentificationItem(NameIdManufacturerName, ProtocolSpecificNameIdManufacturerName, new DeviceScanValue(ProtocolSpecificNameIdManufacturerName.ToString(), manufacturerDeviceTypeName.ManufacturerName)));
                    deviceIdentificationItems.Add(new DeviceIdentificationItem(NameIdDeviceTypeName, ProtocolSpecificNameIdDeviceTypeName, new DeviceScanValue(ProtocolSpecificNameIdDeviceTypeName.ToString(), manufacturerDeviceTypeName.DeviceTypeName)));
                }
            }

            return new ReadOnlyCollection<IDeviceIdentificationItem>(deviceIdentificationItems);
        }

        /// <summary>
        /// Returns a deviceIdentification with all values internally read from the device.
        /// </summary>
        /// <param name="networkTopologyNodeCommChannel">NetworkTopologyNodeCommChannel</param>
        /// <param name="scanIdentificationInfo">DeviceTypeInfo containing basic device identification</param>
        /// <param name="reportError">Error reporting.</param>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "OK here.")]
        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1126:PrefixCallsCorrectly", Justification = "Reviewed. Suppression is OK here.")]
        public override void UpdateScanIdentificationInfo(IFdtNetworkTopologyNodeCommChannel networkTopologyNodeCommChannel, IScanIdentificationInfo scanIdentificationInfo, IReportError reportError)
        {
            // A null scan info throws. A null channel is tolerated for the retry count, which then
            // stays at 3, and it is passed on unchanged to the online reader.
            if (scanIdentificationInfo == null)
            {
                throw new ArgumentNullException("scanIdentificationInfo");
            }

            int retryLimit = 3;
            if (networkTopologyNodeCommChannel != null)
            {
                // Otherwise the retry count is the host's CommunicationRetries setting, reached
                // through the channel's container.
                retryLimit = networkTopologyNodeCommChannel.FdtContainer.Host.CommunicationRetries;
            }

            // Set the protocol specific name for each identification item (address, bus protocol, network version, manufacturer, device type, software version, hardware version, device tag, serial number)
            scanIdentificationInfo.IdAddress.ProtocolSpecificName = this.ProtocolSpecificNameIdAddress;
            // IdBusProtocol is set to HART before the bus protocol name attribute below copies its
            // value, so that attribute reads HART. Moving this line after that copy would store
            // the previous value instead.
            scanIdentificationInfo.IdBusProtocol.Value = "HART";
            scanIdentificationInfo.IdBusProtocol.ProtocolSpecificName = this.ProtocolSpecificNameIdBusProtocol;
            scanIdentificationInfo.IdBusProtocolVersion.ProtocolSpecificName = this.ProtocolSpecificNameIdBusProtocolVersion;
            // Display names for the standard identifiers are set before any online read. They are
            // present even when the device cannot be reached, and OnlineProcessCommand0 sets
            // several of them again after a successful read.
            scanIdentificationInfo.IdManufacturer.ProtocolSpecificName = this.ProtocolSpecificNameIdManufacturer;
            scanIdentificationInfo.IdType.ProtocolSpecificName = this.ProtocolSpecificNameIdTypeId;
            scanIdentificationInfo.IdSoftwareRevision.ProtocolSpecificName = this.ProtocolSpecificNameIdSoftwareRevision;
            scanIdentificationInfo.IdHardwareRevision.ProtocolSpecificName = this.ProtocolSpecificNameIdHardwareRevision;
            scanIdentificationInfo.IdDeviceTag.ProtocolSpecificName = this.ProtocolSpecificNameIdDeviceTag;
            scanIdentificationInfo.IdSerialNumber.ProtocolSpecificName = this.ProtocolSpecificNameIdSerialNumber;

            // The bus protocol id attribute is created if needed and receives the scan info's
            // ProtocolId value.
            IIdentAttributeItem busProtocolIdIdentAttribute = scanIdentificationInfo.GetCustomIdentValue(NameIdBusProtocolId, true);
            busProtocolIdIdentAttribute.ProtocolSpecificName = this.ProtocolSpecificNameIdBusProtocolId;
            busProtocolIdIdentAttribute.Value = scanIdentificationInfo.ProtocolId.Value;

            IIdentAttributeItem busProtocolNameIdentAttribute = scanIdentificationInfo.GetCustomIdentValue(NameIdBusProtocolName, true);
            busProtocolNameIdentAttribute.ProtocolSpecificName = this.ProtocolSpecificNameIdBusProtocolName;
            busProtocolNameIdentAttribute.Value = scanIdentificationInfo.IdBusProtocol.Value;

            IIdentAttributeItem genericRevisionIdentAttribute = scanIdentificationInfo.GetCustomIdentValue(NameIdGenericRevision, true);
            genericRevisionIdentAttribute.ProtocolSpecificName = this.ProtocolSpecificNameIdGenericRevision;
            // Generic revision is set to "0" for every scanned device, independent of any online
            // read.
            genericRevisionIdentAttribute.Value = "0";

            IIdentAttributeItem subDeviceTypeIdentAttribute = scanIdentificationInfo.GetCustomIdentValue(NameIdSubDeviceType, true);
            subDeviceTypeIdentAttribute.ProtocolSpecificName = this.ProtocolSpecificNameIdSubDeviceType;
            // This is the same copy from the literal "SubDeviceType" key into NameIdSubDeviceType
            // as in AddDeviceIdentificationCustomIdentAttributes, done here for scanned devices.
            IIdentAttributeItem subDeviceTypeOldIdentAttribute = scanIdentificationInfo.GetCustomIdentValue("SubDeviceType", false);
            if (subDeviceTypeOldIdentAttribute != null)
            {
                subDeviceTypeIdentAttribute.Value = subDeviceTypeOldIdentAttribute.Value;
            }

            // The scan info reaches the reader through an as cast to
            // IFsmPhysicalDeviceInformation. The using block disposes the reader after the finally
            // block has called GoOffline.
            using (OnlineDeviceReader hartOnlineDeviceReader = CreateOnlineDeviceReader(networkTopologyNodeCommChannel, scanIdentificationInfo as IFsmPhysicalDeviceInformation, reportError, retryLimit))
            {
                // If the device cannot be brought online, the display names and fixed values set
                // above remain, but no device data is read and this method reports no error.
                if (!hartOnlineDeviceReader.GoOnline())
                {
                    return;
                }

                try
                {
                    // Command 0 must run first. It writes manufacturer, type, bus protocol version
                    // and command revision, which the serial number lookup, the tag command choice
                    // and the manufacturer comparison below all read.
                    this.OnlineProcessCommand0(hartOnlineDeviceReader, scanIdentificationInfo, reportError);
                    OnlineReadExtendedHartSerialNumber(hartOnlineDeviceReader, scanIdentificationInfo, reportError);
                    this.OnlineReadDeviceTag(hartOnlineDeviceReader, scanIdentificationInfo, reportError);

                    // Check for device family 0x11 - ENP devices. Cf. Common Table 49
                    if (string.CompareOrdinal(scanIdentificationInfo.IdManufacturer.Value, "17") == 0)
                    {
                        // The manufacturer value compared above is the decimal string produced by
                        // command 0. OnlineReadEnpVersion runs before OnlineReadEnpOrderCode
                        // because the order code reader picks its commands from the version
                        // attribute this call stores.
                        this.OnlineReadEnpVersion(hartOnlineDeviceReader, scanIdentificationInfo);
                        this.OnlineReadEnpSoftwareRevision(hartOnlineDeviceReader, scanIdentificationInfo);
                        this.OnlineReadEnpSerialNumber(hartOnlineDeviceReader, scanIdentificationInfo);
                        this.OnlineReadEnpOrderCode(hartOnlineDeviceReader, scanIdentificationInfo);
                    }
                }
                finally
                {
                    // GoOffline runs even when a read throws, so the connection is released before
                    // the reader is disposed.
                    hartOnlineDeviceReader.GoOffline();
                }
            }
        }

        /// <summary>
        /// Creates the FsmHart12X state machine and calls Initialize before wrapping it, so the
        /// reader is only built around an initialized machine. The returned reader is not disposed
        /// here; the caller's using block disposes it.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "OK here.")]
        private static OnlineDeviceReader CreateOnlineDeviceReader(IFdtNetworkTopologyNodeCommChannel networkTopologyNodeCommChannel, IFsmPhysicalDeviceInformation fsmPhysicalDeviceInformation, IReportError reportError, int retryLimit)
        {
            FsmHart12X hart12XFsm = new FsmHart12X(fsmPhysicalDeviceInformation, networkTopologyNodeCommChannel, reportError);
            hart12XFsm.Initialize();
            OnlineDeviceReader hartOnlineReader = new OnlineDeviceReader(hart12XFsm, retryLimit);

            return hartOnlineReader;
        }

        /// <summary>
        /// Finds how to read the extended serial number in the
        /// HartExtendedSerialNumberLookupInformation table. The entry is keyed by manufacturer id,
        /// device id and command revision as currently stored in the scan info. Returns null when
        /// the table is loaded but no DeviceType entry matches, returns an object with default
        /// field values when the table or its navigator is missing, and otherwise copies in each
        /// field found.
        /// </summary>
        private static CommandRequestResponseInformation GetCommandRequestResponseInformation(IScanIdentificationInfo scanIdentificationInfo)
        {
            CommandRequestResponseInformation commandRequestResponseInformation = new CommandRequestResponseInformation();

            // The three values are inserted as text into the predicate and must equal the table's
            // element text exactly. For example, manufacturer 17, device 200 and command revision
            // 7 only match elements holding those same decimal strings.
            string xPath = string.Format(
                CultureInfo.InvariantCulture,
                "//DeviceTypeSerialNumberLookup/Bus/DeviceType" +
                "[Identification/ManufacturerId = '{0}' and Identification/DeviceId = '{1}' and Identification/CommandRevision = '{2}']",
                scanIdentificationInfo.IdManufacturer.Value,
                scanIdentificationInfo.IdType.Value,
                scanIdentificationInfo.GetCustomIdentValue(NameIdCommandRevision).Value);

            if (ProtocolHandlerCommon.HartExtendedSerialNumberLookupInformation != null)
            {
                XPathNavigator treeNavi = ProtocolHandlerCommon.HartExtendedSerialNumberLookupInformation.CreateNavigator();
                {
                    if (treeNavi != null)
                    {
                        // SelectSingleNode takes the first DeviceType that meets all three
                        // conditions, so a later duplicate entry is never used.
                        XPathNavigator foundDevice = treeNavi.SelectSingleNode(xPath);

                        if (null == foundDevice)
                        {
                            return null;
                        }

                        // The relative paths start at the found DeviceType, so values from other
                        // device entries cannot be picked up.
                        XPathNavigator numberNavi = foundDevice.SelectSingleNode(@".//CommandRequestInformation/CommandNr");
                        XPathNavigator dataNavi = foundDevice.SelectSingleNode(@".//CommandRequestInformation/Data");

                        XPathNavigator responseTypeNavi = foundDevice.SelectSingleNode(@".//CommandResponseInformation/ResponseType");
                        XPathNavigator identifierNavi = foundDevice.SelectSingleNode(@".//CommandResponseInformation/DeviceIdentifier");
                        XPathNavigator firstByteNavi = foundDevice.SelectSingleNode(@".//CommandResponseInformation/ResultFirstByte");
                        XPathNavigator lengthNavi = foundDevice.SelectSingleNode(@".//CommandResponseInformation/ResultLength");

                        // Numeric nodes are parsed with int.Parse under the invariant culture. An
                        // absent node leaves its field at the default value, and non-numeric text
                        // makes int.Parse throw FormatException.
                        if (null != numberNavi)
                        {
                            commandRequestResponseInformation.CommandNumber = int.Parse(numberNavi.Value, CultureInfo.InvariantCulture);
                        }

                        if (null != dataNavi)
                        {
                            commandRequestResponseInformation.Data = dataNavi.Value;
                        }

                        if (null != responseTypeNavi)
                        {
                            commandRequestResponseInformation.ResponseType = responseTypeNavi.Value;
                        }

                        if (null != identifierNavi)
                        {
                            commandRequestResponseInformation.DeviceIdentifier = int.Parse(identifierNavi.Value, CultureInfo.InvariantCulture);
                        }

                        if (null != firstByteNavi)
                        {
                            commandRequestResponseInformation.ResultFirstByte = int.Parse(firstByteNavi.Value, CultureInfo.InvariantCulture);
                        }

                        if (null != lengthNavi)
                        {
                            commandRequestResponseInformation.ResultLength = int.Parse(lengthNavi.Value, CultureInfo.InvariantCulture);
                        }
                    }
                }
            }

            return commandRequestResponseInformation;
        }

        /// <summary>
        /// Reads the extended serial number with the command described by the lookup table and
        /// stores it as a custom attribute whose display name records the command and byte range.
        /// Returns early if the reader is offline or the device has no lookup entry. A failed read
        /// is reported with the command number.
        /// </summary>
        private static void OnlineReadExtendedHartSerialNumber(OnlineDeviceReader hartOnlineDeviceReader, IScanIdentificationInfo scanIdentificationInfo, IReportError reportError)
        {
            // Each online helper returns at once when the reader is not online, so the later
            // helpers in UpdateScanIdentificationInfo do nothing once the reader reports offline.
            if (!hartOnlineDeviceReader.IsOnline)
            {
                return;
            }

            CommandRequestResponseInformation commandInformation = GetCommandRequestResponseInformation(scanIdentificationInfo);

            // Null means the lookup table had no entry for this device, and no error is reported
            // in that case.
            if (null == commandInformation)
            {
                return;
            }

            // The command number and request data both come from the table, so which command is
            // sent depends entirely on the matched entry.
            ReadResult readResult = hartOnlineDeviceReader.ReadCommand(commandInformation.CommandNumber, commandInformation.Data);

            if (readResult.Success)
            {
                // The name's three arguments are the command number, the first byte, and the first
                // byte plus the length. For example, command 48 with first byte 10 and length 6
                // gives 48, 10 and 16.
                TranslatableString protocolSpecificName = new TranslatableString(
                    "ExtendedHartSerialNumberCmd__Bytes___",
                    "LANLAVAN.BRAMENO.Fdt.Properties.Resources",
                    Assembly.GetExecutingAssembly().FullName,
                    new[]
                    {
                        commandInformation.CommandNumber.ToString(CultureInfo.InvariantCulture),
                        commandInformation.ResultFirstByte.ToString(CultureInfo.InvariantCulture),
                        (commandInformation.ResultFirstByte + commandInformation.ResultLength).ToString(CultureInfo.InvariantCulture)
                    });

                // The attribute and its display name are set after every successful read, even
                // when the response type is neither of the two handled below; in that case the
                // value keeps whatever it held before.
                IIdentAttributeItem extendedSerialNumberAttribute = scanIdentificationInfo.GetCustomIdentValue(NameIdExtendedHartSerialNumber, true);
                extendedSerialNumberAttribute.ProtocolSpecificName = protocolSpecificName;

                // packed_ascii and ascii choose how ResultLength bytes starting at ResultFirstByte
                // are decoded. String.Equals compares ordinally and case-sensitively, so the table
                // text must match exactly.
                if (commandInformation.ResponseType.Equals("packed_ascii"))
                {
                    extendedSerialNumberAttribute.Value = ByteArrayHandler.GetPackedAsciiFromByteArrayAsString(readResult.Response, commandInformation.ResultFirstByte, commandInformation.ResultLength);
                }

                if (commandInformation.ResponseType.Equals("ascii"))
                {
                    extendedSerialNumberAttribute.Value = ByteArrayHandler.GetStringFromByteArray(readResult.Response, commandInformation.ResultFirstByte, commandInformation.ResultLength);
                }
            }
            else
            {
                reportError.ReportError(string.Format(CultureInfo.InvariantCulture, Resources.CouldNotReadCommand_, commandInformation.CommandNumber));
            }
        }

        /// <summary>
        /// Reads command 0 and spreads its response over the standard identifiers and several
        /// custom attributes, then looks up the manufacturer and device type names. The response
        /// indices used are 1, 2, 4, 5, 6, 7 and 9 to 11. Index 4 feeds both bus protocol version
        /// and profile revision, and index 5 feeds three revision attributes.
        /// </summary>
        private void OnlineProcessCommand0(OnlineDeviceReader hartOnlineDeviceReader, IScanIdentificationInfo scanIdentificationInfo, IReportError reportError)
        {
            if (!hartOnlineDeviceReader.IsOnline)
            {
                return;
            }

            // Command 0 is sent without request data. Its result decides every value set in this
            // method except the two names looked up at the end.
            ReadResult readResult = hartOnlineDeviceReader.ReadCommand(0);

            if (readResult.Success)
            {
                // A response whose Length is below 24 leaves all identifiers untouched and reports
                // no error. The name lookup after the if still runs on whatever values the scan
                // info already held.
                if (readResult.Response.Length >= 24)
                {
                    // Sets further identattributes for devices using HART-Filedbus protocol
                    // Expanded device status isn't parsed yet (see Table 14 in document HCF-SPEC-127.pdf for details)
                    scanIdentificationInfo.IdManufacturer.Value = ByteArrayHandler.GetSingleByteFromByteArrayInStringAsDec(readResult.Response, 1);
                    // Values are rendered as decimal strings, which is why
                    // UpdateScanIdentificationInfo compares the manufacturer with "17" and why the
                    // lookup below parses them as decimal.
                    scanIdentificationInfo.IdManufacturer.ProtocolSpecificName = this.ProtocolSpecificNameIdManufacturer;

                    scanIdentificationInfo.IdType.Value = ByteArrayHandler.GetSingleByteFromByteArrayInStringAsDec(readResult.Response, 2);
                    scanIdentificationInfo.IdType.ProtocolSpecificName = this.ProtocolSpecificNameIdTypeId;

                    // The bus protocol version set here is what OnlineReadDeviceTag switches on,
                    // so "5" and "6" are the values that lead to a tag read.
                    scanIdentificationInfo.IdBusProtocolVersion.Value = ByteArrayHandler.GetSingleByteFromByteArrayInStringAsDec(readResult.Response, 4);
                    scanIdentificationInfo.IdBusProtocolVersion.ProtocolSpecificName = this.ProtocolSpecificNameIdBusProtocolVersion;

                    IIdentAttributeItem profileRevisionIdentAttribute = scanIdentificationInfo.GetCustomIdentValue(NameIdProfileRevision, true);
                    profileRevisionIdentAttribute.ProtocolSpecificName = this.ProtocolSpecificNameIdProfileRevision;
                    profileRevisionIdentAttribute.Value = ByteArrayHandler.GetSingleByteFromByteArrayInStringAsDec(readResult.Response, 4);

                    // Device revision level, device command revision level and command revision
                    // all take index 5, so the values that DetermineQualityLevel and
                    // IsDtmDeviceTypeCompatible compare are equal for scanned devices.
                    IIdentAttributeItem deviceRevisionIdentAttribute = scanIdentificationInfo.GetCustomIdentValue(NameIdDeviceRevisionLevel, true);
                    deviceRevisionIdentAttribute.ProtocolSpecificName = this.ProtocolSpecificNameIdDeviceRevisionLevel;
                    deviceRevisionIdentAttribute.Value = ByteArrayHandler.GetSingleByteFromByteArrayInStringAsDec(readResult.Response, 5);

                    IIdentAttributeItem deviceCommandRevisionIdentAttribute = scanIdentificationInfo.GetCustomIdentValue(NameDeviceCommandRevisionLevel, true);
                    deviceCommandRevisionIdentAttribute.ProtocolSpecificName = this.ProtocolSpecificNameDeviceCommandRevisionLevel;
                    deviceCommandRevisionIdentAttribute.Value = ByteArrayHandler.GetSingleByteFromByteArrayInStringAsDec(readResult.Response, 5);

                    IIdentAttributeItem commandRevisionIdentAttribute = scanIdentificationInfo.GetCustomIdentValue(NameIdCommandRevision, true);
                    commandRevisionIdentAttribute.ProtocolSpecificName = this.ProtocolSpecificNameIdCommandRevision;
                    commandRevisionIdentAttribute.Value = ByteArrayHandler.GetSingleByteFromByteArrayInStringAsDec(readResult.Response, 5);

                    scanIdentificationInfo.IdSoftwareRevision.Value = ByteArrayHandler.GetSingleByteFromByteArrayInStringAsDec(readResult.Response, 6);
                    scanIdentificationInfo.IdSoftwareRevision.ProtocolSpecificName = this.ProtocolSpecificNameIdSoftwareRevision;

                    // Hardware revision consists of MultiSensor (Byte 7, MSB 3 bits) and Signal (Byte7, LSB 5 bits)
                    uint tmpByte7Dec = ByteArrayHandler.GetSingleByteFromByteArrayInStringAsUInt32(readResult.Response, 7);
                    // tmpByte7MSB3 is the byte value divided by 8 and tmpByte7LSB5 is the
                    // remainder, from 0 to 7. For example, 66 gives 8 and 2, so the hardware
                    // revision becomes "8.2" and case 2 below selects RS-485.
                    uint tmpByte7MSB3 = tmpByte7Dec / 8;
                    uint tmpByte7LSB5 = tmpByte7Dec - (8 * tmpByte7MSB3);
                    string strBits = string.Format(CultureInfo.InvariantCulture, "{0:d}.{1:d}", tmpByte7MSB3, tmpByte7LSB5);
                    scanIdentificationInfo.IdHardwareRevision.Value = strBits;
                    scanIdentificationInfo.IdHardwareRevision.ProtocolSpecificName = this.ProtocolSpecificNameIdHardwareRevision;

                    // The serial number is built from the three bytes starting at index 9 and
                    // rendered as a decimal string by ByteArrayHandler.
                    scanIdentificationInfo.IdSerialNumber.Value = ByteArrayHandler.GetBytesFromByteArrayInStringAsDec(readResult.Response, 9, 3);
                    scanIdentificationInfo.IdSerialNumber.ProtocolSpecificName = this.ProtocolSpecificNameIdSerialNumber;

                    // Update the physical layer at this place, because we need the result of the command 0 -> byte 7 -> strLSB5 (tmpByte7LSB5)                
                    string physicalLayerNameString = string.Empty;
                    // Values without a case, 5 and 7, leave the physical layer as an empty string,
                    // which is still written to the attribute.
                    switch (tmpByte7LSB5)
                    {
                        case 0:
                            physicalLayerNameString = "Bell 202 Current";
                                break;
                        case 1:
                            physicalLayerNameString = "Bell 202 Voltage";
                                break;
                        case 2:
                            physicalLayerNameString = "RS-485";
                                break;
                        case 3:
                            physicalLayerNameString = "RS-232";
                                break;
                        case 4:
                            physicalLayerNameString = "Wireless";
                                break;
                        case 6:
                            physicalLayerNameString = "Special (includes Ethernet, TCP/IP, WiFi, etc.)";
                                break;
                    }

                    IIdentAttributeItem physicalLayerIdentAttribute = scanIdentificationInfo.GetCustomIdentValue(NameIdPhysicalLayer, true);
                    physicalLayerIdentAttribute.ProtocolSpecificName = this.ProtocolSpecificNameIdPhysicalLayer;
                    physicalLayerIdentAttribute.Value = physicalLayerNameString;
                }
            }
            else
            {
                // A failed command 0 is reported, but the method does not return. The name lookup
                // below runs with the identifiers as they were before the read.
                reportError.ReportError(Resources.CouldNotReadCommand0);
            }

            // The manufacturer and type values are parsed as decimal uint with the invariant
            // culture and converted to hex inside the lookup.
            ManufacturerNameDeviceTypeName manufacturerDeviceTypeName = GetManufacturerAndDeviceTypeName(uint.Parse(scanIdentificationInfo.IdManufacturer.Value, CultureInfo.InvariantCulture), uint.Parse(scanIdentificationInfo.IdType.Value, CultureInfo.InvariantCulture));

            // Both name attributes are created or updated on every call and hold whatever the
            // lookup returned, which may be its unset default.
            IIdentAttributeItem manufacturerNameIdentAttribute = scanIdentificationInfo.GetCustomIdentValue(NameIdManufacturerName, true);
            manufacturerNameIdentAttribute.ProtocolSpecificName = this.ProtocolSpecificNameIdManufacturerName;
            manufacturerNameIdentAttribute.Value = manufacturerDeviceTypeName.ManufacturerName;

            IIdentAttributeItem deviceTypeNameIdentAttribute = scanIdentificationInfo.GetCustomIdentValue(NameIdDeviceTypeName, true);
            deviceTypeNameIdentAttribute.ProtocolSpecificName = this.ProtocolSpecificNameIdDeviceTypeName;
            deviceTypeNameIdentAttribute.Value = manufacturerDeviceTypeName.DeviceTypeName;
        }

        /// <summary>
        /// Chooses the tag command from the bus protocol version that command 0 stored. Version "5"
        /// reads command 13, version "6" reads command 20, and any other value, including an empty
        /// one, reads no tag. The tag is written to both IdDeviceTag and the Enp tag attribute.
        /// </summary>
        private void OnlineReadDeviceTag(OnlineDeviceReader hartOnlineDeviceReader, IScanIdentificationInfo scanIdentificationInfo, IReportError reportError)
        {
            if (!hartOnlineDeviceReader.IsOnline)
            {
                return;
            }

            switch (scanIdentificationInfo.IdBusProtocolVersion.Value)
            {
                case "5":

                    ReadResult readResult = hartOnlineDeviceReader.ReadCommand(13);
                    if (readResult.Success)
                    {
                        if (readResult.Response.Length >= 6)
                        {
                            // The tag is decoded as packed ASCII from the first 6 response bytes.
                            // A successful response whose Length is below 6 sets nothing and
                            // reports nothing.
                            scanIdentificationInfo.IdDeviceTag.Value = ByteArrayHandler.GetPackedAsciiFromByteArrayAsString(readResult.Response, 0, 6);

                            IIdentAttributeItem extendedDeviceTagIdentAttribute = scanIdentificationInfo.GetCustomIdentValue(NameIdEnpTag, true);
                            extendedDeviceTagIdentAttribute.ProtocolSpecificName = this.ProtocolSpecificNameIdEnpTag;
                            extendedDeviceTagIdentAttribute.Value = ByteArrayHandler.GetPackedAsciiFromByteArrayAsString(readResult.Response, 0, 6);
                        }
                    }
                    else
                    {
                        reportError.ReportError(Resources.CouldNotReadCommand13);
                    }

                    break;

                case "6":

                    ReadResult hart6tagAndDescriptorDateTimeResult = hartOnlineDeviceReader.ReadCommand(20);

                    if (hart6tagAndDescriptorDateTimeResult.Success)
                    {
                        if (hart6tagAndDescriptorDateTimeResult.Response.Length > 0)
                        {
                            // For version 6 the whole response is converted as a plain string, not
                            // packed ASCII, and no length bound is applied.
                            scanIdentificationInfo.IdDeviceTag.Value = ByteArrayHandler.GetStringFromByteArray(hart6tagAndDescriptorDateTimeResult.Response);

                            IIdentAttributeItem extendedDeviceTagIdentAttribute = scanIdentificationInfo.GetCustomIdentValue(NameIdEnpTag, true);
                            extendedDeviceTagIdentAttribute.ProtocolSpecificName = this.ProtocolSpecificNameIdEnpTag;
                            extendedDeviceTagIdentAttribute.Value = ByteArrayHandler.GetStringFromByteArray(hart6tagAndDescriptorDateTimeResult.Response);
                        }
                    }
                    else
                    {
                        reportError.ReportError(Resources.CouldNotReadCommand20);
                    }

                    break;
            }
        }

        /// <summary>
        /// Reads the order code, choosing commands by the Enp version string that
        /// OnlineReadEnpVersion stored earlier. A missing version attribute, fewer than three
        /// dot-separated parts, or a part that is not an integer all take the single-command
        /// branch.
        /// </summary>
        private void OnlineReadEnpOrderCode(OnlineDeviceReader hartOnlineDeviceReader, IScanIdentificationInfo scanIdentificationInfo)
        {
            if (!hartOnlineDeviceReader.IsOnline)
            {
                return;
            }

            bool isVersion2xR2x = false;

            // check whether device supports command 228 supporting international orderCode or only command 233
            IIdentAttributeItem extendedDeviceVersion = scanIdentificationInfo.GetCustomIdentValue(NameIdEnpVersion, false);
            if (extendedDeviceVersion != null)
            {
                string[] strVersions = extendedDeviceVersion.Value.Split('.');
                if (strVersions.Length >= 3)
                {
                    int main, sub, revision;
                    if ((int.TryParse(strVersions[0], out main) && int.TryParse(strVersions[1], out sub) && int.TryParse(strVersions[2], out revision)))
                    {
                        // Examples: "2.3.1" parses to 2, 3, 1 and takes the two-command branch;
                        // "3.0.0" does not, because sub is 0; "2.1.9" does not, because sub is 1.
                        isVersion2xR2x = (main >= 2) && (sub >= 2) && (revision >= 0);
                    }
                }
            }

            if (isVersion2xR2x)
            {
                // Per HART spec this command is intended to return the device's extended order information in
                // Unicode-16 characters. This command can be used if the Command 233 response is unsupported by
                // the device or incomplete. The use of Command 233 or 228 is dependent upon the number of
                // available response bytes. If the device's order information exceeds that of Command 233's
                // response capability then Command 228 can be used to retrieve the rest of the order
                // information.
                ReadResult extendedOrderCodeReadResult = hartOnlineDeviceReader.ReadCommand(228, "00", 0);
                if (extendedOrderCodeReadResult.Success)
                {
                    // The current response data contains 2 leading bytes where, byte 0 indicates the response status and byte 1 is a spare byte.            
                    // We need verification of a valid response. Also TrimEnd for order code is needed. e.i. in command 233 & 228 the 20 byte order infos are filled with the ASCII code of '20'
                    if (extendedOrderCodeReadResult.Response.Length > 2)
                    {
                        IIdentAttributeItem extendedOrderCodeIdentAttribute = scanIdentificationInfo.GetCustomIdentValue(NameIdEnpExtendedOrderCode, true);
                        extendedOrderCodeIdentAttribute.ProtocolSpecificName = this.ProtocolSpecificNameIdEnpExtendedOrderCode;
                        // Substring(2) drops the first two characters of the response before
                        // conversion. TrimEnd with an empty array removes trailing white space,
                        // which strips the padding after the order code.
                        extendedOrderCodeIdentAttribute.Value = ByteArrayHandler.GetStringFromByteArray(extendedOrderCodeReadResult.Response.Substring(2));
                        extendedOrderCodeIdentAttribute.Value = extendedOrderCodeIdentAttribute.Value.TrimEnd(new char[] { });
                    }
                }

                // In this branch, command 233 is sent after 228 whatever 228's result was. It
                // fills the plain order code next to the extended one, so both attributes can be
                // present.
                ReadResult orderCodeReadResult = hartOnlineDeviceReader.ReadCommand(233, "00", 0);
                if (orderCodeReadResult.Success)
                {
                    // The current response data contains 2 leading bytes where, byte 0 indicates the response status and byte 1 is a spare byte.
                    // Because we need verification of a valid response and a TrimEnd for the orderCode char' we added the TrimEnd('')
                    if (orderCodeReadResult.Response.Length > 2)
                    {
                        IIdentAttributeItem orderCodeIdentAttribute = scanIdentificationInfo.GetCustomIdentValue(NameIdEnpOrderCode, true);
                        orderCodeIdentAttribute.ProtocolSpecificName = this.ProtocolSpecificNameIdEnpOrderCode;
                        orderCodeIdentAttribute.Value = ByteArrayHandler.GetStringFromByteArray(orderCodeReadResult.Response.Substring(2));
                        orderCodeIdentAttribute.Value = orderCodeIdentAttribute.Value.TrimEnd(new char[] { });
                    }
                }
            }
            else
            {
                // Below version 2.2, the response to command 228 goes into the plain order code
                // attribute, not the extended one, and command 233 is not sent.
                ReadResult extendedOrderCodeReadResult = hartOnlineDeviceReader.ReadCommand(228, "00", 0);
                if (extendedOrderCodeReadResult.Success)
                {
                    // The current response data contains 2 leading bytes where, byte 0 indicates the response status and byte 1 is a spare byte.
                    // Because we need verification of a valid response and a TrimEnd for the orderCode char' we added the TrimEnd('')
                    if (extendedOrderCodeReadResult.Response.Length > 2)
                    {
                        IIdentAttributeItem orderCodeIdentAttribute = scanIdentificationInfo.GetCustomIdentValue(NameIdEnpOrderCode, true);
                        orderCodeIdentAttribute.ProtocolSpecificName = this.ProtocolSpecificNameIdEnpOrderCode;
                        orderCodeIdentAttribute.Value = ByteArrayHandler.GetStringFromByteArray(extendedOrderCodeReadResult.Response.Substring(2));
                        orderCodeIdentAttribute.Value = orderCodeIdentAttribute.Value.TrimEnd(new char[] { });
                    }
                }
            }
        }

        /// <summary>
        /// Reads the Enp serial number with command 227. A failed read, or a response whose Length
        /// is 2 or less, leaves the attribute untouched and reports nothing, since this helper
        /// takes no error reporter.
        /// </summary>
        private void OnlineReadEnpSerialNumber(OnlineDeviceReader hartOnlineDeviceReader, IScanIdentificationInfo scanIdentificationInfo)
        {
            if (!hartOnlineDeviceReader.IsOnline)
            {
                return;
            }

            ReadResult readResult = hartOnlineDeviceReader.ReadCommand(227, "00", 0);
            if (readResult.Success)
            {
                // The current response data contains 2 leading bytes where, byte 0 indicates the response status and byte 1 is a spare byte.
                if (readResult.Response.Length > 2)
                {
                    IIdentAttributeItem serialNumberIdentAttribute = scanIdentificationInfo.GetCustomIdentValue(NameIdEnpSerialNumber, true);
                    serialNumberIdentAttribute.ProtocolSpecificName = this.ProtocolSpecificNameIdEnpSerialNumber;
                    // The same strip, convert and trim steps as for the order code are applied, so
                    // trailing padding is removed from the serial number.
                    serialNumberIdentAttribute.Value = ByteArrayHandler.GetStringFromByteArray(readResult.Response.Substring(2));
                    serialNumberIdentAttribute.Value = serialNumberIdentAttribute.Value.TrimEnd(new char[] { });
                }
            }
        }

        /// <summary>
        /// Command 226 fills the Enp software revision using the same strip, convert and trim steps
        /// as the serial number. Failures are silent here as well.
        /// </summary>
        private void OnlineReadEnpSoftwareRevision(OnlineDeviceReader hartOnlineDeviceReader, IScanIdentificationInfo scanIdentificationInfo)
        {
            if (!hartOnlineDeviceReader.IsOnline)
            {
                return;
            }

            ReadResult readResult = hartOnlineDeviceReader.ReadCommand(226, "00", 0);
            if (readResult.Success)
            {
                // The current response data contains 2 leading bytes where, byte 0 indicates the response status and byte 1 is a spare byte.
                if (readResult.Response.Length > 2)
                {
                    IIdentAttributeItem revisionIdentAttribute = scanIdentificationInfo.GetCustomIdentValue(NameIdEnpSoftwareRevision, true);
                    revisionIdentAttribute.ProtocolSpecificName = this.ProtocolSpecificNameIdEnpSoftwareRevision;
                    revisionIdentAttribute.Value = ByteArrayHandler.GetStringFromByteArray(readResult.Response.Substring(2));
                    revisionIdentAttribute.Value = revisionIdentAttribute.Value.TrimEnd(new char[] { });
                }
            }
        }

        /// <summary>
        /// Command 234 fills the Enp version. Its dotted text, for example "2.3.1", is what
        /// OnlineReadEnpOrderCode parses to pick its commands, so this read must run before that
        /// one.
        /// </summary>
        private void OnlineReadEnpVersion(OnlineDeviceReader hartOnlineDeviceReader, IScanIdentificationInfo scanIdentificationInfo)
        {
            if (!hartOnlineDeviceReader.IsOnline)
            {
                return;
            }

            ReadResult readResult = hartOnlineDeviceReader.ReadCommand(234, "00", 0);
            if (readResult.Success)
            {
                // The current response data contains 2 leading bytes where, byte 0 indicates the response status and byte 1 is a spare byte.
                if (readResult.Response.Length > 2)
                {
                    // The attribute is only created when a usable response arrives. Without it,
                    // OnlineReadEnpOrderCode finds no version and uses its single-command branch.
                    IIdentAttributeItem versionIdentAttribute = scanIdentificationInfo.GetCustomIdentValue(NameIdEnpVersion, true);
                    versionIdentAttribute.ProtocolSpecificName = this.ProtocolSpecificNameIdEnpVersion;
                    versionIdentAttribute.Value = ByteArrayHandler.GetStringFromByteArray(readResult.Response.Substring(2));
                    versionIdentAttribute.Value = versionIdentAttribute.Value.TrimEnd(new char[] { });
                }
            }
        }
    }
}
