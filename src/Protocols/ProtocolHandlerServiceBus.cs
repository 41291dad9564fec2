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
    using System.Xml;
    using System.Xml.XPath;
    using LANLAVAN.BRAMENO.Fdt.DefaultWrapper;
    using LANLAVAN.BRAMENO.Fdt.Scanning;
    using LANLAVAN.BRAMENO.Helpers;
    using global::Fdt.DevDataTypes;
    using global::Fdt.Dtm;
    using OEMFDTContainer.Runtime;

    /// <summary>
    /// ProtocolHandler for service bus protocols.
    /// </summary>
    [CLSCompliant(false)]
    public abstract class ProtocolHandlerServiceBus : ProtocolHandlerBase
    {
        /// <summary>
        /// Gets or sets a value which contains a translatable protocol specific name for the identification item id DeviceScan Id Address.
        /// </summary>
        /// <value>The translatable protocol specific name.</value>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdAddress = new TranslatableString("ProtocolSpecificNameIdAddress_ServiceBus", LANLAVAN.BRAMENO.Fdt.Properties.Resources.ResourceManager.BaseName, Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Gets or sets a value which contains a translatable protocol specific name for the identification item id DeviceScan Id Classification.
        /// </summary>
        /// <value>The translatable protocol specific name.</value>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdClassification = new TranslatableString("ProtocolSpecificNameIdClassification_ServiceBus", LANLAVAN.BRAMENO.Fdt.Properties.Resources.ResourceManager.BaseName, Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Gets or sets a value which contains a translatable protocol specific name for the identification item id DeviceScan Id CommandRevision.
        /// </summary>
        /// <value>The translatable protocol specific name.</value>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdCommandRevision = new TranslatableString("ProtocolSpecificNameIdCommandRevision_ServiceBus", LANLAVAN.BRAMENO.Fdt.Properties.Resources.ResourceManager.BaseName, Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Gets or sets a value which contains a translatable name for the identification item id DeviceScan Id DeviceTag.
        /// </summary>
        /// <value>The translatable name.</value>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdDeviceTag = new TranslatableString("ProtocolSpecificNameIdDeviceTag_ServiceBus", LANLAVAN.BRAMENO.Fdt.Properties.Resources.ResourceManager.BaseName, Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Gets or sets a value which contains a translatable name for the identification item id DeviceScan Id DeviceTypeName.
        /// </summary>
        /// <value>The translatable name.</value>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdDeviceTypeName = new TranslatableString("ProtocolSpecificNameIdDeviceTypeName_ServiceBus", LANLAVAN.BRAMENO.Fdt.Properties.Resources.ResourceManager.BaseName, Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Gets or sets a value which contains a translatable protocol specific name for the identification item id DeviceScan Id GenericRevision.
        /// </summary>
        /// <value>The translatable protocol specific name.</value>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdGenericRevision = new TranslatableString("ProtocolSpecificNameIdGenericRevision_ServiceBus", LANLAVAN.BRAMENO.Fdt.Properties.Resources.ResourceManager.BaseName, Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Gets or sets a value which contains a translatable name for the identification item id DeviceScan Id HardwareRevision.
        /// </summary>
        /// <value>The translatable name.</value>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdHardwareRevision = new TranslatableString("ProtocolSpecificNameIdHardwareRevision_ServiceBus", LANLAVAN.BRAMENO.Fdt.Properties.Resources.ResourceManager.BaseName, Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Gets or sets a value which contains a translatable protocol specific name for the identification item id DeviceScan Id IsIDtm.
        /// </summary>
        /// <value>The translatable protocol specific name.</value>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdIsIDtm = new TranslatableString("ProtocolSpecificNameIdIsIDtm_ServiceBus", LANLAVAN.BRAMENO.Fdt.Properties.Resources.ResourceManager.BaseName, Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Gets or sets a value which contains a translatable protocol specific name for the identification item id DeviceScan Id OfflineSupporting.
        /// </summary>
        /// <value>The translatable protocol specific name.</value>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdIsOfflineAvailable = new TranslatableString("ProtocolSpecificNameIdIsOfflineAvailable_ServiceBus", LANLAVAN.BRAMENO.Fdt.Properties.Resources.ResourceManager.BaseName, Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Gets or sets a value which contains a translatable protocol specific name for the identification item id DeviceScan Id Manufacturer.
        /// </summary>
        /// <value>The translatable protocol specific name.</value>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdManufacturer = new TranslatableString("ProtocolSpecificNameIdManufacturer_ServiceBus", LANLAVAN.BRAMENO.Fdt.Properties.Resources.ResourceManager.BaseName, Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Gets or sets a value which contains a translatable protocol specific name for the identification item id DeviceScan Id ManufacturerName.
        /// </summary>
        /// <value>The translatable protocol specific name.</value>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdManufacturerName = new TranslatableString("ProtocolSpecificNameIdManufacturerName_ServiceBus", LANLAVAN.BRAMENO.Fdt.Properties.Resources.ResourceManager.BaseName, Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Gets or sets a value which contains a translatable protocol specific name for the identification item id DeviceScan Id OrderCode.
        /// </summary>
        /// <value>The translatable protocol specific name.</value>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdOrderCode = new TranslatableString("ProtocolSpecificNameIdOrderCode_ServiceBus", LANLAVAN.BRAMENO.Fdt.Properties.Resources.ResourceManager.BaseName, Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Gets or sets a value which contains a translatable protocol specific name for the identification item id DeviceScan Id ProfileRevision.
        /// </summary>
        /// <value>The translatable protocol specific name.</value>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdProfileRevision = new TranslatableString("ProtocolSpecificNameIdProfileRevision_ServiceBus", LANLAVAN.BRAMENO.Fdt.Properties.Resources.ResourceManager.BaseName, Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Gets or sets a value which contains a translatable name for the identification item id DeviceScan Id SerialNumber.
        /// </summary>
        /// <value>The translatable name.</value>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdSerialNumber = new TranslatableString("ProtocolSpecificNameIdSerialNumber_ServiceBus", LANLAVAN.BRAMENO.Fdt.Properties.Resources.ResourceManager.BaseName, Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Gets or sets a value which contains a translatable name for the identification item id DeviceScan Id SoftwareRevision.
        /// </summary>
        /// <value>The translatable name.</value>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdSoftwareRevision = new TranslatableString("ProtocolSpecificNameIdSoftwareRevision_ServiceBus", LANLAVAN.BRAMENO.Fdt.Properties.Resources.ResourceManager.BaseName, Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Gets or sets a value which contains a translatable protocol specific name for the identification item id DeviceScan Id SubserviceProtocol.
        /// </summary>
        /// <value>The translatable protocol specific name.</value>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdSubserviceProtocol = new TranslatableString("ProtocolSpecificNameIdSubserviceProtocol_ServiceBus", LANLAVAN.BRAMENO.Fdt.Properties.Resources.ResourceManager.BaseName, Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Gets or sets a value which contains a translatable protocol specific name for the identification item id DeviceScan Id SubtypeId.
        /// </summary>
        /// <value>The translatable protocol specific name.</value>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdSubtypeId = new TranslatableString("ProtocolSpecificNameIdSubtypeId_ServiceBus", LANLAVAN.BRAMENO.Fdt.Properties.Resources.ResourceManager.BaseName, Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Gets or sets a value which contains a translatable protocol specific name for the identification item id DeviceScan Id DeviceRevisionLevel.
        /// </summary>
        /// <value>The translatable protocol specific name.</value>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdDeviceRevisionLevel = new TranslatableString("ProtocolSpecificNameIdDeviceRevisionLevel_ServiceBus", LANLAVAN.BRAMENO.Fdt.Properties.Resources.ResourceManager.BaseName, Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Gets or sets a value which contains a translatable name for the identification item id DeviceScan Id TypeId.
        /// </summary>
        /// <value>The translatable name.</value>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdTypeId = new TranslatableString("ProtocolSpecificNameIdTypeId_ServiceBus", LANLAVAN.BRAMENO.Fdt.Properties.Resources.ResourceManager.BaseName, Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Gets or sets a value which contains a translatable protocol specific name for the identification item id DTM Id DeviceDescriptionRevision.
        /// </summary>
        /// <value>The translatable protocol specific name.</value>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdDeviceDescriptionRevision = new TranslatableString("ProtocolSpecificNameIdDeviceDescriptionRevision_ServiceBus", LANLAVAN.BRAMENO.Fdt.Properties.Resources.ResourceManager.BaseName, Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Gets or sets a value which contains a translatable protocol specific name for the identification item id IP address.
        /// </summary>
        /// <value>The translatable protocol specific name.</value>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdIpAddress = new TranslatableString("ProtocolSpecificNameIdIpAddress_ServiceBus", LANLAVAN.BRAMENO.Fdt.Properties.Resources.ResourceManager.BaseName, Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Gets or sets a value which contains a translatable protocol specific name for the identification item id Port.
        /// </summary>
        /// <value>The translatable protocol specific name.</value>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdPort = new TranslatableString("ProtocolSpecificNameIdPort_ServiceBus", LANLAVAN.BRAMENO.Fdt.Properties.Resources.ResourceManager.BaseName, Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Name id for an ident attribute which contains a custom identification found in physical device (device scan).
        /// </summary>
        /// <value>The name id for new ident attribute item.</value>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdSubDeviceType = new TranslatableString("ProtocolSpecificNameIdSubDeviceType_ServiceBus", LANLAVAN.BRAMENO.Fdt.Properties.Resources.ResourceManager.BaseName, Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// Adds the device identification custom ident attributes.
        /// </summary>
        /// <param name="dtmDeviceIdentification">The device identification.</param>
        /// <param name="customIdentAttributes">The ident attributes where information should be added to.</param>
        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1126:PrefixCallsCorrectly", Justification = "Reviewed. Suppression is OK here.")]
        public override void AddDeviceIdentificationCustomIdentAttributes(IDtmDeviceIdentification dtmDeviceIdentification, Collection<IIdentAttributeItem> customIdentAttributes)
        {
            // Every path below reads DeviceType, so a null identification is rejected up front.
            if (dtmDeviceIdentification == null)
            {
                throw new ArgumentNullException("dtmDeviceIdentification");
            }

            if (customIdentAttributes == null)
            {
                throw new ArgumentNullException("customIdentAttributes");
            }

            // if the device type info is not set then the device identification belongs to a FDT 2.0 DTM => no device type info to process.
            if (dtmDeviceIdentification.DeviceType.FdtVersion.Major == 1)
            {
                Match match = ProtocolHandlerCommon.DecodeProprietaryMehtDeviceInformation(dtmDeviceIdentification.DeviceType.DeviceTypeInformation);
                if (match.Success)
                {
                    // The command revision and the device revision level are both filled from the
                    // same deviceRevLevel group. That keeps the two ids equal for DTMs described
                    // this way.
                    var identificationItem = new CustomIdentValue(this.ProtocolSpecificNameIdCommandRevision.ToString(), match.Groups["deviceRevLevel"].Value, NameIdCommandRevision);
                    customIdentAttributes.Add(dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(identificationItem));

                    identificationItem = new CustomIdentValue(this.ProtocolSpecificNameIdDeviceRevisionLevel.ToString(), match.Groups["deviceRevLevel"].Value, NameIdDeviceRevisionLevel);
                    customIdentAttributes.Add(dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(identificationItem));

                    identificationItem = new CustomIdentValue(this.ProtocolSpecificNameIdDeviceDescriptionRevision.ToString(), match.Groups["deviceDescrRev"].Value, NameIdDeviceDescriptionRevision);
                    customIdentAttributes.Add(dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(identificationItem));

                    identificationItem = new CustomIdentValue(this.ProtocolSpecificNameIdDeviceTypeName.ToString(), match.Groups["description"].Value, NameIdDeviceTypeName);
                    customIdentAttributes.Add(dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(identificationItem));
                }
                else
                {
                    // Fallback solution to retrieve supported data.
                    ProtocolHandlerCommon.DecodeProprietaryMehtDeviceInformationItem(dtmDeviceIdentification, "SOFTWARE_REVISION", NameIdCommandRevision, this.ProtocolSpecificNameIdCommandRevision.ToString(), customIdentAttributes);
                    // The fallback reads the SOFTWARE_REVISION key for both ids, mirroring the way
                    // the regex path fills both from one group.
                    ProtocolHandlerCommon.DecodeProprietaryMehtDeviceInformationItem(dtmDeviceIdentification, "SOFTWARE_REVISION", NameIdDeviceRevisionLevel, this.ProtocolSpecificNameIdDeviceRevisionLevel.ToString(), customIdentAttributes);

                    // Without a decoded description, the device type name shown is the plain
                    // DeviceType name.
                    var identificationItem = new CustomIdentValue(this.ProtocolSpecificNameIdDeviceTypeName.ToString(), dtmDeviceIdentification.DeviceType.Name, NameIdDeviceTypeName);
                    customIdentAttributes.Add(dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(identificationItem));
                }

                ProtocolHandlerCommon.DecodeProprietaryMehtDeviceInformationItem(dtmDeviceIdentification, "PROFILE_REVISION", NameIdProfileRevision, this.ProtocolSpecificNameIdProfileRevision.ToString(), customIdentAttributes);
                ProtocolHandlerCommon.DecodeProprietaryMehtDeviceInformationItem(dtmDeviceIdentification, "IS_GENERIC", NameIdGenericRevision, this.ProtocolSpecificNameIdGenericRevision.ToString(), customIdentAttributes);
                // This adds a second DeviceTypeName item, taken from DEVICE_ID, after the one
                // added above. The collection may therefore hold two entries with that name.
                ProtocolHandlerCommon.DecodeProprietaryMehtDeviceInformationItem(dtmDeviceIdentification, "DEVICE_ID", NameIdDeviceTypeName, this.ProtocolSpecificNameIdDeviceTypeName.ToString(), customIdentAttributes);
                ProtocolHandlerCommon.DecodeProprietaryMehtDeviceInformationItem(dtmDeviceIdentification, "IS_iDTM", NameIdIsIDtm, this.ProtocolSpecificNameIdIsIDtm.ToString(), customIdentAttributes);
                ProtocolHandlerCommon.DecodeProprietaryMehtDeviceInformationItem(dtmDeviceIdentification, "IS_OFFLINE_AVAILABLE", NameIdIsOfflineAvailable, this.ProtocolSpecificNameIdIsOfflineAvailable.ToString(), customIdentAttributes);

                // Search for subdevice type.
                var identitificationItem = dtmDeviceIdentification.GetCustomIdentValue(NameIdSubDeviceType, true);
                // GetCustomIdentValue is called with true here, and its result is written to
                // without a null check. That relies on the call creating the entry when it is
                // missing.
                identitificationItem.ProtocolSpecificName = this.ProtocolSpecificNameIdSubDeviceType;
                var subdevicetype = dtmDeviceIdentification.GetCustomIdentValue("SubDeviceType", false);
                if (subdevicetype != null)
                {
                    identitificationItem.Value = subdevicetype.Value;
                }

                // Retrieve manufacturer name as ident attribute
                var identificationItem2 = new CustomIdentValue(this.ProtocolSpecificNameIdManufacturerName.ToString(), dtmDeviceIdentification.DeviceType.Vendor.Name, NameIdManufacturerName);
                customIdentAttributes.Add(dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(identificationItem2));

                var resourceString = string.Format(CultureInfo.InvariantCulture, "{0} Protocol Id", dtmDeviceIdentification.BusProtocol.Value);
                identificationItem2 = new CustomIdentValue(resourceString, dtmDeviceIdentification.BusProtocolId, NameIdBusProtocolId);
                customIdentAttributes.Add(dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(identificationItem2));

                resourceString = string.Format(CultureInfo.InvariantCulture, "{0} Protocol Name", dtmDeviceIdentification.BusProtocol.Value);
                identificationItem2 = new CustomIdentValue(resourceString, dtmDeviceIdentification.BusProtocol.Value, NameIdBusProtocolName);
                customIdentAttributes.Add(dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(identificationItem2));

                // The classifications are joined with the resource delimiter, with no delimiter
                // before the first one. An empty Classifications list yields an empty value, and
                // the attribute is still added.
                StringBuilder builder = new StringBuilder();
                bool isFirst = true;
                foreach (IDtmDeviceClassification classification in dtmDeviceIdentification.DeviceType.Classifications)
                {
                    if (!isFirst)
                    {
                        builder.Append(LANLAVAN.BRAMENO.Fdt.Properties.Resources.ClassificationDelimiter);
                    }

                    builder.Append(classification.Classification);
                    isFirst = false;
                }

                identificationItem2 = new CustomIdentValue(this.ProtocolSpecificNameIdClassification.ToString(), builder.ToString(), NameIdClassification);
                customIdentAttributes.Add(dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(identificationItem2));
            }
        }

        /// <summary>
        /// Indicates whether a given <see cref="IDeviceIdentificationItem"/> collection of a DID file is compatible with this protocol handler DTM.
        /// </summary>
        /// <param name="dtmDeviceType">The source device type information. Could be the device type of a IDtmDeviceInfo or IDtmFdtNetworkTopologyNode. It contains information about the installed DTM.</param>
        /// <param name="physicalIdentificationItems">The enumeration of identification items. In general the information filled by FdtNetwork DTM℗ device scan, FDT identification/verification service, the device DTM or by previously caching information of a device.</param>
        /// <param name="quality">The quality in which the two device types are compatible. For example an DTM for CDI-HART should be compatible with an HART device in quality 2 or below. It has to be compatible with quality 1.</param>
        /// <returns><c>true</c>, if the <paramref name="dtmDeviceType"/> is compatible with the <paramref name="physicalIdentificationItems"/> in the given <paramref name="quality"/>, otherwise <c>false</c>.</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Refactor later.")]
        public override bool IsDtmDeviceTypeCompatible(IDtmDeviceTypeInfo dtmDeviceType, ReadOnlyCollection<IDeviceIdentificationItem> physicalIdentificationItems, int quality)
        {
            // Anything the base handler already accepts is accepted at every quality, so the
            // service bus rules below only widen compatibility and never narrow it.
            if (base.IsDtmDeviceTypeCompatible(dtmDeviceType, physicalIdentificationItems, quality))
            {
                return true;
            }

            // Only quality 2 gets extra rules here. Every other quality falls through to false
            // unless the base handler accepted it.
            switch (quality)
            {
                case 2:
                    // This is the subservice protocol reported by the scan. If the scan has no
                    // such item, none of the CDI rules below apply and quality 2 returns false.
                    var subserviceProtocol = physicalIdentificationItems.Where(physicalIdentificationItem => physicalIdentificationItem.Id == NameIdSubserviceProtocol).FirstOrDefault();

                    // CDI checks
                    if (string.CompareOrdinal(this.ProtocolId.ToUpperInvariant(), ProtocolIdDefinitions.Cdi) == 0 ||
                        string.CompareOrdinal(this.ProtocolId.ToUpperInvariant(), ProtocolIdDefinitions.CdiEthernet) == 0 ||
                        string.CompareOrdinal(this.ProtocolId.ToUpperInvariant(), ProtocolIdDefinitions.CdiUsb) == 0)
                    {
                        if (subserviceProtocol != null)
                        {
                            // CDI-HART checks. Upward compatible by command class revision.
                            if (string.CompareOrdinal(subserviceProtocol.Value.ToUpperInvariant(), ProtocolIdDefinitions.Hart) == 0)
                            {
                                if (dtmDeviceType != null && physicalIdentificationItems != null)
                                {
                                    // Without a protocol id from the hardware, the DTM side value
                                    // cannot be looked up. The method gives up instead of
                                    // comparing against nothing.
                                    IDeviceIdentificationItem hardwareProtocolId = ProtocolHandlerCommon.GetProtocolId(physicalIdentificationItems);
                                    if (hardwareProtocolId == null)
                                    {
                                        return false;
                                    }

                                    IDeviceIdentificationItem hardwareId = ProtocolHandlerCommon.GetHardwareIdentificationValue(NameIdCommandRevision, physicalIdentificationItems);
                                    IDeviceIdentificationItem dtmId = ProtocolHandlerCommon.GetDtmIdentificationValue(NameIdCommandRevision, dtmDeviceType, hardwareProtocolId);

                                    if (hardwareId != null)
                                    {
                                        // HART compares command revisions as integers, and a
                                        // device at the same or a newer revision than the DTM
                                        // counts as compatible. For example, a device at 7 is
                                        // compatible with a DTM at 6, but a device at 5 is not.
                                        if (hardwareId.IsValueBiggerOrEqualAsInteger(dtmId))
                                        {
                                            return true;
                                        }
                                    }
                                }
                            }

                            // CDI-PROFIBUS checks. Compatibility despite different subversions e.g. V0 HW (could not be DP-V1 SW) and DP-V1 DTM (only supporting V0)
                            if (string.CompareOrdinal(subserviceProtocol.Value.ToUpperInvariant(), ProtocolIdDefinitions.ProfibusDpv0) == 0 ||
                                string.CompareOrdinal(subserviceProtocol.Value.ToUpperInvariant(), ProtocolIdDefinitions.ProfibusDpv1) == 0)
                            {
                                if (dtmDeviceType != null && physicalIdentificationItems != null)
                                {
                                    IDeviceIdentificationItem hardwareProtocolId = ProtocolHandlerCommon.GetProtocolId(physicalIdentificationItems);
                                    if (hardwareProtocolId == null)
                                    {
                                        return false;
                                    }

                                    IDeviceIdentificationItem hardwareId = ProtocolHandlerCommon.GetHardwareIdentificationValue(NameIdSoftwareRevision, physicalIdentificationItems);
                                    IDeviceIdentificationItem dtmId = ProtocolHandlerCommon.GetDtmIdentificationValue(NameIdSoftwareRevision, dtmDeviceType, hardwareProtocolId);

                                    if (hardwareId != null)
                                    {
                                        // PROFIBUS compares software revisions as versions rather
                                        // than integers. This allows values with dots, such as
                                        // 1.10 compared with 1.9.
                                        if (hardwareId.IsValueBiggerOrEqualAsVersion(dtmId))
                                        {
                                            return true;
                                        }
                                    }
                                }
                            }

                            // CDI-FF checks. Upward compatible by "command class revision" from FFH1 to FFHSE.
                            if (string.CompareOrdinal(subserviceProtocol.Value.ToUpperInvariant(), ProtocolIdDefinitions.FfH1) == 0 || string.CompareOrdinal(subserviceProtocol.Value.ToUpperInvariant(), ProtocolIdDefinitions.FfHse) == 0)
                            {
                                if (dtmDeviceType != null && physicalIdentificationItems != null)
                                {
                                    IDeviceIdentificationItem hardwareProtocolId = ProtocolHandlerCommon.GetProtocolId(physicalIdentificationItems);
                                    if (hardwareProtocolId == null)
                                    {
                                        return false;
                                    }

                                    IDeviceIdentificationItem hardwareId = ProtocolHandlerCommon.GetHardwareIdentificationValue(NameIdCommandRevision, physicalIdentificationItems);
                                    IDeviceIdentificationItem dtmId = ProtocolHandlerCommon.GetDtmIdentificationValue(NameIdCommandRevision, dtmDeviceType, hardwareProtocolId);

                                    if (hardwareId != null)
                                    {
                                        // FF H1 and HSE share the integer command revision rule
                                        // that HART uses.
                                        if (hardwareId.IsValueBiggerOrEqualAsInteger(dtmId))
                                        {
                                            return true;
                                        }
                                    }
                                }
                            }

                            // CDI-Webserver checks
                            if (string.CompareOrdinal(subserviceProtocol.Value.ToUpperInvariant(), ProtocolIdDefinitions.WebServerOnly) == 0)
                            {
                            }
                        }
                    }

                    return false;
            }

            return false;
        }

        /// <summary>
        /// Determine the quality level for a given set of device types.
        /// </summary>
        /// <param name="dtmDeviceType">The device type.</param>
        /// <param name="physicalIdentificationItems">The physical/hardware identification items of the device.</param>
        /// <param name="details">OPTIONAL. The processed quality level information details.</param>
        /// <returns>The quality level.</returns>
        /// <exception cref="ArgumentNullException">If <paramref name="dtmDeviceType"/> is <c>null</c>.</exception>
        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1126:PrefixCallsCorrectly", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Refactor later.")]
        public override int DetermineQualityLevel(IDtmDeviceTypeInfo dtmDeviceType, ReadOnlyCollection<IDeviceIdentificationItem> physicalIdentificationItems, StringBuilder details)
        {
            if (dtmDeviceType == null)
            {
                throw new ArgumentNullException("dtmDeviceType");
            }

            // This is read before the null check, so the null-conditional operator is what keeps
            // it from throwing when no device was scanned.
            var subserviceProtocol = physicalIdentificationItems?.Where(physicalIdentificationItem => physicalIdentificationItem.Id == NameIdSubserviceProtocol).FirstOrDefault();

            // no device available
            if (physicalIdentificationItems == null)
            {
                /// Quality 8:
                /// * The DTM fits to the protocol services bus, e.g. CDI-HART the subprotocol HART.
                /// * The DTM claims to support the hardware revisions of the DTM, i.e. there is at minimum one device required claimed to support the device.
                /// * No device/hardware information available.
                if (details != null)
                {
                    details.Append("Hardware information not available => Quality 8.");
                }

                // Quality numbers run from 1, the best fit, to 8, the weakest. Callers presumably
                // prefer the lowest value, so the order of the checks below decides which reason
                // wins.
                return 8;
            }

            if (details != null)
            {
                details.Append("Hardware information available -> ");
            }

            // check device type identification items
            if (!dtmDeviceType.Enabled)
            {
                /// Quality 7:
                /// * The DTM fits to the protocol services bus, e.g. CDI-HART the subprotocol HART.
                /// * The DTM claims to support the hardware revisions of the DTM, i.e. there is at minimum one device required claimed to support the device.
                /// * The DTM type is disabled. This means, it is treated as a placeholder.
                if (details != null)
                {
                    details.Append("Device type disabled => Quality 7.");
                }

                return 7;
            }

            // A wrong bus category is rated 7, the same as a disabled type. It is checked before
            // the placeholder test, so a placeholder on the wrong bus is still rated 7, not 5.
            if (!ProtocolHandlerCommon.IsCustomIdentificationMatching(NameIdBusProtocolId, dtmDeviceType, physicalIdentificationItems))
            {
                /// Quality 7:
                /// * The DTM fits to the protocol services bus, e.g. CDI-HART the subprotocol HART.
                /// * The DTM claims to support the hardware revisions of the DTM, i.e. there is at minimum one device required claimed to support the device.
                /// * The DTM type does not fit to bus, i.e. the protocol id of the used bus category.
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

            // Placeholders are rated 5 before type and manufacturer are compared. Their identity
            // values are therefore never checked.
            if (dtmDeviceType.IsPlaceholderFieldDevice)
            {
                /// Quality 5:
                /// * The DTM fits to the protocol services bus, e.g. CDI-HART the subprotocol HART.
                /// * The DTM claims to support the hardware revisions of the DTM, i.e. there is at minimum one device required claimed to support the device.
                /// * The type of the placeholder DTM is CDI-*, where * denotes one of the supported "main" protocol stacks.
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

            // A mismatch in either the type id or the manufacturer drops the result to 6. The one
            // exception is a generic DTM whose profile revision still matches, which is rated 3.
            if (!ProtocolHandlerCommon.IsIdTypeIdMatching(dtmDeviceType, physicalIdentificationItems) || !ProtocolHandlerCommon.IsIdManufacturerMatching(dtmDeviceType, physicalIdentificationItems))
            {
                /// Quality 6:
                /// * The DTM fits to the protocol services bus, e.g. CDI-HART the subprotocol HART.
                /// * The DTM claims to support the hardware revisions of the DTM, i.e. there is at minimum one device required claimed to support the device.
                /// * The DTM type does not fit to ID type ID and ID manufacturer ID (Service bus protocol specific file).
                if (details != null)
                {
                    details.Append("IdTypeId or IdManufacturer do not match -> ");
                }

                /// Quality 6 OR 3:
                /// * In other words the DTM is a CDI-?? main DTM, e.g. a CDI-HART main DTM.
                /// * The main DTM is generic, i.e. more then one hardware is supported.
                /// * If and only if the ProfileRevision (physical) is not defined OR equal (to/smaller) the ProfileRevision (DTM), then Quality 3.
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

                return 6;
            }

            // The CDI subprotocol branches all return. Only a CDI handler with an unknown or
            // missing subprotocol, or a non-CDI handler, reaches the generic software revision
            // check below.
            if (string.CompareOrdinal(this.ProtocolId.ToUpperInvariant(), ProtocolIdDefinitions.Cdi) == 0 ||
                string.CompareOrdinal(this.ProtocolId.ToUpperInvariant(), ProtocolIdDefinitions.CdiEthernet) == 0 ||
                string.CompareOrdinal(this.ProtocolId.ToUpperInvariant(), ProtocolIdDefinitions.CdiUsb) == 0)
            {
                if (subserviceProtocol != null)
                {
                    // CDI-HART checks. Upward compatible by command class revision.
                    if (string.CompareOrdinal(subserviceProtocol.Value.ToUpperInvariant(), ProtocolIdDefinitions.Hart) == 0)
                    {
                        // For HART a mismatching command revision still rates 2, not 6, because
                        // manufacturer and type already matched.
                        if (!ProtocolHandlerCommon.IsCustomIdentificationMatching(NameIdCommandRevision, dtmDeviceType, physicalIdentificationItems))
                        {
                            /// Quality 2:
                            /// * The DTM fits to the protocol services bus, e.g. CDI-HART the subprotocol HART.
                            /// * The DTM claims to support the hardware revisions of the DTM, i.e. there is at minimum one device required claimed to support the device.
                            /// * Matches IdManufacturerId and IdTypeId, but the command class revisions (stored as IdCommandRevision) are not matching. => e.g. reverse download
                            /// * Each HART 5.X device has a unique command class revision.
                            if (details != null)
                            {
                                details.Append("CDI-HART: IdCommandRevision is not matching => Quality 2.");
                            }

                            return 2;
                        }

                        /// Quality 1:
                        /// * The DTM fits to the protocol services bus, e.g. CDI-HART the subprotocol HART.
                        /// * The DTM claims to support the hardware revisions of the DTM, i.e. there is at minimum one device required claimed to support the device.
                        /// * Matches IdManufacturerId, IdTypeId and command class revision are up-to-date.
                        if (details != null)
                        {
                            details.Append("CDI-HART: IdCommandRevision is matching => Quality 1.");
                        }

                        return 1;
                    }

                    // CDI-PROFIBUS checks. The hardware device should have exactly the same revision as the CDI-PROFIBUS DTM.
                    if (string.CompareOrdinal(subserviceProtocol.Value.ToUpperInvariant(), ProtocolIdDefinitions.ProfibusDpv0) == 0 || string.CompareOrdinal(subserviceProtocol.Value.ToUpperInvariant(), ProtocolIdDefinitions.ProfibusDpv1) == 0)
                    {
                        if (!ProtocolHandlerCommon.IsCustomIdentificationMatching(NameIdSoftwareRevision, dtmDeviceType, physicalIdentificationItems))
                        {
                            /// Quality 2:
                            /// * The DTM fits to the protocol services bus, e.g. CDI-PROFIBUS the subprotocol PROFIBUS.
                            /// * The DTM claims to support the hardware revisions of the DTM, i.e. there is at minimum one device required claimed to support the device.
                            /// * Matches IdManufacturerId and IdTypeId, but the versions are not matching. => e.g. reverse download
                            if (details != null)
                            {
                                details.Append("CDI-PROFIBUS: IdSoftwareRevision is not matching => Quality 2.");
                            }

                            return 2;
                        }

                        /// Quality 1:
                        /// * The DTM fits to the protocol services bus, e.g. CDI-PROFIBUS the subprotocol PROFIBUS.
                        /// * The DTM claims to support the hardware revisions of the DTM, i.e. there is at minimum one device required claimed to support the device.
                        /// * Matches IdManufacturerId and IdTypeId, and versions are up-to-date.
                        if (details != null)
                        {
                            details.Append("CDI-PROFIBUS: IdSoftwareRevision is matching => Quality 1.");
                        }

                        return 1;
                    }

                    // CDI-FF checks. Upward compatible by "command class revision" from FFH1 to FFHSE.
                    if (string.CompareOrdinal(subserviceProtocol.Value.ToUpperInvariant(), ProtocolIdDefinitions.FfH1) == 0 || string.CompareOrdinal(subserviceProtocol.Value.ToUpperInvariant(), ProtocolIdDefinitions.FfHse) == 0)
                    {
                        if (!ProtocolHandlerCommon.IsCustomIdentificationMatching(NameIdCommandRevision, dtmDeviceType, physicalIdentificationItems))
                        {
                            /// Quality 2:
                            /// * The DTM fits to the protocol services bus, e.g. CDI-FOUNDATION fielbus the subprotocol H1 or HSE.
                            /// * The DTM claims to support the hardware revisions of the DTM, i.e. there is at minimum one device required claimed to support the device.
                            /// * Matches IdManufacturerId and IdTypeId, but the command revision is not matching. => e.g. reverse download
                            if (details != null)
                            {
                                details.Append("CDI-FF: IdCommandRevision is not matching => Quality 2.");
                            }

                            return 2;
                        }

                        /// Quality 1:
                        /// * The DTM fits to the protocol services bus, e.g. CDI-FOUNDATION fielbus the subprotocol H1 or HSE.
                        /// * The DTM claims to support the hardware revisions of the DTM, i.e. there is at minimum one device required claimed to support the device.
                        /// * Matches IdManufacturerId and IdTypeId, and command revision are up-to-date.
                        if (details != null)
                        {
                            details.Append("CDI-FF: IdCommandRevision is matching => Quality 1.");
                        }

                        return 1;
                    }

                    // CDI-Webserver checks
                    if (string.CompareOrdinal(subserviceProtocol.Value.ToUpperInvariant(), ProtocolIdDefinitions.WebServerOnly) == 0)
                    {
                        if (!ProtocolHandlerCommon.IsCustomIdentificationMatching(NameIdCommandRevision, dtmDeviceType, physicalIdentificationItems))
                        {
                            /// Quality 2:
                            /// * The DTM is a CDI-Webserver only device.
                            /// * The DTM claims to support the hardware revisions of the DTM, i.e. there is at minimum one device required claimed to support the device.
                            /// * Matches IdManufacturerId and IdTypeId, but the command revision is not matching. => e.g. reverse download
                            if (details != null)
                            {
                                details.Append("CDI-WebServer only: IdCommandRevision is not matching => Quality 2.");
                            }

                            return 2;
                        }

                        /// Quality 1:
                        /// * The DTM is a CDI-Webserver only device.
                        /// * The DTM claims to support the hardware revisions of the DTM, i.e. there is at minimum one device required claimed to support the device.
                        /// * Matches IdManufacturerId and IdTypeId, and command revision are up-to-date.
                        if (details != null)
                        {
                            details.Append("CDI-WebServer only: IdCommandRevision is matching => Quality 1.");
                        }

                        return 1;
                    }
                }
            }

            // This is the fallback check for non-CDI handlers and for unrecognised subprotocols.
            if (!ProtocolHandlerCommon.IsIdSoftwareRevisionMatching(dtmDeviceType, physicalIdentificationItems))
            {
                /// Quality 2:
                /// * The DTM is CDI main DTM, or is a service bus DTM supporting IP (e.g. CDI-ETHERNET).
                /// * The DTM claims to support the hardware revisions of the DTM, i.e. there is at minimum one device required claimed to support the device.
                /// * Matches IdManufacturerId and IdTypeId, but the software revision are not matching. => e.g. reverse download
                if (details != null)
                {
                    details.Append("CDI: IdSoftwareRevision is not matching => Quality 2.");
                }

                return 2;
            }

            /// Quality 1:
            /// * The DTM is a CDI main DTM, or is a service bus DTM supporting IP (e.g. CDI-ETHERNET).
            /// * Matches IdManufacturer, IdTypeId, and IdSoftwareRevision.
            /// * The DTM claims to support the hardware revisions of the DTM, i.e. there is at minimum one device required claimed to support the device.
            if (details != null)
            {
                details.Append("CDI: IdSoftwareRevision is matching => Quality 1.");
            }

            return 1;
        }

        /// <summary>
        /// Gets the device identification id BusProtocol.
        /// </summary>
        /// <param name="dtmDeviceIdentification">The device identification, where the id should be read from.</param>
        /// <returns>The ident attribute item, which contains the BusProtocol value.</returns>
        public override IIdentAttributeItem GetDeviceIdentificationIdBusProtocol(IDtmDeviceIdentification dtmDeviceIdentification)
        {
            if (dtmDeviceIdentification == null)
            {
                throw new ArgumentNullException("dtmDeviceIdentification");
            }

            // if the device type info is not set then the device identification belongs to a FDT 2.0 DTM => no device type info to process.
            if (dtmDeviceIdentification.DeviceType.FdtVersion.Major == 1)
            {
                // The required protocol is matched by comparing its upper-cased id with
                // BusProtocolId using an ordinal comparison. This assumes BusProtocolId is already
                // upper case.
                var value = dtmDeviceIdentification.DeviceType.RequiredProtocols.Where(requiredProtocol => string.CompareOrdinal(requiredProtocol.ProtocolId.ToString().ToUpperInvariant(), dtmDeviceIdentification.BusProtocolId) == 0).FirstOrDefault();
                if (value != null)
                {
                    string protocolName = value.Name;
                    var identificationItem = new CustomIdentValue(protocolName, protocolName, NameIdBusProtocol);
                    return dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(identificationItem);
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the device identification id Manufacturer.
        /// </summary>
        /// <param name="dtmDeviceIdentification">The device identification, where the id should be read from.</param>
        /// <returns>The ident attribute item, which contains the Manufacturer value.</returns>
        public override IIdentAttributeItem GetDeviceIdentificationIdManufacturer(IDtmDeviceIdentification dtmDeviceIdentification)
        {
            if (dtmDeviceIdentification == null)
            {
                throw new ArgumentNullException("dtmDeviceIdentification");
            }

            // if the device type info is not set then the device identification belongs to a FDT 2.0 DTM => no device type info to process.
            if (dtmDeviceIdentification.DeviceType.FdtVersion.Major == 1)
            {
                var match = ProtocolHandlerCommon.DecodeProprietaryMehtDeviceInformation(dtmDeviceIdentification.DeviceType.DeviceTypeInformation);
                if (match.Success)
                {
                    var identificationItem = new CustomIdentValue(this.ProtocolSpecificNameIdManufacturer.ToString(), match.Groups["manufacturer"].Value, NameIdManufacturer);
                    return dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(identificationItem);
                }
                else
                {
                    // If the decode fails, the runtime frame manufacturer entry is used as it is,
                    // with no protocol specific name applied.
                    return dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(dtmDeviceIdentification.RuntimeFrameDeviceIdentificationEntry.ManufacturerId);
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the device identification id SoftwareRevision.
        /// </summary>
        /// <param name="dtmDeviceIdentification">The device identification, where the id should be read from.</param>
        /// <returns>The ident attribute item, which contains the SoftwareRevision value.</returns>
        public override IIdentAttributeItem GetDeviceIdentificationIdSoftwareRevision(IDtmDeviceIdentification dtmDeviceIdentification)
        {
            if (dtmDeviceIdentification == null)
            {
                throw new ArgumentNullException("dtmDeviceIdentification");
            }

            // if the device type info is not set then the device identification belongs to a FDT 2.0 DTM => no device type info to process.
            if (dtmDeviceIdentification.DeviceType.FdtVersion.Major == 1)
            {
                var match = ProtocolHandlerCommon.DecodeProprietaryMehtDeviceInformation(dtmDeviceIdentification.DeviceType.DeviceTypeInformation);
                if (match.Success)
                {
                    var identificationItem = new CustomIdentValue(this.ProtocolSpecificNameIdSoftwareRevision.ToString(), match.Groups["deviceRevLevel"].Value, NameIdSoftwareRevision);
                    return dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(identificationItem);
                }
                else
                {
                    // This is the second fallback, from the key/value item. The runtime frame
                    // entry is used only when that item is missing too.
                    var adhocItem = ProtocolHandlerCommon.DecodeProprietaryMehtDeviceInformationItem(dtmDeviceIdentification, "SOFTWARE_REVISION", NameIdSoftwareRevision, this.ProtocolSpecificNameIdSoftwareRevision.ToString());
                    if (adhocItem != null)
                    {
                        return dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(adhocItem);
                    }

                    return dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(dtmDeviceIdentification.RuntimeFrameDeviceIdentificationEntry.SoftwareRevision);
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the device identification id TypeId.
        /// </summary>
        /// <param name="dtmDeviceIdentification">The device identification, where the id should be read from.</param>
        /// <returns>The ident attribute item, which contains the TypeId value.</returns>
        public override IIdentAttributeItem GetDeviceIdentificationIdTypeId(IDtmDeviceIdentification dtmDeviceIdentification)
        {
            if (dtmDeviceIdentification == null)
            {
                throw new ArgumentNullException("dtmDeviceIdentification");
            }

            // if the device type info is not set then the device identification belongs to a FDT 2.0 DTM => no device type info to process.
            if (dtmDeviceIdentification.DeviceType.FdtVersion.Major == 1)
            {
                var match = ProtocolHandlerCommon.DecodeProprietaryMehtDeviceInformation(dtmDeviceIdentification.DeviceType.DeviceTypeInformation);
                CustomIdentValue identificationItem = null;
                if (match.Success)
                {
                    identificationItem = new CustomIdentValue(this.ProtocolSpecificNameIdTypeId.ToString(), match.Groups["deviceTypeId"].Value, NameIdTypeId);
                    return dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(identificationItem);
                }
                else
                {
                    var adhocItem = ProtocolHandlerCommon.DecodeProprietaryMehtDeviceInformationItem(dtmDeviceIdentification, "IDENT_NUMBER", NameIdTypeId, this.ProtocolSpecificNameIdTypeId.ToString());
                    if (adhocItem != null)
                    {
                        return dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(adhocItem);
                    }

                    return dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(dtmDeviceIdentification.RuntimeFrameDeviceIdentificationEntry.DeviceTypeId);
                }
            }

            return null;
        }

        /// <summary>
        /// Returns all device identification specific entries of a DTM device identification.
        /// </summary>
        /// <param name="deviceIdentification">The device identification from the fdt container.</param>
        /// <returns>Returns all device identification specific entries of a device dtm device identification. If <paramref name="deviceIdentification"/> is null, an empty collection will be returned.</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Refactor later.")]
        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1126:PrefixCallsCorrectly", Justification = "Reviewed. Suppression is OK here.")]
        public override ReadOnlyCollection<IDeviceIdentificationItem> GetDtmDeviceIdentifications(IDtmDeviceIdentification deviceIdentification)
        {
            // This never throws on null input. Each item is built from a null source, except the
            // bus protocol id, which falls back to this handler's ProtocolId.
            var items = new Collection<IDeviceIdentificationItem>();

            var item = deviceIdentification?.GetCustomIdentValue(NameIdSoftwareRevision);
            if (item == null)
            {
                item = deviceIdentification?.SoftwareRevision;
            }

            var dtmItem = new DeviceIdentificationItem(NameIdSoftwareRevision, this.ProtocolSpecificNameIdSoftwareRevision, item);
            items.Add(dtmItem);

            item = deviceIdentification?.GetCustomIdentValue(NameIdHardwareRevision);
            if (item == null)
            {
                item = deviceIdentification?.HardwareRevision;
            }

            dtmItem = new DeviceIdentificationItem(NameIdHardwareRevision, this.ProtocolSpecificNameIdHardwareRevision, item);
            items.Add(dtmItem);

            item = deviceIdentification?.GetCustomIdentValue(NameIdCommandRevision);
            dtmItem = new DeviceIdentificationItem(NameIdCommandRevision, this.ProtocolSpecificNameIdCommandRevision, item);
            items.Add(dtmItem);

            item = deviceIdentification?.GetCustomIdentValue(NameIdProfileRevision);
            dtmItem = new DeviceIdentificationItem(NameIdProfileRevision, this.ProtocolSpecificNameIdProfileRevision, item);
            items.Add(dtmItem);

            item = deviceIdentification?.GetCustomIdentValue(NameIdDeviceTypeName);
            dtmItem = new DeviceIdentificationItem(NameIdDeviceTypeName, this.ProtocolSpecificNameIdDeviceTypeName, item);
            items.Add(dtmItem);

            item = deviceIdentification?.GetCustomIdentValue(NameIdTypeId);
            if (item == null)
            {
                item = deviceIdentification?.DeviceTypeId;
            }

            dtmItem = new DeviceIdentificationItem(NameIdTypeId, this.ProtocolSpecificNameIdTypeId, item);
            items.Add(dtmItem);

            item = deviceIdentification?.GetCustomIdentValue(NameIdSubtypeId);
            dtmItem = new DeviceIdentificationItem(NameIdSubtypeId, this.ProtocolSpecificNameIdSubtypeId, item);
            items.Add(dtmItem);

            item = deviceIdentification?.GetCustomIdentValue(NameIdManufacturerName);
            dtmItem = new DeviceIdentificationItem(NameIdManufacturerName, this.ProtocolSpecificNameIdManufacturerName, item);
            items.Add(dtmItem);

            item = deviceIdentification?.ManufacturerId;
            dtmItem = new DeviceIdentificationItem(NameIdManufacturer, this.ProtocolSpecificNameIdManufacturer, item);
            items.Add(dtmItem);

            item = deviceIdentification?.BusProtocol;
            var busProtocolName = new TranslatableString("ProtocolSpecificNameIdBusProtocolName_ServiceBus", LANLAVAN.BRAMENO.Fdt.Properties.Resources.ResourceManager.BaseName, Assembly.GetExecutingAssembly().FullName);
            if (item != null)
            {
                busProtocolName = new TranslatableString(item.ProtocolSpecificName);
            }

            dtmItem = new DeviceIdentificationItem(NameIdBusProtocol, busProtocolName, item);
            items.Add(dtmItem);

            // With no identification, a synthetic item carries this handler's ProtocolId. A null
            // identification therefore still matches on bus category.
            item = deviceIdentification != null ? deviceIdentification.GetCustomIdentValue(NameIdBusProtocolId) : new IdentAttributeItem2(string.Empty, new DeviceScanValue(string.Empty, this.ProtocolId));
            var busProtocolId = new TranslatableString("ProtocolSpecificNameIdBusProtocolId_ServiceBus", LANLAVAN.BRAMENO.Fdt.Properties.Resources.ResourceManager.BaseName, Assembly.GetExecutingAssembly().FullName);
            if (item != null)
            {
                busProtocolId = new TranslatableString(item.ProtocolSpecificName);
            }

            dtmItem = new DeviceIdentificationItem(NameIdBusProtocolId, busProtocolId, item);
            items.Add(dtmItem);

            item = deviceIdentification?.GetCustomIdentValue(NameIdBusProtocolName);
            dtmItem = new DeviceIdentificationItem(NameIdBusProtocolName, busProtocolName, item);
            items.Add(dtmItem);

            item = deviceIdentification?.GetCustomIdentValue(NameIdGenericRevision);
            dtmItem = new DeviceIdentificationItem(NameIdGenericRevision, this.ProtocolSpecificNameIdGenericRevision, item);
            items.Add(dtmItem);

            item = deviceIdentification?.GetCustomIdentValue(NameIdClassification);
            dtmItem = new DeviceIdentificationItem(NameIdClassification, this.ProtocolSpecificNameIdClassification, item);
            items.Add(dtmItem);

            item = deviceIdentification?.GetCustomIdentValue(NameIdIsIDtm);
            dtmItem = new DeviceIdentificationItem(NameIdIsIDtm, this.ProtocolSpecificNameIdIsIDtm, item);
            items.Add(dtmItem);

            item = deviceIdentification?.GetCustomIdentValue(NameIdIsOfflineAvailable);
            // An item whose value is missing reads as "0", so offline availability defaults to not
            // available.
            dtmItem = new DeviceIdentificationItem(NameIdIsOfflineAvailable, this.ProtocolSpecificNameIdIsOfflineAvailable, item, "0");
            items.Add(dtmItem);

            // Custom attributes are appended only if no item with the same id was already added.
            // The explicit items above therefore take precedence over custom ones of the same
            // name.
            if (deviceIdentification != null)
            {
                foreach (var item2 in deviceIdentification.CustomIdentAttributes)
                {
                    if (items.All(identificationItem => identificationItem.Id != item2.Name))
                    {
                        dtmItem = new DeviceIdentificationItem(item2.Name, item2.ProtocolSpecificName, item2);
                        items.Add(dtmItem);
                    }
                }
            }

            return new ReadOnlyCollection<IDeviceIdentificationItem>(items);
        }

        /// <summary>
        /// Returns all device identification specific entries of a DTM device identification.
        /// </summary>
        /// <param name="scanIdentificationInfo">The device identification from the fdt container.</param>
        /// <returns>Returns all device identification specific entries of a device dtm device identification. If <paramref name="scanIdentificationInfo"/> is null, an empty collection will be returned.</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Refactor later.")]
        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1126:PrefixCallsCorrectly", Justification = "Reviewed. Suppression is OK here.")]
        public override ReadOnlyCollection<IDeviceIdentificationItem> GetPhysicalDeviceIdentifications(IScanIdentificationInfo scanIdentificationInfo)
        {
            var items = new Collection<IDeviceIdentificationItem>();

            var item = scanIdentificationInfo?.IdDeviceTag;
            // A missing tag is shown as "-". This is the same placeholder ParseBusAddress uses for
            // an empty address.
            var hardwareItem = new DeviceIdentificationItem(NameIdDeviceTag, this.ProtocolSpecificNameIdDeviceTag, item, "-");
            items.Add(hardwareItem);

            item = scanIdentificationInfo?.IdSerialNumber;
            hardwareItem = new DeviceIdentificationItem(NameIdSerialNumber, this.ProtocolSpecificNameIdSerialNumber, item);
            items.Add(hardwareItem);

            item = scanIdentificationInfo?.IdSoftwareRevision;
            hardwareItem = new DeviceIdentificationItem(NameIdSoftwareRevision, this.ProtocolSpecificNameIdSoftwareRevision, item);
            items.Add(hardwareItem);

            item = scanIdentificationInfo?.IdHardwareRevision;
            hardwareItem = new DeviceIdentificationItem(NameIdHardwareRevision, this.ProtocolSpecificNameIdHardwareRevision, item);
            items.Add(hardwareItem);

            item = scanIdentificationInfo?.GetCustomIdentValue(NameIdDeviceTypeName);
            hardwareItem = new DeviceIdentificationItem(NameIdDeviceTypeName, this.ProtocolSpecificNameIdDeviceTypeName, item);
            items.Add(hardwareItem);

            item = scanIdentificationInfo?.IdType;
            hardwareItem = new DeviceIdentificationItem(NameIdTypeId, this.ProtocolSpecificNameIdTypeId, item);
            items.Add(hardwareItem);

            item = scanIdentificationInfo?.GetCustomIdentValue(NameIdSubtypeId);
            hardwareItem = new DeviceIdentificationItem(NameIdSubtypeId, this.ProtocolSpecificNameIdSubtypeId, item);
            items.Add(hardwareItem);

            item = scanIdentificationInfo?.GetCustomIdentValue(NameIdManufacturerName);
            hardwareItem = new DeviceIdentificationItem(NameIdManufacturerName, this.ProtocolSpecificNameIdManufacturerName, item);
            items.Add(hardwareItem);

            item = scanIdentificationInfo?.IdManufacturer;
            hardwareItem = new DeviceIdentificationItem(NameIdManufacturer, this.ProtocolSpecificNameIdManufacturer, item);
            items.Add(hardwareItem);

            item = scanIdentificationInfo?.IdBusProtocol;
            var busProtocolName = new TranslatableString("ProtocolSpecificNameIdBusProtocolName_ServiceBus", LANLAVAN.BRAMENO.Fdt.Properties.Resources.ResourceManager.BaseName, Assembly.GetExecutingAssembly().FullName);
            if (item != null)
            {
                busProtocolName = new TranslatableString(item.ProtocolSpecificName);
            }

            hardwareItem = new DeviceIdentificationItem(NameIdBusProtocol, busProtocolName, item);
            items.Add(hardwareItem);

            item = scanIdentificationInfo?.GetCustomIdentValue(NameIdBusProtocolId);
            var busProtocolId = new TranslatableString("ProtocolSpecificNameIdBusProtocolId_ServiceBus", LANLAVAN.BRAMENO.Fdt.Properties.Resources.ResourceManager.BaseName, Assembly.GetExecutingAssembly().FullName);
            if (item != null)
            {
                busProtocolId = new TranslatableString(item.ProtocolSpecificName);
            }

            hardwareItem = new DeviceIdentificationItem(NameIdBusProtocolId, busProtocolId, item);
            items.Add(hardwareItem);

            item = scanIdentificationInfo?.GetCustomIdentValue(NameIdBusProtocolName);
            hardwareItem = new DeviceIdentificationItem(NameIdBusProtocolName, busProtocolName, item);
            items.Add(hardwareItem);

            item = scanIdentificationInfo?.IdAddress;
            hardwareItem = new DeviceIdentificationItem(NameIdAddress, this.ProtocolSpecificNameIdAddress, item);
            items.Add(hardwareItem);

            // The manufacturer id is added a second time, so the result holds two items with that
            // id.
            item = scanIdentificationInfo?.IdManufacturer;
            hardwareItem = new DeviceIdentificationItem(NameIdManufacturer, this.ProtocolSpecificNameIdManufacturer, item);
            items.Add(hardwareItem);

            item = scanIdentificationInfo?.GetCustomIdentValue(NameIdCommandRevision);
            hardwareItem = new DeviceIdentificationItem(NameIdCommandRevision, this.ProtocolSpecificNameIdCommandRevision, item);
            items.Add(hardwareItem);

            item = scanIdentificationInfo?.GetCustomIdentValue(NameIdDeviceRevisionLevel);
            hardwareItem = new DeviceIdentificationItem(NameIdDeviceRevisionLevel, this.ProtocolSpecificNameIdDeviceRevisionLevel, item);
            items.Add(hardwareItem);

            item = scanIdentificationInfo?.GetCustomIdentValue(NameIdProfileRevision);
            hardwareItem = new DeviceIdentificationItem(NameIdProfileRevision, this.ProtocolSpecificNameIdProfileRevision, item);
            items.Add(hardwareItem);

            item = scanIdentificationInfo?.GetCustomIdentValue(NameIdGenericRevision);
            hardwareItem = new DeviceIdentificationItem(NameIdGenericRevision, this.ProtocolSpecificNameIdGenericRevision, item);
            items.Add(hardwareItem);

            item = scanIdentificationInfo?.GetCustomIdentValue(NameIdClassification);
            hardwareItem = new DeviceIdentificationItem(NameIdClassification, this.ProtocolSpecificNameIdClassification, item);
            items.Add(hardwareItem);

            item = scanIdentificationInfo?.GetCustomIdentValue(NameIdSubserviceProtocol);
            hardwareItem = new DeviceIdentificationItem(NameIdSubserviceProtocol, this.ProtocolSpecificNameIdSubserviceProtocol, item);
            items.Add(hardwareItem);

            item = scanIdentificationInfo?.GetCustomIdentValue(NameIdOrderCode);
            hardwareItem = new DeviceIdentificationItem(NameIdOrderCode, this.ProtocolSpecificNameIdOrderCode, item);
            items.Add(hardwareItem);

            item = scanIdentificationInfo?.GetCustomIdentValue(NameIdIpAddress);
            hardwareItem = new DeviceIdentificationItem(NameIdIpAddress, this.ProtocolSpecificNameIdIpAddress, item);
            items.Add(hardwareItem);

            item = scanIdentificationInfo?.GetCustomIdentValue(NameIdPort);
            hardwareItem = new DeviceIdentificationItem(NameIdPort, this.ProtocolSpecificNameIdPort, item);
            items.Add(hardwareItem);

            return new ReadOnlyCollection<IDeviceIdentificationItem>(items);
        }

        /// <summary>
        /// Returns all device identification specific entries of a DTM device identification.
        /// </summary>
        /// <param name="deviceScanInfo">The device identification from the fdt container.</param>
        /// <returns>Returns all device identification specific entries of a device dtm device identification. If <paramref name="deviceScanInfo"/> is null, an empty collection will be returned.</returns>
        public override ReadOnlyCollection<IDeviceIdentificationItem> GetPhysicalDeviceIdentifications(DeviceScanInfo deviceScanInfo)
        {
            // This overload always returns an empty collection, whatever it is passed.
            var items = new Collection<IDeviceIdentificationItem>();
            return new ReadOnlyCollection<IDeviceIdentificationItem>(items);
        }

        public override string ParseBusAddress(string address)
        {
            // Null and empty addresses are both shown as "-".
            return !string.IsNullOrEmpty(address) ? address : "-";
        }

        /// <summary>
        /// Updates the scan identification info.
        /// </summary>
        /// <param name="networkTopologyNodeCommChannel">The network topology node comm channel.</param>
        /// <param name="scanIdentificationInfo">Scan identification info.</param>
        /// <param name="reportError">Report error.</param>
        public override void UpdateScanIdentificationInfo(IFdtNetworkTopologyNodeCommChannel networkTopologyNodeCommChannel, IScanIdentificationInfo scanIdentificationInfo, IReportError reportError)
        {
        }

        /// <summary>
        /// Processes the proprietary scan item.
        /// </summary>
        /// <param name="scanIdentificationInfo">The scan identification items.</param>
        /// <param name="serviceBusDevice">The service bus device functional description.</param>
        /// <param name="namespaceManager">The namespace manager from the scan value retrieving process.</param>
        /// <param name="serviceProtocolName">The service protocol name.</param>
        /// <param name="host">The fdt container host.</param>
        [SuppressMessage("Microsoft.Maintainability", "CA1505:AvoidUnmaintainableCode", Justification = "OK here.")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "OK here.")]
        protected virtual void ProcessProprietaryScanItem(ProprietaryScanIdentificationInfo scanIdentificationInfo, XPathNavigator serviceBusDevice, XmlNamespaceManager namespaceManager, string serviceProtocolName, IFdtContainerHost host)
        {
            if (scanIdentificationInfo == null)
            {
                throw new ArgumentNullException("scanIdentificationInfo");
            }

            if (serviceBusDevice == null)
            {
                throw new ArgumentNullException("serviceBusDevice");
            }

            scanIdentificationInfo.IdManufacturer.ProtocolSpecificName = this.ProtocolSpecificNameIdManufacturer;
            var subNode = serviceBusDevice.SelectSingleNode("@ManufacturerId", namespaceManager);
            if (subNode != null)
            {
                scanIdentificationInfo.IdManufacturer.Value = subNode.Value;
            }

            string serviceProtocol = string.Empty;
            string serviceProtocolAsString = string.Empty;
            subNode = serviceBusDevice.SelectSingleNode("@SubEHServiceProtocol", namespaceManager);
            if (subNode != null)
            {
                serviceProtocolAsString = subNode.Value;
                serviceProtocol = subNode.Value;
            }

            var identificationItem = new CustomIdentValue(this.ProtocolSpecificNameIdSubserviceProtocol.ToString(), serviceProtocolAsString, NameIdSubserviceProtocol);
            scanIdentificationInfo.IdValues.Add(new IdentAttributeItem(host, identificationItem));

            // For the two protocol ids tested here, the scanned DeviceTypeId is converted to hex,
            // using 2 as the width argument. All other protocols keep the trimmed raw text.
            if (string.CompareOrdinal(serviceProtocol.ToUpperInvariant(), "036D1499-387B-11D4-86E1-00E0987270B9") == 0 || string.CompareOrdinal(serviceProtocol.ToUpperInvariant(), "036D1497-387B-11D4-86E1-00E0987270B9") == 0)
            {
                scanIdentificationInfo.IdType.ProtocolSpecificName = this.ProtocolSpecificNameIdTypeId;

                subNode = serviceBusDevice.SelectSingleNode("@DeviceTypeId", namespaceManager);
                if (subNode != null)
                {
                    var devTypeId = subNode.Value.Trim();
                    string idTypeAsHex = HexConverter.ConvertIntToHex(devTypeId, 2);
                    scanIdentificationInfo.IdType.Value = idTypeAsHex;
                }
            }
            else
            {
                scanIdentificationInfo.IdType.ProtocolSpecificName = this.ProtocolSpecificNameIdTypeId;
                subNode = serviceBusDevice.SelectSingleNode("@DeviceTypeId", namespaceManager);
                if (subNode != null)
                {
                    scanIdentificationInfo.IdType.Value = subNode.Value.Trim();
                }
            }

            ManufacturerNameDeviceTypeName manufacturerNameDeviceTypeName = null;

            // For this protocol id, the names are looked up only when both the manufacturer and
            // the device type ids parse as unsigned integers. A missing or non-numeric attribute
            // leaves the lookup null, and the XML names are used instead.
            if (string.CompareOrdinal(serviceProtocol.ToUpperInvariant(), "036D1498-387B-11D4-86E1-00E0987270B9") == 0)
            {
                uint manIdHart;
                uint devIdHart;

                var converted = false;
                manIdHart = 0;
                devIdHart = 0;

                subNode = serviceBusDevice.SelectSingleNode("@ManufacturerId", namespaceManager);
                if (subNode != null)
                {
                    converted = uint.TryParse(subNode.Value, out manIdHart);
                }

                var converted2 = false;
                subNode = serviceBusDevice.SelectSingleNode("@DeviceTypeId", namespaceManager);
                if (subNode != null)
                {
                    converted2 = uint.TryParse(subNode.Value, out devIdHart);
                }

                if (converted && converted2)
                {
                    manufacturerNameDeviceTypeName = ProtocolHandlerHart.GetManufacturerAndDeviceTypeName(manIdHart, devIdHart);
                }
            }
            else if (string.CompareOrdinal(serviceProtocol.ToUpperInvariant(), "036D1499-387B-11D4-86E1-00E0987270B9") == 0 || string.CompareOrdinal(serviceProtocol.ToUpperInvariant(), "036D1497-387B-11D4-86E1-00E0987270B9") == 0)
            {
                // only CDI Profibus device type information holds serviceProtocol-specific fields ManufacturerId within its init block
                uint manId;

                var converted = false;
                manId = 0;

                subNode = serviceBusDevice.SelectSingleNode("@ManufacturerId", namespaceManager);
                if (subNode != null)
                {
                    converted = uint.TryParse(subNode.Value, out manId);
                }

                // Only the manufacturer name is resolved here. The device type name stays null, so
                // the DeviceTypeName attribute from the XML is kept.
                if (converted)
                {
                    var manufacturerName = ProtocolHandlerProfibus.GetManufacturerName(manId);
                    manufacturerNameDeviceTypeName = new ManufacturerNameDeviceTypeName(manufacturerName, null);
                }
            }
            else if (string.CompareOrdinal(serviceProtocol.ToUpperInvariant(), "3A3D5A21-B69F-4FC4-B0FF-15064CAE1661") == 0)
            {
                // only CDI FF device type information holds serviceProtocol-specific fields ManufacturerName and DeviceTypeName within its init block
            }

            serviceProtocolAsString = string.Empty;
            subNode = serviceBusDevice.SelectSingleNode("@ManufacturerName", namespaceManager);
            if (subNode != null)
            {
                serviceProtocolAsString = subNode.Value;
            }

            // A non-empty looked-up name overrides the ManufacturerName attribute. An empty lookup
            // result keeps the XML value.
            if (manufacturerNameDeviceTypeName != null && !string.IsNullOrEmpty(manufacturerNameDeviceTypeName.ManufacturerName))
            {
                // more likely to determine the manufacturer name from a dtm deviceType information or an internal lookup file
                // instead of taking the ident-manufacturer-name (vendor device id dictionary)
                serviceProtocolAsString = manufacturerNameDeviceTypeName.ManufacturerName;
            }

            identificationItem = new CustomIdentValue(this.ProtocolSpecificNameIdManufacturerName.ToString(), serviceProtocolAsString, NameIdManufacturerName);
            scanIdentificationInfo.IdValues.Add(new IdentAttributeItem(host, identificationItem));

            serviceProtocolAsString = string.Empty;
            subNode = serviceBusDevice.SelectSingleNode("@DeviceTypeName", namespaceManager);
            if (subNode != null)
            {
                serviceProtocolAsString = subNode.Value;
            }

            if (manufacturerNameDeviceTypeName != null && !string.IsNullOrEmpty(manufacturerNameDeviceTypeName.DeviceTypeName))
            {
                // more likely to determine the device type name from a dtm deviceType information or an internal lookup file
                serviceProtocolAsString = manufacturerNameDeviceTypeName.DeviceTypeName;
            }

            // DeviceName gets used also on generic main DTM scenario, as well as on WebServer only
            identificationItem = new CustomIdentValue(this.ProtocolSpecificNameIdDeviceTypeName.ToString(), serviceProtocolAsString, NameIdDeviceTypeName);
            scanIdentificationInfo.IdValues.Add(new IdentAttributeItem(host, identificationItem));

            scanIdentificationInfo.IdSoftwareRevision.ProtocolSpecificName = this.ProtocolSpecificNameIdSoftwareRevision;
            subNode = serviceBusDevice.SelectSingleNode("@SoftwareRevision", namespaceManager);
            if (subNode != null)
            {
                scanIdentificationInfo.IdSoftwareRevision.Value = subNode.Value;
            }

            scanIdentificationInfo.IdHardwareRevision.ProtocolSpecificName = this.ProtocolSpecificNameIdHardwareRevision;
            subNode = serviceBusDevice.SelectSingleNode("@HardwareRevision", namespaceManager);
            if (subNode != null)
            {
                scanIdentificationInfo.IdHardwareRevision.Value = subNode.Value;
            }

            scanIdentificationInfo.IdAddress.ProtocolSpecificName = this.ProtocolSpecificNameIdAddress;
            subNode = serviceBusDevice.SelectSingleNode("@Address", namespaceManager);
            if (subNode != null)
            {
                scanIdentificationInfo.IdAddress.Value = subNode.Value;
            }
            else
            {
                // The address is set to empty even when the attribute is missing, unlike the other
                // fields, which keep their previous value.
                scanIdentificationInfo.IdAddress.Value = string.Empty;
            }

            scanIdentificationInfo.IdDeviceTag.ProtocolSpecificName = this.ProtocolSpecificNameIdDeviceTag;
            subNode = serviceBusDevice.SelectSingleNode("@Tag", namespaceManager);
            if (subNode != null)
            {
                scanIdentificationInfo.IdDeviceTag.Value = subNode.Value;
            }

            scanIdentificationInfo.IdSerialNumber.ProtocolSpecificName = this.ProtocolSpecificNameIdSerialNumber;
            subNode = serviceBusDevice.SelectSingleNode("@SerialNumber", namespaceManager);
            if (subNode != null)
            {
                scanIdentificationInfo.IdSerialNumber.Value = subNode.Value;
            }

            // The default label is formatted with the current UI culture, while the label from
            // EHServiceProtocolName uses the invariant culture.
            var protocolSpecificNameIdBusProtocolName = string.Format(CultureInfo.CurrentUICulture, "{0} Protocol Name", serviceProtocolName);
            var resourceStringProtocolName = "Protocol Id";
            var busProtocolNameAsString = serviceProtocolName;

            var ehProtocolName = serviceBusDevice.SelectSingleNode("@EHServiceProtocolName", namespaceManager);
            if (ehProtocolName != null)
            {
                protocolSpecificNameIdBusProtocolName = string.Format(CultureInfo.InvariantCulture, "{0} Protocol Name", ehProtocolName.Value);
                resourceStringProtocolName = string.Format(CultureInfo.InvariantCulture, "{0} Protocol Id", ehProtocolName.Value);
                busProtocolNameAsString = ehProtocolName.Value;
            }

            // The suffix depends on the subservice protocol. For example, a bus name of "CDI" with
            // a HART subprotocol becomes "CDI-HART".
            if (string.CompareOrdinal(serviceProtocol.ToUpperInvariant(), ProtocolIdDefinitions.Hart) == 0)
            {
                busProtocolNameAsString += "-HART";
            }
            else if (string.CompareOrdinal(serviceProtocol.ToUpperInvariant(), ProtocolIdDefinitions.ProfibusDpv0) == 0 || string.CompareOrdinal(serviceProtocol.ToUpperInvariant(), ProtocolIdDefinitions.ProfibusDpv1) == 0)
            {
                busProtocolNameAsString += "-PROFIBUS";
            }
            else if (string.CompareOrdinal(serviceProtocol.ToUpperInvariant(), ProtocolIdDefinitions.WebServerOnly) == 0)
            {
                busProtocolNameAsString += "-WebServer only";
            }
            else if (string.CompareOrdinal(serviceProtocol.ToUpperInvariant(), ProtocolIdDefinitions.FfH1) == 0 || string.CompareOrdinal(serviceProtocol.ToUpperInvariant(), ProtocolIdDefinitions.FfHse) == 0)
            {
                busProtocolNameAsString += "-FF";
            }

            scanIdentificationInfo.IdBusProtocol.ProtocolSpecificName = new TranslatableString(protocolSpecificNameIdBusProtocolName, null, null);
            scanIdentificationInfo.IdBusProtocol.Value = busProtocolNameAsString;
            identificationItem = new CustomIdentValue(protocolSpecificNameIdBusProtocolName, busProtocolNameAsString, NameIdBusProtocolName);
            scanIdentificationInfo.IdValues.Add(new IdentAttributeItem(host, identificationItem));

            scanIdentificationInfo.ProtocolId.ProtocolSpecificName = new TranslatableString(resourceStringProtocolName, null, null);
            // The protocol id stored is always this handler's id, never a value from the scan.
            scanIdentificationInfo.ProtocolId.Value = this.ProtocolId;
            identificationItem = new CustomIdentValue(resourceStringProtocolName, this.ProtocolId, NameIdBusProtocolId);
            scanIdentificationInfo.IdValues.Add(new IdentAttributeItem(host, identificationItem));

            serviceProtocolAsString = string.Empty;
            subNode = serviceBusDevice.SelectSingleNode("@classificationId", namespaceManager);
            if (subNode != null)
            {
                serviceProtocolAsString = subNode.Value;
            }

            identificationItem = new CustomIdentValue(this.ProtocolSpecificNameIdClassification.ToString(), serviceProtocolAsString, NameIdClassification);
            scanIdentificationInfo.IdValues.Add(new IdentAttributeItem(host, identificationItem));

            serviceProtocolAsString = string.Empty;
            subNode = serviceBusDevice.SelectSingleNode("@SubDeviceTypeId", namespaceManager);
            if (subNode != null)
            {
                serviceProtocolAsString = subNode.Value;
            }

            identificationItem = new CustomIdentValue(this.ProtocolSpecificNameIdSubtypeId.ToString(), serviceProtocolAsString, NameIdSubtypeId);
            scanIdentificationInfo.IdValues.Add(new IdentAttributeItem(host, identificationItem));

            serviceProtocolAsString = string.Empty;
            subNode = serviceBusDevice.SelectSingleNode("@CommandRevision", namespaceManager);
            if (subNode != null)
            {
                serviceProtocolAsString = subNode.Value;
            }

            identificationItem = new CustomIdentValue(this.ProtocolSpecificNameIdCommandRevision.ToString(), serviceProtocolAsString, NameIdCommandRevision);
            scanIdentificationInfo.IdValues.Add(new IdentAttributeItem(host, identificationItem));

            // The device revision level is filled from the same CommandRevision attribute as the
            // command revision.
            identificationItem = new CustomIdentValue(this.ProtocolSpecificNameIdDeviceRevisionLevel.ToString(), serviceProtocolAsString, NameIdDeviceRevisionLevel);
            scanIdentificationInfo.IdValues.Add(new IdentAttributeItem(host, identificationItem));

            serviceProtocolAsString = string.Empty;
            subNode = serviceBusDevice.SelectSingleNode("@ProfileRevision", namespaceManager);
            if (subNode != null)
            {
                serviceProtocolAsString = subNode.Value;
            }

            identificationItem = new CustomIdentValue(this.ProtocolSpecificNameIdProfileRevision.ToString(), serviceProtocolAsString, NameIdProfileRevision);
            scanIdentificationInfo.IdValues.Add(new IdentAttributeItem(host, identificationItem));

            serviceProtocolAsString = string.Empty;
            subNode = serviceBusDevice.SelectSingleNode("@GenericRevision", namespaceManager);
            if (subNode != null)
            {
                serviceProtocolAsString = subNode.Value;
            }

            identificationItem = new CustomIdentValue(this.ProtocolSpecificNameIdGenericRevision.ToString(), serviceProtocolAsString, NameIdGenericRevision);
            scanIdentificationInfo.IdValues.Add(new IdentAttributeItem(host, identificationItem));

            /// Parse specific values:
            /// OrderCode
            /// IpAddress
            /// Port
            serviceProtocolAsString = string.Empty;
            subNode = serviceBusDevice.SelectSingleNode("@OrderCode", namespaceManager);
            if (subNode != null)
            {
                serviceProtocolAsString = subNode.Value;
            }

            identificationItem = new CustomIdentValue(this.ProtocolSpecificNameIdOrderCode.ToString(), serviceProtocolAsString, NameIdOrderCode);
            scanIdentificationInfo.IdValues.Add(new IdentAttributeItem(host, identificationItem));

            serviceProtocolAsString = string.Empty;
            subNode = serviceBusDevice.SelectSingleNode("@IpAddress", namespaceManager);
            if (subNode != null)
            {
                serviceProtocolAsString = subNode.Value;
            }

            identificationItem = new CustomIdentValue(this.ProtocolSpecificNameIdIpAddress.ToString(), serviceProtocolAsString, NameIdIpAddress);
            scanIdentificationInfo.IdValues.Add(new IdentAttributeItem(host, identificationItem));

            serviceProtocolAsString = string.Empty;
            subNode = serviceBusDevice.SelectSingleNode("@Port", namespaceManager);
            if (subNode != null)
            {
                serviceProtocolAsString = subNode.Value;
            }

            identificationItem = new CustomIdentValue(this.ProtocolSpecificNameIdPort.ToString(), serviceProtocolAsString, NameIdPort);
            scanIdentificationInfo.IdValues.Add(new IdentAttributeItem(host, identificationItem));
        }
    }
}
