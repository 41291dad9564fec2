namespace LANLAVAN.BRAMENO.Fdt.Protocols
{
    using System;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Text;
    using LANLAVAN.BRAMENO.Fdt.DefaultWrapper;
    using LANLAVAN.BRAMENO.Fdt.Scanning;
    using LANLAVAN.BRAMENO.Helpers;
    using global::Fdt.Dtm;

    /// <summary>
    /// Default protocol handler to use when no protocol handler can be determined.
    /// </summary>
    public class ProtocolHandlerUnknown : ProtocolHandlerBase
    {
        #region Constant and Static Fields

        /// <summary>
        /// The value that has to be in the ProtocolId attribute of the DeviceIdentification element.
        /// </summary>
        private readonly string protocolId;

        /// <summary>
        /// The ProtocolSpecificName for the Physical Identification Item IdAddress.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdAddress = new TranslatableString(
            "ProtocolSpecificNameIdAddress_Unknown", Properties.Resources.ResourceManager.BaseName, System.Reflection.Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// The ProtocolSpecificName for the Physical Identification Item IdBusProtocol.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdBusProtocol = new TranslatableString(
            "ProtocolSpecificNameIdBusProtocol_Unknown", Properties.Resources.ResourceManager.BaseName, System.Reflection.Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// The ProtocolSpecificName for the Device Type Identification Item BusProtocolId.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdBusProtocolId = new TranslatableString(
            "ProtocolSpecificNameIdBusProtocolId_Unknown", Properties.Resources.ResourceManager.BaseName, System.Reflection.Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// The ProtocolSpecificName for the Physical Identification Item IdBusProtocolName.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdBusProtocolName = new TranslatableString(
            "ProtocolSpecificNameIdBusProtocolName_Unknown", Properties.Resources.ResourceManager.BaseName, System.Reflection.Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// The ProtocolSpecificName for the Physical Identification Item IdBusProtocolVersion.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdBusProtocolVersion = new TranslatableString(
            "ProtocolSpecificNameIdBusProtocolVersion_Unknown", Properties.Resources.ResourceManager.BaseName, System.Reflection.Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// The ProtocolSpecificName for the Device Type Identification Item Classification.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdClassification = new TranslatableString(
            "ProtocolSpecificNameIdClassification_Unknown", Properties.Resources.ResourceManager.BaseName, System.Reflection.Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// The ProtocolSpecificName for the Physical Identification Item IdDeviceTag.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdDeviceTag = new TranslatableString(
            "ProtocolSpecificNameIdDeviceTag_Unknown", Properties.Resources.ResourceManager.BaseName, System.Reflection.Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// The ProtocolSpecificName for the Device Type Identification Item DeviceTypeName.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdDeviceTypeName = new TranslatableString(
            "ProtocolSpecificNameIdDeviceTypeName_Unknown", Properties.Resources.ResourceManager.BaseName, System.Reflection.Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// The ProtocolSpecificName for the Physical Identification Item IdHardwareRevision.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdHardwareRevision = new TranslatableString(
            "ProtocolSpecificNameIdHardwareRevision_Unknown", Properties.Resources.ResourceManager.BaseName, System.Reflection.Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// The ProtocolSpecificName for the Device Type Identification Item IdManufacturer.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdManufacturer = new TranslatableString(
            "ProtocolSpecificNameIdManufacturer_Unknown", Properties.Resources.ResourceManager.BaseName, System.Reflection.Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// The ProtocolSpecificName for the Device Type Identification Item ManufacturerName.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdManufacturerName = new TranslatableString(
            "ProtocolSpecificNameIdManufacturerName_Unknown", Properties.Resources.ResourceManager.BaseName, System.Reflection.Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// The ProtocolSpecificName for the Physical Identification Item IdSerialNumber.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdSerialNumber = new TranslatableString(
            "ProtocolSpecificNameIdSerialNumber_Unknown", Properties.Resources.ResourceManager.BaseName, System.Reflection.Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// The ProtocolSpecificName for the Device Type Identification Item IdSoftwareRevision.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdSoftwareRevision = new TranslatableString(
            "ProtocolSpecificNameIdSoftwareRevision_Unknown", Properties.Resources.ResourceManager.BaseName, System.Reflection.Assembly.GetExecutingAssembly().FullName);

        /// <summary>
        /// The ProtocolSpecificName for the Device Type Identification Item DeviceTypeId.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdTypeId = new TranslatableString(
            "ProtocolSpecificNameIdTypeId_Unknown", Properties.Resources.ResourceManager.BaseName, System.Reflection.Assembly.GetExecutingAssembly().FullName);

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ProtocolHandlerUnknown"/> class.
        /// </summary>
        /// <param name="protocolId">Name of the protocol to use in Fdt.</param>
        public ProtocolHandlerUnknown(string protocolId)
        {
            // The id is stored as given, with no check, so a null or empty value is passed on
            // unchanged through ProtocolId and into the BusProtocolId entries built below.
            this.protocolId = protocolId;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the Fdt protocol id that this protocol handler can be used for.
        /// </summary>
        /// <value>The Fdt protocol id that this protocol handler can be used for.</value>
        public override string ProtocolId
        {
            // This returns the id passed to the constructor. It is fixed for the lifetime of the
            // instance.
            get
            {
                return this.protocolId;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Adds all custom idents that are defined for the current protocol to the DtmDeviceIdentification.
        /// This function is called if a device type is used for Offline Configuration and the DTM is created.
        /// </summary>
        /// <param name="dtmDeviceIdentification">The device type from which the addressing of a sub device address in identified.</param>
        /// <param name="customIdentAttributes">The collection of all custom ident attributes.</param>
        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1126:PrefixCallsCorrectly", Justification = "Reviewed. Suppression is OK here.")]
        public override void AddDeviceIdentificationCustomIdentAttributes(IDtmDeviceIdentification dtmDeviceIdentification, Collection<IIdentAttributeItem> customIdentAttributes)
        {
            // This method only validates its arguments and adds no custom idents. Both arguments
            // must still be non-null, or it throws.
            if (dtmDeviceIdentification == null)
            {
                throw new ArgumentNullException("dtmDeviceIdentification");
            }

            if (customIdentAttributes == null)
            {
                throw new ArgumentNullException("customIdentAttributes");
            }
        }

        /// <summary>
        /// This function is called before the addressable devices are scanned by
        /// an IProtocolHandler object.
        /// </summary>
        /// <returns>
        /// The collection of initial device scan identifications depending on protocol specific data.
        /// </returns>
        public override Collection<IScanIdentificationInfo> CreateProprietaryScanIdentifications(IProprietaryScanHandlerData proprietaryScanResult)
        {
            // This returns null, not an empty collection, so callers must check for null before
            // enumerating the result.
            return null;
        }

        /// <summary>
        /// Calculates the 'quality level' of the match of a discovered device against a DTM that
        /// was identified for a type that will be installed (create offline) or that has been
        /// matched against the device (create online). 
        /// </summary>
        /// <param name="dtmDeviceType">The device type that has been determined to identify a device
        /// before.</param>
        /// <param name="physicalIdentificationItems">The identification items that have been read from
        /// a device (create offline) or that have been determined in the bus scan process (create
        /// online).</param>
        /// <param name="details">Line of text for detailed error messages.</param>
        /// <returns>The quality level identifier.
        /// <list type="table">
        /// <item>
        /// <term>1</term>
        /// <description>Excellent (Digital Manufacturer)</description>
        /// </item>
        /// <item>
        /// <term>2</term>
        /// <description>Matching DTM for type locked by installation (InstDTM) package</description>
        /// </item>
        /// <item>
        /// <term>3</term>
        /// <description>Matching Manufacturer Specific DTM</description>
        /// </item>
        /// <item>
        /// <term>4</term>
        /// <description>Matching Generic DTM with correct HART revision and no extended device variables </description>
        /// </item>
        /// <item>
        /// <term>5</term>
        /// <description>Matching Generic DTM with correct HART revision</description>
        /// </item>
        /// <item>
        /// <term>6</term>
        /// <description>Matching Generic DTM with correct HART protocol</description>
        /// </item>
        /// <item>
        /// <term>7</term>
        /// <description>Non Matching revision or Wrong HART protocol revision or Disabled DTM</description>
        /// </item>
        /// <item>
        /// <term>8</term>
        /// <description>Placeholder</description>
        /// </item>
        /// </list>
        /// Any other value is invalid.
        /// Because it is also possible to just determine the quality level of a NoGenericDtm, this
        /// function cannot add a corresponding custom ident to the DeviceIdentificationItem list.
        /// </returns>
        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1126:PrefixCallsCorrectly", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "OK here.")]
        public override int DetermineQualityLevel(IDtmDeviceTypeInfo dtmDeviceType, ReadOnlyCollection<IDeviceIdentificationItem> physicalIdentificationItems, StringBuilder details)
        {
            // Quality levels are returned from the worst case down to the best, so lower means a
            // better match. The order of the checks decides which level wins when several
            // conditions hold. For example, a disabled placeholder type gets 7, not 5.
            if (dtmDeviceType == null)
            {
                throw new ArgumentNullException("dtmDeviceType");
            }

            // A missing collection of hardware items is the only case rated 8. An empty but
            // non-null collection goes on to the later checks.
            if (physicalIdentificationItems == null)
            {
                // The details buffer is optional. Every append is guarded, so a null builder only
                // loses the trace text and never changes the returned level.
                if (details != null)
                {
                    details.Append("Hardware information not available => Quality 8.");
                }

                return 8;
            }

            // Each passed step adds a fragment ending in "->" and the deciding step adds one
            // ending in "=> Quality n." For a full match the text reads "Hardware information
            // available -> Device type enabled -> Bus category matches -> DTM is not placeholder
            // -> IdSoftwareRevision is matching => Quality 1."
            if (details != null)
            {
                details.Append("Hardware information available -> ");
            }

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

            // The bus category is compared through the BusProtocolId custom ident. A type whose
            // protocol differs is rated 7, the same as a disabled type, even if every other id
            // would match.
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

            // Placeholder types are rated 5 before any type, manufacturer or revision comparison
            // runs. A placeholder therefore never reaches 6, 2 or 1, whatever the device reports.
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

            // The type id and the manufacturer must both match. A mismatch in either one gives 6,
            // which ranks below a placeholder's 5.
            if ((!ProtocolHandlerCommon.IsIdTypeIdMatching(dtmDeviceType, physicalIdentificationItems))
                    || (!ProtocolHandlerCommon.IsIdManufacturerMatching(dtmDeviceType, physicalIdentificationItems)))
            {
                if (details != null)
                {
                    details.Append("IdTypeId or IdManufacturer do not match => 6");
                }

                return 6;
            }

            // Once type and manufacturer match, only the software revision separates 2 from 1. The
            // hardware revision is not compared here.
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
        /// Provides the IdentAttribute that contains the name of the BusProtocol of the device.
        /// This is also called BusProtocolId and should be preferred.
        /// </summary>
        /// <param name="dtmDeviceIdentification">The device type to get the BusProtocolId of.</param>
        /// <returns>The IdentAttribute containing the BusProtocol/Id name.</returns>
        public override IIdentAttributeItem GetDeviceIdentificationIdBusProtocol(IDtmDeviceIdentification dtmDeviceIdentification)
        {
            if (dtmDeviceIdentification == null)
            {
                throw new ArgumentNullException("dtmDeviceIdentification");
            }

            // The ident is built from the runtime frame entry only for FDT 1.x device types. For
            // any other major version this returns null, so callers must handle null.
            if (dtmDeviceIdentification.DeviceType.FdtVersion.Major == 1)
            {
                // The ident carries this handler's protocol-specific name and NameIdBusProtocol,
                // with the value read from the entry's BusProtocol.
                var bpCustomIdent = new OEMFDTContainer.Runtime.CustomIdentValue(
                    this.ProtocolSpecificNameIdBusProtocol.ToString(), 
                    dtmDeviceIdentification.RuntimeFrameDeviceIdentificationEntry.BusProtocol.Value, 
                    NameIdBusProtocol);

                // The attribute is created through the host's wrapper factory, not through the
                // factory on the identification object itself.
                return dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(bpCustomIdent);
            }

            return null;
        }

        /// <summary>
        /// Provides the IdentAttribute that contains the manufacturer id of the device.
        /// </summary>
        /// <param name="dtmDeviceIdentification">The device type to get the manufacturer id of.</param>
        /// <returns>The IdentAttribute containing the manufacturer id.</returns>
        public override IIdentAttributeItem GetDeviceIdentificationIdManufacturer(IDtmDeviceIdentification dtmDeviceIdentification)
        {
            if (dtmDeviceIdentification == null)
            {
                throw new ArgumentNullException("dtmDeviceIdentification");
            }

            // This is the same FDT 1.x rule as for the bus protocol. Other versions get null.
            if (dtmDeviceIdentification.DeviceType.FdtVersion.Major == 1)
            {
                var idHmanufacturerIdentAttribute = dtmDeviceIdentification.RuntimeFrameDeviceIdentificationEntry.ManufacturerId;
                return dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(idHmanufacturerIdentAttribute);
            }

            return null;
        }

        /// <summary>
        /// Provides the IdentAttribute that contains the SoftwareRevision. This ident value contains the software 
        /// revision that was used to identify the device.
        /// </summary>
        /// <param name="dtmDeviceIdentification">The device type to get the SoftwareRevision of.</param>
        /// <returns>The IdentAttribute containing the SoftwareRevision.</returns>
        public override IIdentAttributeItem GetDeviceIdentificationIdSoftwareRevision(IDtmDeviceIdentification dtmDeviceIdentification)
        {
            if (dtmDeviceIdentification == null)
            {
                throw new ArgumentNullException("dtmDeviceIdentification");
            }

            // This is the same FDT 1.x rule. Other versions get null, not an empty attribute.
            if (dtmDeviceIdentification.DeviceType.FdtVersion.Major == 1)
            {
                var idHsoftwareRevisionIdentAttribute = dtmDeviceIdentification.RuntimeFrameDeviceIdentificationEntry.SoftwareRevision;
                return dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(idHsoftwareRevisionIdentAttribute);
            }

            return null;
        }

        /// <summary>
        /// Provides the IdentAttribute that specifies the DeviceTypeId of a DTM. This ident name is defined
        /// in the FDT specification and hold the value as specified in the device HART IDType field.
        /// </summary>
        /// <param name="dtmDeviceIdentification">The device type to get the DeviceTypeId of.</param>
        /// <returns>The IdentAttribute containing the DeviceTypeId.</returns>
        public override IIdentAttributeItem GetDeviceIdentificationIdTypeId(IDtmDeviceIdentification dtmDeviceIdentification)
        {
            if (dtmDeviceIdentification == null)
            {
                throw new ArgumentNullException("dtmDeviceIdentification");
            }

            // This is the same FDT 1.x rule. Other versions get null.
            if (dtmDeviceIdentification.DeviceType.FdtVersion.Major == 1)
            {
                var idHdeviceTypeIdIdentAttribute = dtmDeviceIdentification.RuntimeFrameDeviceIdentificationEntry.DeviceTypeId;
                return dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(idHdeviceTypeIdIdentAttribute);
            }

            return null;
        }

        /// <summary>
        /// Provide a list of tupels, that contains the IdentAttributes Name, ProtocolSpecificName and Value.
        /// </summary>
        /// <param name="deviceIdentification">The device identification out of a DtmDeviceTypeInfo.
        /// If it is null, then only the ProtocolSpecificName's will be set.</param>
        /// <returns>A read only collection of IIdentificationItem.</returns>
        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1126:PrefixCallsCorrectly", Justification = "Reviewed. Suppression is OK here.")]
        public override ReadOnlyCollection<IDeviceIdentificationItem> GetDtmDeviceIdentifications(IDtmDeviceIdentification deviceIdentification)
        {
            // A null identification still yields the full fixed list, with null attributes, so
            // callers always see the same set of names.
            var resultList = new Collection<IDeviceIdentificationItem>();

            // Add all the generic device idents.
            IIdentAttributeItem attribute = deviceIdentification != null ? deviceIdentification.GetCustomIdentValue(NameIdSoftwareRevision) : null;
            // A custom ident named like the software revision takes precedence. The built-in
            // SoftwareRevision is used only when no such custom value exists.
            if (attribute == null)
            {
                attribute = deviceIdentification != null ? deviceIdentification.SoftwareRevision : null;
            }

            var item = new DeviceIdentificationItem(NameIdSoftwareRevision, this.ProtocolSpecificNameIdSoftwareRevision, attribute);
            resultList.Add(item);
            attribute = deviceIdentification != null ? deviceIdentification.GetCustomIdentValue(NameIdHardwareRevision) : null;
            // The hardware revision follows the same order: first the custom ident, then the
            // built-in HardwareRevision.
            if (attribute == null)
            {
                attribute = deviceIdentification != null ? deviceIdentification.HardwareRevision : null;
            }

            item = new DeviceIdentificationItem(NameIdHardwareRevision, this.ProtocolSpecificNameIdHardwareRevision, attribute);
            resultList.Add(item);
            attribute = deviceIdentification != null ? deviceIdentification.DeviceTypeId : null;
            item = new DeviceIdentificationItem(NameIdTypeId, this.ProtocolSpecificNameIdTypeId, attribute, string.Empty);
            resultList.Add(item);
            attribute = deviceIdentification != null ? deviceIdentification.ManufacturerId : null;
            item = new DeviceIdentificationItem(NameIdManufacturer, this.ProtocolSpecificNameIdManufacturer, attribute);
            resultList.Add(item);
            attribute = deviceIdentification != null ? deviceIdentification.BusProtocol : null;
            item = new DeviceIdentificationItem(NameIdBusProtocol, this.ProtocolSpecificNameIdBusProtocol, attribute);
            resultList.Add(item);
            // This value comes from this handler's ProtocolId, not from the identification. It is
            // therefore present even when deviceIdentification is null.
            attribute = new IdentAttributeItem2(this.ProtocolSpecificNameIdBusProtocolId.ToString(), new DeviceScanValue(this.ProtocolSpecificNameIdBusProtocolId.ToString(), this.ProtocolId));
            item = new DeviceIdentificationItem(NameIdBusProtocolId, this.ProtocolSpecificNameIdBusProtocolId, attribute);
            resultList.Add(item);
            // BusProtocol is listed a second time, under the bus protocol name id. The same
            // attribute appears under both ids.
            attribute = deviceIdentification != null ? deviceIdentification.BusProtocol : null;
            item = new DeviceIdentificationItem(NameIdBusProtocolName, this.ProtocolSpecificNameIdBusProtocolName, attribute);
            resultList.Add(item);
            // Classification exists only as a custom ident. It stays null if the identification
            // does not define it.
            attribute = deviceIdentification != null ? deviceIdentification.GetCustomIdentValue(NameIdClassification) : null;
            item = new DeviceIdentificationItem(NameIdClassification, this.ProtocolSpecificNameIdClassification, attribute);
            resultList.Add(item);

            // Rest of the custom idents.
            if (deviceIdentification != null)
            {
                // Custom idents are appended after the fixed items. Any whose name equals an id
                // already in the list are skipped, so the fixed entries above always win over a
                // custom ident with the same name.
                foreach (var item2 in deviceIdentification.CustomIdentAttributes)
                {
                    // The loop variable is copied before the lambda uses it, so the lambda binds
                    // this iteration's value under the C# 4 foreach rules.
                    var tempItem = item2;
                    // The duplicate check scans the whole list for each custom ident. Duplicates
                    // within the custom idents themselves are also dropped, keeping the first
                    // occurrence.
                    if (resultList.All(identificationItem => identificationItem.Id != tempItem.Name))
                    {
                        item = new DeviceIdentificationItem(tempItem.Name, tempItem.ProtocolSpecificName, tempItem);
                        resultList.Add(item);
                    }
                }
            }

            return new ReadOnlyCollection<IDeviceIdentificationItem>(resultList);
        }

        /// <summary>
        /// Provide a list of tupels, that contains the Name, ProtocolSpecificName and Value for
        /// every PhysicalIdentification item that belongs to the PhysikalDeviceIdentification Element.
        /// </summary>
        /// <param name="scanIdentificationInfo">The FDT scan information.</param>
        /// <returns>A read only collection of IIdentificationItem.
        /// If the physicalDeviceIdentification node is not available, then only the ProtocolSpecificName's will be set.</returns>
        /// <remarks>
        /// Exactness is best in the parenthesis of the IdentValue properties.
        /// 
        /// For example: 
        /// scanIdentificationInfo.IdTag gives the ident value of Name "IdTag" with ProtocolSpecificName
        /// "ProtocolSpecificNameIdTag". [Profibus PA specific]
        /// 
        /// Please note that the IdentAttribute value exactness is user defined, but all default supplied handlers are using the parenthesis.
        /// </remarks>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "OK here")]
        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1126:PrefixCallsCorrectly", Justification = "Reviewed. Suppression is OK here.")]
        public override ReadOnlyCollection<IDeviceIdentificationItem> GetPhysicalDeviceIdentifications(IScanIdentificationInfo scanIdentificationInfo)
        {
            // A null scan info still yields all eleven items, each with a null attribute, so only
            // the names are filled in.
            var resultList = new Collection<IDeviceIdentificationItem>();

            // Add all the items that we can find. Those will be all that are available according to the specs.
            IIdentAttributeItem attribute = scanIdentificationInfo != null ? scanIdentificationInfo.IdDeviceTag : null;
            // The device tag item alone is given "-" as its extra argument. The type id item below
            // is given an empty string. The other items use the three-argument form.
            var item = new DeviceIdentificationItem(NameIdDeviceTag, this.ProtocolSpecificNameIdDeviceTag, attribute, "-");
            resultList.Add(item);
            attribute = scanIdentificationInfo != null ? scanIdentificationInfo.IdSerialNumber : null;
            item = new DeviceIdentificationItem(NameIdSerialNumber, this.ProtocolSpecificNameIdSerialNumber, attribute);
            resultList.Add(item);
            attribute = scanIdentificationInfo != null ? scanIdentificationInfo.IdHardwareRevision : null;
            item = new DeviceIdentificationItem(NameIdHardwareRevision, this.ProtocolSpecificNameIdHardwareRevision, attribute);
            resultList.Add(item);
            attribute = scanIdentificationInfo != null ? scanIdentificationInfo.IdSoftwareRevision : null;
            item = new DeviceIdentificationItem(NameIdSoftwareRevision, this.ProtocolSpecificNameIdSoftwareRevision, attribute);
            resultList.Add(item);
            attribute = scanIdentificationInfo != null ? scanIdentificationInfo.IdType : null;
            item = new DeviceIdentificationItem(NameIdTypeId, this.ProtocolSpecificNameIdTypeId, attribute, string.Empty);
            resultList.Add(item);
            attribute = scanIdentificationInfo != null ? scanIdentificationInfo.IdManufacturer : null;
            item = new DeviceIdentificationItem(NameIdManufacturer, this.ProtocolSpecificNameIdManufacturer, attribute);
            resultList.Add(item);
            attribute = scanIdentificationInfo != null ? scanIdentificationInfo.IdBusProtocol : null;
            item = new DeviceIdentificationItem(NameIdBusProtocol, this.ProtocolSpecificNameIdBusProtocol, attribute);
            resultList.Add(item);
            // The bus protocol id is read as a custom ident, not as a fixed property of the scan
            // info. It is the value that UpdateScanIdentificationInfo writes.
            attribute = scanIdentificationInfo != null ? scanIdentificationInfo.GetCustomIdentValue(NameIdBusProtocolId) : null;
            item = new DeviceIdentificationItem(NameIdBusProtocolId, this.ProtocolSpecificNameIdBusProtocolId, attribute);
            resultList.Add(item);
            attribute = scanIdentificationInfo != null ? scanIdentificationInfo.IdBusProtocolVersion : null;
            item = new DeviceIdentificationItem(NameIdBusProtocolVersion, this.ProtocolSpecificNameIdBusProtocolVersion, attribute);
            resultList.Add(item);
            // IdBusProtocol is reused for the bus protocol name entry, which mirrors the copy that
            // UpdateScanIdentificationInfo makes into the name custom ident.
            attribute = scanIdentificationInfo != null ? scanIdentificationInfo.IdBusProtocol : null;
            item = new DeviceIdentificationItem(NameIdBusProtocolName, this.ProtocolSpecificNameIdBusProtocolName, attribute);
            resultList.Add(item);
            attribute = scanIdentificationInfo != null ? scanIdentificationInfo.IdAddress : null;
            item = new DeviceIdentificationItem(NameIdAddress, this.ProtocolSpecificNameIdAddress, attribute);
            resultList.Add(item);

            return new ReadOnlyCollection<IDeviceIdentificationItem>(resultList);
        }

        /// <summary>
        /// Provide a list of tupels, that contains the Name, ProtocolSpecificName and Value for
        /// every PhysicalIdentification item that belongs to the PhysikalDeviceIdentification Element.
        /// </summary>
        /// <param name="deviceScanInfo">The FDT scan information.</param>
        /// <returns>An empty read only collection of IIdentificationItem.</returns>
        public override ReadOnlyCollection<IDeviceIdentificationItem> GetPhysicalDeviceIdentifications(DeviceScanInfo deviceScanInfo)
        {
            // This overload always returns a new, empty collection, whatever deviceScanInfo holds,
            // including null.
            var resultList = new Collection<IDeviceIdentificationItem>();

            return new ReadOnlyCollection<IDeviceIdentificationItem>(resultList);
        }

        /// <summary>
        /// This function is similar to UpdateScanIdentification. The difference is that it does not update to known topology element,
        /// but to any device matching the ProtocolId, that have been found in the bus scan.
        /// </summary>
        /// <param name="networkTopologyNodeCommChannel">Specifies the scan for which the addresses to use should be updated.</param>
        /// <param name="scanIdentificationInfo">The IDs of devices found.</param>
        /// <param name="reportError">Specifies the object that is to be notified if an error has occurred.</param>
        public override void UpdateScanIdentificationInfo(IFdtNetworkTopologyNodeCommChannel networkTopologyNodeCommChannel, IScanIdentificationInfo scanIdentificationInfo, IReportError reportError)
        {
            // Only the scan info is checked here. The channel and error reporter are not read by
            // this method.
            if (scanIdentificationInfo == null)
            {
                throw new ArgumentNullException("scanIdentificationInfo");
            }

            // The fixed ident properties are dereferenced without checks, so each must already
            // exist on the scan info. A missing one throws a NullReferenceException.
            scanIdentificationInfo.IdAddress.ProtocolSpecificName = this.ProtocolSpecificNameIdAddress;
            scanIdentificationInfo.IdBusProtocol.ProtocolSpecificName = this.ProtocolSpecificNameIdBusProtocol;
            scanIdentificationInfo.IdManufacturer.ProtocolSpecificName = this.ProtocolSpecificNameIdManufacturer;
            scanIdentificationInfo.IdType.ProtocolSpecificName = this.ProtocolSpecificNameIdTypeId;
            scanIdentificationInfo.IdSoftwareRevision.ProtocolSpecificName = this.ProtocolSpecificNameIdSoftwareRevision;
            scanIdentificationInfo.IdHardwareRevision.ProtocolSpecificName = this.ProtocolSpecificNameIdHardwareRevision;
            // The result of this call is used directly, so calling with true is expected to return
            // an item that can be written to.
            var nameIdBusProtocolIdValue = scanIdentificationInfo.GetCustomIdentValue(NameIdBusProtocolId, true);
            nameIdBusProtocolIdValue.ProtocolSpecificName = this.ProtocolSpecificNameIdBusProtocolId;
            // The bus protocol id takes the value of the scan's ProtocolId, not this handler's
            // protocolId. This is the value that GetPhysicalDeviceIdentifications later reads
            // back.
            nameIdBusProtocolIdValue.Value = scanIdentificationInfo.ProtocolId.Value;
            var nameIdBusProtocolNameValue = scanIdentificationInfo.GetCustomIdentValue(NameIdBusProtocolName, true);
            nameIdBusProtocolNameValue.ProtocolSpecificName = this.ProtocolSpecificNameIdBusProtocolName;
            // The bus protocol name is copied from IdBusProtocol, so it must be set after
            // IdBusProtocol is filled. Later changes to IdBusProtocol are not reflected here.
            nameIdBusProtocolNameValue.Value = scanIdentificationInfo.IdBusProtocol.Value;
        }
        #endregion
    }
}
