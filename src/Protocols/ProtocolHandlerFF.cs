namespace LANLAVAN.BRAMENO.Fdt.Protocols
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Reflection;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Xml;
    using System.Xml.XPath;
    using System.Xml.Serialization;
    using System.Xml.Linq;
    using System.Linq;
    using LANLAVAN.BRAMENO;
    using LANLAVAN.BRAMENO.Fdt.DefaultWrapper;
    using LANLAVAN.BRAMENO.Fdt.Properties;
    using LANLAVAN.BRAMENO.Fdt.Scanning;
    using LANLAVAN.BRAMENO.Fdt.UIWrapper;
    using LANLAVAN.BRAMENO.Helpers;
    using global::Fdt.Dtm;
    using global::Fdt.Interfaces;
   
    using OEMFDTContainer.Runtime;
    
    
    /// <summary>Defines protocol specific behavior for the FF protocol.</summary>
    [CLSCompliant(false)]
    public abstract class ProtocolHandlerFF : ProtocolHandlerBase
    {
        #region Constants and Fields

        /// <summary>Translated protocol specific identification item name for Address.</summary>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdAddress = new TranslatableString("ProtocolSpecificNameIdAddress_FF", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);

        /// <summary>Translated protocol specific identification item name for Bus Protocol.</summary>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdBusProtocol = new TranslatableString("ProtocolSpecificNameIdBusProtocol_FF", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);

        /// <summary>Translated protocol specific identification item name for Bus Protocol ID.</summary>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdBusProtocolId = new TranslatableString("ProtocolSpecificNameIdBusProtocolId_FF", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);

        /// <summary>Translated protocol specific identification item name for Bus Protocol Name.</summary>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdBusProtocolName = new TranslatableString("ProtocolSpecificNameIdBusProtocolName_FF", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);

        /// <summary>Translated protocol specific identification item name for Classification.</summary>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdClassification = new TranslatableString("ProtocolSpecificNameIdClassification_FF", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);

        /// <summary>Translated protocol specific identification item name for Device Revision Level.</summary>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdDeviceRevisionLevel = new TranslatableString("ProtocolSpecificNameIdDeviceRevisionLevel_FF", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);

        /// <summary>Translated protocol specific identification item name for Device Tag.</summary>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdDeviceTag = new TranslatableString("ProtocolSpecificNameIdDeviceTag_FF", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);

        /// <summary>Translated protocol specific identification item name for Device Type Name.</summary>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdDeviceTypeName = new TranslatableString("ProtocolSpecificNameIdDeviceTypeName_FF", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);

        /// <summary>Translated protocol specific identification item name for Generic CommDTM Revision.</summary>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdGenericRevision = new TranslatableString("ProtocolSpecificNameIdGenericRevision_FF", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);

        /// <summary>Translated protocol specific identification item name for Hardware Revision.</summary>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdHardwareRevision = new TranslatableString("ProtocolSpecificNameIdHardwareRevision_FF", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);

        /// <summary>Translated protocol specific identification item name for Is IDTM.</summary>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdIsIDtm = new TranslatableString("ProtocolSpecificNameIdIsIDtm_FF", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);

        /// <summary>Translated protocol specific identification item name for Is Offline Available.</summary>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdIsOfflineAvailable = new TranslatableString("ProtocolSpecificNameIdIsOfflineAvailable_FF", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);

        /// <summary>Translated protocol specific identification item name for Manufacturer.</summary>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdManufacturer = new TranslatableString("ProtocolSpecificNameIdManufacturer_FF", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);

        /// <summary>Translated protocol specific identification item name for ManufacturerName.</summary>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdManufacturerName = new TranslatableString("ProtocolSpecificNameIdManufacturerName_FF", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);

        /// <summary>Translated protocol specific identification item name for Profile Revision.</summary>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdProfileRevision = new TranslatableString("ProtocolSpecificNameIdProfileRevision_FF", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);

        /// <summary>Translated protocol specific identification item name for Serial Number.</summary>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdSerialNumber = new TranslatableString("ProtocolSpecificNameIdSerialNumber_FF", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);

        /// <summary>Translated protocol specific identification item name for Software Revision.</summary>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdSoftwareRevision = new TranslatableString("ProtocolSpecificNameIdSoftwareRevision_FF", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);

        /// <summary>Translated protocol specific identification item name for Sub Device Type.</summary>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdSubDeviceType = new TranslatableString("ProtocolSpecificNameIdSubDeviceType_FF", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);

        /// <summary>Translated protocol specific identification item name for Type Id.</summary>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        public ITranslatableString ProtocolSpecificNameIdTypeId = new TranslatableString("ProtocolSpecificNameIdTypeId_FF", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);
        #endregion

        #region Explicit Interface Methods
        /// <summary>Gets CustomIdentifications values (ctv:CustomIdentValue container) that shall be added to the identified device.
        /// Identification and verification are two steps. The Device Identification File is used in tear-off scenarios, e.g. the device is not scanned but connected by the identification file.</summary>
        /// <param name="dtmDeviceIdentification">Device identification from a device description (OEM) file.</param>
        /// <param name="customIdentAttributes">List of CustomIdentifications values (ctv:CustomIdentValue) that shall be added to the identified device.</param>
        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1126:PrefixCallsCorrectly", Justification = "Reviewed. Suppression is OK here.")]
        public override void AddDeviceIdentificationCustomIdentAttributes(IDtmDeviceIdentification dtmDeviceIdentification, Collection<IIdentAttributeItem> customIdentAttributes)
        {
            // Only FDT 1.x device descriptions get custom attributes; for any other major version
            // the method adds nothing to the collection, but the argument checks still run first.
            if (dtmDeviceIdentification == null)
            {
                throw new ArgumentNullException("dtmDeviceIdentification");
            }

            if (customIdentAttributes == null)
            {
                throw new ArgumentNullException("customIdentAttributes");
            }

            // Everything in this block adds to the caller's collection, so values already present
            // from the OEM settings file stay unless a step below removes them by name.
            if (dtmDeviceIdentification.DeviceType.FdtVersion.Major == 1)
            {
                // GenericDeviceExtension: Missing custom identification for ProfileDescriptions/ProfileDescription/GenericDeviceExtension
                ProtocolHandlerCommon.DecodeProprietaryMehtDeviceInformationItem(dtmDeviceIdentification, "IS_iDTM", NameIdIsIDtm, ProtocolSpecificNameIdIsIDtm.ToString(), customIdentAttributes);

                // GenericDeviceExtension: Missing custom identification for ProfileDescriptions/ProfileDescription/GenericDeviceExtension
                ProtocolHandlerCommon.DecodeProprietaryMehtDeviceInformationItem(dtmDeviceIdentification, "IS_OFFLINE_AVAILABLE", NameIdIsOfflineAvailable, ProtocolSpecificNameIdIsOfflineAvailable.ToString(), customIdentAttributes);

                // The vendor name is stored as a custom attribute so that it can be listed and
                // compared by name like the other identification items.
                CustomIdentValue identValue = new CustomIdentValue(ProtocolSpecificNameIdManufacturerName.ToString(), dtmDeviceIdentification.DeviceType.Vendor.Name, NameIdManufacturerName);
                customIdentAttributes.Add(dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(identValue));

                // FF does not define an IdBusProtocolId. To provide a unique Id we use the string that is displayed in the column protocol Id.
                identValue = new CustomIdentValue(ProtocolSpecificNameIdBusProtocolId.ToString(), dtmDeviceIdentification.BusProtocolId, NameIdBusProtocolId);
                customIdentAttributes.Add(dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(identValue));

                // FF does not define an IdBusProtocolName. To provide a unique Id we use the string that is displayed in the column protocol.
                identValue = new CustomIdentValue(ProtocolSpecificNameIdBusProtocolName.ToString(), dtmDeviceIdentification.BusProtocol.Value, NameIdBusProtocolName);
                customIdentAttributes.Add(dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(identValue));

                // The classifications are joined into one string with the resource delimiter
                // placed only between entries, e.g. "A", "B" and "C" become "A" + delimiter + "B"
                // + delimiter + "C". With no classifications the attribute is still added, with an
                // empty value.
                StringBuilder classificationBuilder = new StringBuilder();
                // Set by the first pass so that no delimiter is written in front of the first
                // classification.
                bool first = true;

                foreach (IDtmDeviceClassification classification in dtmDeviceIdentification.DeviceType.Classifications)
                {
                    if (!first)
                    {
                        classificationBuilder.Append(Resources.ClassificationDelimiter);
                    }

                    classificationBuilder.Append(classification.Classification);
                    first = false;
                }

                // The classification attribute is always added, even when the joined string is
                // empty, so the display list has a fixed entry for it.
                identValue = new CustomIdentValue(ProtocolSpecificNameIdClassification.ToString(), classificationBuilder.ToString(), NameIdClassification);
                customIdentAttributes.Add(dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(identValue));

                // The device type information string is decoded by a pattern; when it matches, its
                // "deviceDescrRev" group becomes the hardware revision.
                Match match = ProtocolHandlerCommon.DecodeProprietaryMehtDeviceInformation(dtmDeviceIdentification.DeviceType.DeviceTypeInformation);

                // The hardware revision from the decoded device type information replaces the one
                // from the OEM settings file. Removing before adding keeps a single entry with
                // this name after this step.
                if (match.Success)
                {
                    // remove ident attribute from OEM Settings file
                    IEnumerable<IIdentAttributeItem> customIdentAttributesQuery = customIdentAttributes.Where((attribute) => attribute.Name == NameIdHardwareRevision);
                    // Only the first entry with this name is removed.
                    IIdentAttributeItem item = customIdentAttributesQuery.FirstOrDefault();

                    if (item != null)
                    {
                        customIdentAttributes.Remove(item);
                    }

                    // This must run before the DD_REVISION step below, because that step looks for
                    // and replaces the entry added here.
                    identValue = new CustomIdentValue(ProtocolSpecificNameIdHardwareRevision.ToString(), match.Groups["deviceDescrRev"].Value, NameIdHardwareRevision);
                    customIdentAttributes.Add(dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(identValue));
                }

                // this may override "HardwareRevision" decoded from "DeviceTypeInformation". "HardwareRevision" is considered as "DD_Revision"
                CustomIdentValue ddRevisionAttribute = ProtocolHandlerCommon.DecodeProprietaryMehtDeviceInformationItem(dtmDeviceIdentification, "DD_REVISION", NameIdHardwareRevision, ProtocolSpecificNameIdHardwareRevision.ToString());

                // DD_REVISION has the highest precedence for the hardware revision. When it is
                // present it replaces whatever entry an earlier step or the OEM settings file left
                // under the same name; when it is absent the earlier value stays.
                if (ddRevisionAttribute != null)
                {
                    // remove ident attribute from OEM Settings file or from attribute added previously
                    IEnumerable<IIdentAttributeItem> customIdentAttributesQuery = customIdentAttributes.Where((attribute) => attribute.Name == NameIdHardwareRevision);
                    // Only the first entry with this name is removed.
                    IIdentAttributeItem item = customIdentAttributesQuery.FirstOrDefault();

                    if (item != null)
                    {
                        customIdentAttributes.Remove(item);
                    }
                    
                    customIdentAttributes.Add(dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(ddRevisionAttribute));
                }
            }
        }

        /// <summary>Gets the quality level during the device scan. Used implementation is recommended to be reused by related implementations.</summary>
        /// <param name="dtmDeviceType">Information about the devicetype to compare.</param>
        /// <param name="physicalIdentificationItems">Device identification of a physical device.</param>
        /// <param name="details">StringBuuilder object to which a human readable detailed information text regarding quality level decission is written.</param>
        /// <returns>The quality level value from 0 to 8, while 0 means the corresponding DTM shall not be selected and 8 means it's the best quality level match.</returns>
        /// <exception cref="ArgumentNullException">Thrown if dtmDeviceType argument is null.</exception>
        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1126:PrefixCallsCorrectly", Justification = "Reviewed. Suppression is OK here.")]
        public override int DetermineQualityLevel(IDtmDeviceTypeInfo dtmDeviceType, ReadOnlyCollection<IDeviceIdentificationItem> physicalIdentificationItems, StringBuilder details)
        {
            // Only the device type is required; a null detail builder just suppresses the
            // explanation text, and null physical items are a valid case handled next.
            if (dtmDeviceType == null)
            {
                throw new ArgumentNullException("dtmDeviceType");
            }

            // Quality 8
            // No identification info available from the device: If the device cannot be read the Base DTM shall return a base quality level.
            // This can be considered as device has highest priority or the DTM with the newest version should be taken, person needs to investigate the reason
            if (physicalIdentificationItems == null)
            {
                // A null item list means the device could not be read. This check runs before the
                // enabled check, so even a disabled device type gets 8 here.
                if (details != null)
                {
                    details.Append("Hardware information not available => Quality 8.");
                }

                return 8;
            }

            // The detail text is built as a chain of "->" steps ending in "=>" with the level
            // returned, e.g. "Hardware information available -> Device type enabled -> Bus
            // category mismatch => Quality 7."
            if (details != null)
            {
                details.Append("Hardware information available -> ");
            }

            // Quality 7
            // The device type shall be disabled
            if (!dtmDeviceType.Enabled)
            {
                // The checks form a cascade: the first check that fails decides the result, and
                // the order of the checks below fixes which level a device type with several
                // mismatches gets.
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

            // Quality 7
            // The bus id in the device type information has to match to the physical bus information from the device
            if (!ProtocolHandlerCommon.IsCustomIdentificationMatching(NameIdBusProtocolId, dtmDeviceType, physicalIdentificationItems))
            {
                // A bus protocol id mismatch gives the same level as a disabled device type.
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

            // Quality 5
            // The DTM needs to be no placeholder DTM
            if (dtmDeviceType.IsPlaceholderFieldDevice)
            {
                // This check runs before the type and manufacturer check, so a placeholder gets 5
                // even when its ids match the device.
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

            // Quality 6
            // TypeId and ManufacturerId have to match
            if (!ProtocolHandlerCommon.IsIdTypeIdMatching(dtmDeviceType, physicalIdentificationItems) || !ProtocolHandlerCommon.IsIdManufacturerMatching(dtmDeviceType, physicalIdentificationItems))
            {
                // Type id and manufacturer are tested together; a mismatch in either one gives 6.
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

            // Quality 2
            // Matching all above Revision has to match
            if (!ProtocolHandlerCommon.IsCustomIdentificationMatching(NameIdSoftwareRevision, dtmDeviceType, physicalIdentificationItems))
            {
                // Reached only when everything above matched, so 2 means the device type fits
                // except for the software revision. IsDtmDeviceTypeCompatible gives 2 a second
                // chance through a revision comparison.
                if (details != null)
                {
                    details.Append("IdSoftwareRevision does not match => Quality 2.");
                }

                return 2;
            }

            // Every check matched, so the lowest level of the cascade is returned.
            if (details != null)
            {
                details.Append("IdSoftwareRevision does match => Quality 1.");
            }

            // Quality 1
            return 1;
        }

        /// <summary>Gets the identification item that should be used as IdManufacturer.</summary>
        /// <param name="dtmDeviceIdentification"><see cref="IDtmDeviceIdentification"/> item.</param>
        /// <returns>An <see cref="IIdentAttributeItem"/> item containing the IdManufacturer protocol specific identification item.</returns>
        public override IIdentAttributeItem GetDeviceIdentificationIdManufacturer(IDtmDeviceIdentification dtmDeviceIdentification)
        {
            // The argument is checked before the FDT version test, so a null argument throws even
            // where the result would be null.
            if (dtmDeviceIdentification == null)
            {
                throw new ArgumentNullException("dtmDeviceIdentification");
            }

            // Only FDT 1.x descriptions give a manufacturer id from the runtime frame entry; any
            // other version returns null.
            if (dtmDeviceIdentification.DeviceType.FdtVersion.Major == 1)
            {
                return dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(
                    dtmDeviceIdentification.RuntimeFrameDeviceIdentificationEntry.ManufacturerId);
            }

            return null;
        }

        /// <summary>Gets the identification item that should be used as IdSoftwareRevision.</summary>
        /// <param name="dtmDeviceIdentification"><see cref="IDtmDeviceIdentification"/> item.</param>
        /// <returns>An <see cref="IIdentAttributeItem"/> item containing the IdSoftwareRevision protocol specific identification item.</returns>
        public override IIdentAttributeItem GetDeviceIdentificationIdSoftwareRevision(IDtmDeviceIdentification dtmDeviceIdentification)
        {
            if (dtmDeviceIdentification == null)
            {
                throw new ArgumentNullException("dtmDeviceIdentification");
            }

            // For FDT 1.x the software revision comes from the first source that yields one: the
            // "deviceRevLevel" group of the decoded device type information, then the
            // DEVICE_REVISION item, then the runtime frame entry.
            if (dtmDeviceIdentification.DeviceType.FdtVersion.Major == 1)
            {
                Match match = ProtocolHandlerCommon.DecodeProprietaryMehtDeviceInformation(dtmDeviceIdentification.DeviceType.DeviceTypeInformation);

                // When the device type information decodes, its value is used and DEVICE_REVISION
                // is not read at all.
                if (match.Success)
                {
                    CustomIdentValue identValue = new CustomIdentValue(
                         ProtocolSpecificNameIdSoftwareRevision.ToString(),
                         match.Groups["deviceRevLevel"].Value,
                         NameIdSoftwareRevision);
                    return dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(identValue);
                }
                else
                {
                    // this may override "SoftwareRevision" decoded from "DeviceTypeInformation". "SoftwareRevision" is considered as "DeviceRevision"
                    CustomIdentValue deviceRevisionAttribute = ProtocolHandlerCommon.DecodeProprietaryMehtDeviceInformationItem(
                        dtmDeviceIdentification,
                        "DEVICE_REVISION", NameIdSoftwareRevision,
                        ProtocolSpecificNameIdSoftwareRevision.ToString());

                    // Used only when the device type information did not decode.
                    if (deviceRevisionAttribute != null)
                    {
                        return dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(deviceRevisionAttribute);
                    }
                    else
                    {
                        // The runtime frame entry is the final fallback and is always used when
                        // neither source above gives a value.
                        return dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(
                            dtmDeviceIdentification.RuntimeFrameDeviceIdentificationEntry.SoftwareRevision);
                    }
                }
            }

            // Versions other than FDT 1.x give no software revision item.
            return null;
        }

        /// <summary>Gets the identification item that should be used as IdTypeId.</summary>
        /// <param name="dtmDeviceIdentification"><see cref="IDtmDeviceIdentification"/> item.</param>
        /// <returns>An <see cref="IIdentAttributeItem"/> item containing the DeviceTypeId protocol specific identification item.</returns>
        public override IIdentAttributeItem GetDeviceIdentificationIdTypeId(IDtmDeviceIdentification dtmDeviceIdentification)
        {
            if (dtmDeviceIdentification == null)
            {
                throw new ArgumentNullException("dtmDeviceIdentification");
            }

            // Only FDT 1.x descriptions give a type id; other versions return null.
            if (dtmDeviceIdentification.DeviceType.FdtVersion.Major == 1)
            {
                return dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(
                dtmDeviceIdentification.RuntimeFrameDeviceIdentificationEntry.DeviceTypeId);
            }

            return null;
        }

        /// <summary>Get list of identification items from device identification of DTM that shall be shown in result list of device scan.</summary>
        /// <param name="deviceIdentification">Device identification of DTM.</param>
        /// <returns>List of <see cref="IDeviceIdentificationItem"/> that shall be shown in result list of device scan.</returns>
        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1126:PrefixCallsCorrectly", Justification = "Reviewed. Suppression is OK here.")]
        public override ReadOnlyCollection<IDeviceIdentificationItem> GetDtmDeviceIdentifications(IDtmDeviceIdentification deviceIdentification)
        {
            // The list is built in a fixed order with the well-known items first, so each id
            // appears once and in the same place in the scan result list.
            Collection<IDeviceIdentificationItem> dtmIdentItems = new Collection<IDeviceIdentificationItem>();

            // A null device identification is allowed; each item is then created with a null
            // attribute, except the bus protocol id below.
            IIdentAttributeItem identAttribute = deviceIdentification?.GetCustomIdentValue(NameIdSoftwareRevision);
            // A software revision stored as a custom attribute takes precedence over the standard
            // property, matching the attributes added for FDT 1.x descriptions.
            if (identAttribute == null)
            {
                identAttribute = deviceIdentification?.SoftwareRevision;
            }
            DeviceIdentificationItem dtmIdent = new DeviceIdentificationItem(NameIdSoftwareRevision, ProtocolSpecificNameIdSoftwareRevision, identAttribute);
            dtmIdentItems.Add(dtmIdent);

            identAttribute = deviceIdentification?.GetCustomIdentValue(NameIdHardwareRevision);
            // The hardware revision follows the same rule: the custom attribute first, then the
            // standard property.
            if (identAttribute == null)
            {
                identAttribute = deviceIdentification?.HardwareRevision;
            }
            dtmIdent = new DeviceIdentificationItem(NameIdHardwareRevision, ProtocolSpecificNameIdHardwareRevision, identAttribute);
            dtmIdentItems.Add(dtmIdent);

            identAttribute = deviceIdentification?.GetCustomIdentValue(NameIdDeviceTypeName);
            dtmIdent = new DeviceIdentificationItem(NameIdDeviceTypeName, ProtocolSpecificNameIdDeviceTypeName, identAttribute);
            dtmIdentItems.Add(dtmIdent);

            identAttribute = deviceIdentification?.DeviceTypeId;
            // The type id item is created with an empty string as its last argument, where the
            // generic revision, IDTM and offline items below pass "0".
            dtmIdent = new DeviceIdentificationItem(NameIdTypeId, ProtocolSpecificNameIdTypeId, identAttribute, string.Empty);
            dtmIdentItems.Add(dtmIdent);

            identAttribute = deviceIdentification?.GetCustomIdentValue(NameIdManufacturerName);
            dtmIdent = new DeviceIdentificationItem(NameIdManufacturerName, ProtocolSpecificNameIdManufacturerName, identAttribute);
            dtmIdentItems.Add(dtmIdent);

            identAttribute = deviceIdentification?.ManufacturerId;
            dtmIdent = new DeviceIdentificationItem(NameIdManufacturer, ProtocolSpecificNameIdManufacturer, identAttribute);
            dtmIdentItems.Add(dtmIdent);

            identAttribute = deviceIdentification?.BusProtocol;
            dtmIdent = new DeviceIdentificationItem(NameIdBusProtocol, ProtocolSpecificNameIdBusProtocol, identAttribute);
            dtmIdentItems.Add(dtmIdent);

            // Without a device identification the bus protocol id still gets a value, built from
            // the handler's ProtocolId, so this column is filled even when nothing else is.
            identAttribute = deviceIdentification != null
                                ? deviceIdentification.GetCustomIdentValue(NameIdBusProtocolId)
                                : new IdentAttributeItem2(
                                        ProtocolSpecificNameIdBusProtocolId.ToString(),
                                        new DeviceScanValue(ProtocolSpecificNameIdBusProtocolId.ToString(), ProtocolId));
            dtmIdent = new DeviceIdentificationItem(NameIdBusProtocolId, ProtocolSpecificNameIdBusProtocolId, identAttribute);
            dtmIdentItems.Add(dtmIdent);

            identAttribute = deviceIdentification?.GetCustomIdentValue(NameIdBusProtocolName);
            dtmIdent = new DeviceIdentificationItem(NameIdBusProtocolName, ProtocolSpecificNameIdBusProtocolName, identAttribute);
            dtmIdentItems.Add(dtmIdent);

            identAttribute = deviceIdentification?.GetCustomIdentValue(NameIdGenericRevision);
            // "0" is passed here as for the flags below; the scan side also sets the generic
            // revision to "0", as FF defines none.
            dtmIdent = new DeviceIdentificationItem(NameIdGenericRevision, ProtocolSpecificNameIdGenericRevision, identAttribute, "0");
            dtmIdentItems.Add(dtmIdent);

            identAttribute = deviceIdentification?.GetCustomIdentValue(NameIdClassification);
            dtmIdent = new DeviceIdentificationItem(NameIdClassification, ProtocolSpecificNameIdClassification, identAttribute);
            dtmIdentItems.Add(dtmIdent);

            identAttribute = deviceIdentification?.GetCustomIdentValue(NameIdIsIDtm);
            dtmIdent = new DeviceIdentificationItem(NameIdIsIDtm, ProtocolSpecificNameIdIsIDtm, identAttribute, "0");
            dtmIdentItems.Add(dtmIdent);

            identAttribute = deviceIdentification?.GetCustomIdentValue(NameIdIsOfflineAvailable);
            dtmIdent = new DeviceIdentificationItem(NameIdIsOfflineAvailable, ProtocolSpecificNameIdIsOfflineAvailable, identAttribute, "0");
            dtmIdentItems.Add(dtmIdent);

            // Any remaining custom attributes are appended after the fixed items.
            if (deviceIdentification != null)
            {
                foreach (IIdentAttributeItem item in deviceIdentification.CustomIdentAttributes)
                {
                    // An attribute whose name already matches an item id is skipped, so a name in
                    // the fixed part above never appears twice. Since the list grows inside the
                    // loop, a later attribute with the same name as an earlier appended one is
                    // skipped too.
                    if (dtmIdentItems.All((identificationItem) => identificationItem.Id != item.Name))
                    {
                        dtmIdent = new DeviceIdentificationItem(item.Name, item.ProtocolSpecificName, item);
                        dtmIdentItems.Add(dtmIdent);
                    }
                }
            }

            return new ReadOnlyCollection<IDeviceIdentificationItem>(dtmIdentItems);
        }

        /// <summary>Checks if the given DTM device type information is compatible with the given physical device identification.</summary>
        /// <param name="dtmDeviceType">Information about the devicetype to compare.</param>
        /// <param name="physicalIdentificationItems">Device identification of a physical device.</param>
        /// <param name="quality">The determined quality level of the DTM for the physical device.</param>
        /// <returns>True if the given DTM device type information is compatible with the given physical device identification.</returns>
        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1126:PrefixCallsCorrectly", Justification = "Reviewed. Suppression is OK here.")]
        public override bool IsDtmDeviceTypeCompatible(IDtmDeviceTypeInfo dtmDeviceType, ReadOnlyCollection<IDeviceIdentificationItem> physicalIdentificationItems, int quality)
        {
            // If the device could be indirectly identified by name and bus information as specified in ManufacturerSettings.xml, then return true no matter what else is specified below.
            if (base.IsDtmDeviceTypeCompatible(dtmDeviceType, physicalIdentificationItems, quality))
            {
                // A match by name and bus information from the base implementation wins over every
                // rule below.
                return true;
            }

            // Only quality 2, where everything but the software revision matched, gets the
            // revision comparison; every other level that the base did not accept returns false.
            if (quality == 2)
            {
                // SoftwareRevision must be "greater" or equal for Variant 2.
                if (dtmDeviceType == null || physicalIdentificationItems == null)
                {
                    // Without a device type or device items no comparison is possible, so the
                    // device type counts as not compatible.
                    return false;
                }

                // The protocol id of the physical device is needed to pick the matching device
                // type value; without it the result is false.
                IDeviceIdentificationItem protocolId = ProtocolHandlerCommon.GetProtocolId(physicalIdentificationItems);

                if (protocolId == null)
                {
                    return false;
                }

                // The device value is compared as an integer with the device type value: a device
                // revision of 5 against a device type revision of 4 or 5 is compatible, against 6
                // it is not.
                IDeviceIdentificationItem hwIdentificationValue = ProtocolHandlerCommon.GetHardwareIdentificationValue(NameIdSoftwareRevision, physicalIdentificationItems);

                // check compatibility (this is only relevant for quality 2)
                IDeviceIdentificationItem dtmIdentificationValue = ProtocolHandlerCommon.GetDtmIdentificationValue(NameIdSoftwareRevision, dtmDeviceType, protocolId);

                // If the device reports no software revision the result is false.
                if (hwIdentificationValue != null)
                {
                    if (hwIdentificationValue.IsValueBiggerOrEqualAsInteger(dtmIdentificationValue))
                    {
                        return true;
                    }
                }

                return false;
            }

            // Default implementation not recommended to be called in this case, if proper cumtomization is implemented based on the protocol specifics.
            return false;
        }

        /// <summary>Get list of identification items from device identification get from physical device that shall be shown in result list of device scan.</summary>
        /// <param name="scanIdentificationInfo">Device information retrieved from the physical device.</param>
        /// <returns>List of <see cref="IDeviceIdentificationItem"/> that shall be shown in result list of device scan.</returns>
        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1126:PrefixCallsCorrectly", Justification = "Reviewed. Suppression is OK here.")]
        public override ReadOnlyCollection<IDeviceIdentificationItem> GetPhysicalDeviceIdentifications(IScanIdentificationInfo scanIdentificationInfo)
        {
            // Items are added in a fixed order, and the device tag falls back to "-" for display
            // when it is missing.
            Collection<IDeviceIdentificationItem> physicalIdentificationItems = new Collection<IDeviceIdentificationItem>();

            IIdentAttributeItem identAttribute = scanIdentificationInfo?.IdDeviceTag;
            // A null scan info is allowed; each item is then created with a null attribute.
            DeviceIdentificationItem physicalIdent = new DeviceIdentificationItem(NameIdDeviceTag, ProtocolSpecificNameIdDeviceTag, identAttribute, "-");
            physicalIdentificationItems.Add(physicalIdent);

            identAttribute = scanIdentificationInfo?.IdSerialNumber;
            physicalIdent = new DeviceIdentificationItem(NameIdSerialNumber, ProtocolSpecificNameIdSerialNumber, identAttribute);
            physicalIdentificationItems.Add(physicalIdent);

            identAttribute = scanIdentificationInfo?.IdHardwareRevision;
            physicalIdent = new DeviceIdentificationItem(NameIdHardwareRevision, ProtocolSpecificNameIdHardwareRevision, identAttribute);
            physicalIdentificationItems.Add(physicalIdent);

            identAttribute = scanIdentificationInfo?.IdSoftwareRevision;
            physicalIdent = new DeviceIdentificationItem(NameIdSoftwareRevision, ProtocolSpecificNameIdSoftwareRevision, identAttribute);
            physicalIdentificationItems.Add(physicalIdent);

            identAttribute = scanIdentificationInfo?.GetCustomIdentValue(NameIdDeviceTypeName);
            physicalIdent = new DeviceIdentificationItem(NameIdDeviceTypeName, ProtocolSpecificNameIdDeviceTypeName, identAttribute);
            physicalIdentificationItems.Add(physicalIdent);

            identAttribute = scanIdentificationInfo?.IdType;
            // As on the DTM side, the type id item is created with an empty string as its last
            // argument.
            physicalIdent = new DeviceIdentificationItem(NameIdTypeId, ProtocolSpecificNameIdTypeId, identAttribute, string.Empty);
            physicalIdentificationItems.Add(physicalIdent);

            identAttribute = scanIdentificationInfo?.GetCustomIdentValue(NameIdManufacturerName);
            physicalIdent = new DeviceIdentificationItem(NameIdManufacturerName, ProtocolSpecificNameIdManufacturerName, identAttribute);
            physicalIdentificationItems.Add(physicalIdent);

            identAttribute = scanIdentificationInfo?.IdManufacturer;
            physicalIdent = new DeviceIdentificationItem(NameIdManufacturer, ProtocolSpecificNameIdManufacturer, identAttribute);
            physicalIdentificationItems.Add(physicalIdent);

            identAttribute = scanIdentificationInfo?.IdBusProtocol;
            physicalIdent = new DeviceIdentificationItem(NameIdBusProtocol, ProtocolSpecificNameIdBusProtocol, identAttribute);
            physicalIdentificationItems.Add(physicalIdent);

            identAttribute = scanIdentificationInfo?.GetCustomIdentValue(NameIdBusProtocolId);
            physicalIdent = new DeviceIdentificationItem(NameIdBusProtocolId, ProtocolSpecificNameIdBusProtocolId, identAttribute);
            physicalIdentificationItems.Add(physicalIdent);

            identAttribute = scanIdentificationInfo?.GetCustomIdentValue(NameIdBusProtocolName);
            physicalIdent = new DeviceIdentificationItem(NameIdBusProtocolName, ProtocolSpecificNameIdBusProtocolName, identAttribute);
            physicalIdentificationItems.Add(physicalIdent);

            identAttribute = scanIdentificationInfo?.IdAddress;
            physicalIdent = new DeviceIdentificationItem(NameIdAddress, ProtocolSpecificNameIdAddress, identAttribute);
            physicalIdentificationItems.Add(physicalIdent);

            identAttribute = scanIdentificationInfo?.GetCustomIdentValue(NameIdGenericRevision);
            physicalIdent = new DeviceIdentificationItem(NameIdGenericRevision, ProtocolSpecificNameIdGenericRevision, identAttribute);
            physicalIdentificationItems.Add(physicalIdent);

            return new ReadOnlyCollection<IDeviceIdentificationItem>(physicalIdentificationItems);
        }

        /// <summary>Get list of identification items from device identification get from physical device that shall be shown in result list of device scan.</summary>
        /// <param name="deviceScanInfo">Device information retrieved from the physical device.</param>
        /// <returns>List of <see cref="DeviceScanIdentificationItem"/> that shall be added to device scan identification information.</returns>
        public override ReadOnlyCollection<IDeviceIdentificationItem> GetPhysicalDeviceIdentifications(DeviceScanInfo deviceScanInfo)
        {
            // This overload always returns an empty list.
            Collection<IDeviceIdentificationItem> physicalIdentificationItems = new Collection<IDeviceIdentificationItem>();

            // not implemented method.
            return new ReadOnlyCollection<IDeviceIdentificationItem>(physicalIdentificationItems);
        }

        /// <summary>Parses the bus address.</summary>
        /// <param name="address">Input to parse.</param>
        /// <returns>Parsed string containing the relevant bus address parts.</returns>
        /// <exception cref="ArgumentNullException"> Thrown if address is null</exception>
        public override string ParseBusAddress(string address)
        {
            // A null address throws; an empty string returns an empty string.
            if (address == null)
            {
                throw new ArgumentNullException("address");
            }

            // An address of the form "link.node.selector" gives the node part, e.g. "3.20.0" gives
            // "20". An address without a dot is returned unchanged, and "3..0" gives an empty
            // string.
            string[] splitted = address.Split(new[] { '.' });
            return splitted.Count() > 1 ? splitted[1] : address;
        }

        /// <summary>
        /// Updates the scan identification information. No FF specific update is performed.
        /// </summary>
        /// <param name="networkTopologyNodeCommChannel">Sub network channel to device under scan.</param>
        /// <param name="scanIdentificationInfo">Scan identification information retrieved from the physical device.</param>
        /// <param name="reportError">Error reporting interface which can be implemented by the caller to get notified about errors detected by the DTM.</param>
        public override void UpdateScanIdentificationInfo(IFdtNetworkTopologyNodeCommChannel networkTopologyNodeCommChannel, IScanIdentificationInfo scanIdentificationInfo, IReportError reportError)
        {
        }

        #endregion

        #region Methods

        /// <summary>Read bus specific identification information from the physical or virtual device.</summary>
        /// <param name="scanIdentificationInfo">Scan identification information to extend with protocol specific information.</param>
        /// <param name="serviceBusDevice">The service bus device xml node describing the device.</param>
        /// <param name="namespaceManager">To be used to resolve namespaces in XPath queries.</param>
        /// <param name="host">The host on which the wrapper operates.</param>
        /// <exception cref="ArgumentNullException"> Thrown if serviceBusDevice is null or scanIdentificationInfo is null</exception>
        [SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId = "namespaceManager", Justification = "Reviewed. Suppression is OK here.")]
        protected virtual void ProcessProprietaryScanItem(ProprietaryScanIdentificationInfo scanIdentificationInfo, XPathNavigator serviceBusDevice, XmlNamespaceManager namespaceManager, IFdtContainerHost host)
        {
            // The identification items of scanIdentificationInfo are used directly below, so they
            // must exist before this is called.
            if (scanIdentificationInfo == null)
            {
                throw new ArgumentNullException("scanIdentificationInfo");
            }

            if (serviceBusDevice == null)
            {
                throw new ArgumentNullException("serviceBusDevice");
            }

            // The item name is set whether or not the address is found, so the item is named even
            // when it has no value.
            scanIdentificationInfo.IdAddress.ProtocolSpecificName = ProtocolSpecificNameIdAddress;

            XPathNavigator dataLinkAddress = serviceBusDevice.SelectSingleNode("fftypes:DataLinkAddress", namespaceManager);

            if (dataLinkAddress != null)
            {
                // Each of the three parts is optional; a missing attribute leaves its part empty.
                XPathNavigator linkId = dataLinkAddress.SelectSingleNode("@linkId", namespaceManager);
                XPathNavigator nodeId = dataLinkAddress.SelectSingleNode("@nodeId", namespaceManager);
                XPathNavigator selector = dataLinkAddress.SelectSingleNode("@selector", namespaceManager);
                StringBuilder addressBuilder = new StringBuilder();

                if (linkId != null)
                {
                    addressBuilder.Append(linkId.Value);
                }

                // Both dots are always written, even for missing parts, so the node part stays
                // second and ParseBusAddress can find it, e.g. linkId 3, no nodeId and selector 0
                // give "3..0".
                addressBuilder.Append(".");

                if (nodeId != null)
                {
                    addressBuilder.Append(nodeId.Value);
                }

                addressBuilder.Append(".");

                if (selector != null)
                {
                    addressBuilder.Append(selector.Value);
                }

                scanIdentificationInfo.IdAddress.Value = addressBuilder.ToString();
            }

            // Each item below gets its protocol-specific name first, whatever the XML holds, and
            // keeps its current value when the attribute is missing.
            scanIdentificationInfo.IdManufacturer.ProtocolSpecificName = ProtocolSpecificNameIdManufacturer;
            XPathNavigator propNavi = serviceBusDevice.SelectSingleNode("fftypes:VfdIdentification/@fdt:manufacturerId", namespaceManager);

            if (propNavi != null)
            {
                scanIdentificationInfo.IdManufacturer.Value = propNavi.Value;
            }

            scanIdentificationInfo.IdType.ProtocolSpecificName = ProtocolSpecificNameIdTypeId;
            propNavi = serviceBusDevice.SelectSingleNode("fftypes:VfdIdentification/@devType", namespaceManager);

            if (propNavi != null)
            {
                scanIdentificationInfo.IdType.Value = propNavi.Value;
            }

            // The manufacturer name is added only when the manufacturer id parses as a long. An id
            // written in another format, or a missing one, adds no manufacturer name entry.
            long manufacturerid;
            if (long.TryParse(scanIdentificationInfo.IdManufacturer.Value, out manufacturerid))
            {
                // The lookup returns an empty string when the table has no entry, so an attribute
                // with an empty name is still added for an unknown id.
                string manufacturerName = GetManufacturerName(manufacturerid);
                CustomIdentValue identValue = new CustomIdentValue(ProtocolSpecificNameIdManufacturerName.ToString(), manufacturerName, NameIdManufacturerName);
                scanIdentificationInfo.IdValues.Add(new IdentAttributeItem(host, identValue));
            }

            scanIdentificationInfo.IdSerialNumber.ProtocolSpecificName = ProtocolSpecificNameIdSerialNumber;
            propNavi = serviceBusDevice.SelectSingleNode("@fftypes:devID", namespaceManager);

            if (propNavi != null)
            {
                scanIdentificationInfo.IdSerialNumber.Value = propNavi.Value;
            }

            scanIdentificationInfo.IdDeviceTag.ProtocolSpecificName = ProtocolSpecificNameIdDeviceTag;
            propNavi = serviceBusDevice.SelectSingleNode("@fdt:tag", namespaceManager);

            if (propNavi != null)
            {
                scanIdentificationInfo.IdDeviceTag.Value = propNavi.Value;
            }

            scanIdentificationInfo.IdSoftwareRevision.ProtocolSpecificName = ProtocolSpecificNameIdSoftwareRevision;
            propNavi = serviceBusDevice.SelectSingleNode("fftypes:VfdIdentification/@deviceRevision", namespaceManager);

            if (propNavi != null)
            {
                scanIdentificationInfo.IdSoftwareRevision.Value = propNavi.Value;
            }

            scanIdentificationInfo.IdHardwareRevision.ProtocolSpecificName = ProtocolSpecificNameIdHardwareRevision;
            propNavi = serviceBusDevice.SelectSingleNode("fftypes:VfdIdentification/@ddRevision", namespaceManager);

            if (propNavi != null)
            {
                scanIdentificationInfo.IdHardwareRevision.Value = propNavi.Value;
            }

            // FF does not define a GenericRevision, set as default
            string versionNumber = "0";
            // This entry is always added with "0", so the generic revision item of every scanned
            // device has the same value.
            CustomIdentValue identAttribute = new CustomIdentValue(ProtocolSpecificNameIdGenericRevision.ToString(), versionNumber, NameIdGenericRevision);
            scanIdentificationInfo.IdValues.Add(new IdentAttributeItem(host, identAttribute));

            long deviceTypeId;
            // The device type id must be set above before this parse; the device type name is
            // added only when it parses as a long and is empty when the table has no entry.
            if (long.TryParse(scanIdentificationInfo.IdType.Value, out deviceTypeId))
            {
                string deviceTypeName = GetDeviceTypeName(deviceTypeId);
                identAttribute = new CustomIdentValue(ProtocolSpecificNameIdDeviceTypeName.ToString(), deviceTypeName, NameIdDeviceTypeName);
                scanIdentificationInfo.IdValues.Add(new IdentAttributeItem(host, identAttribute));
            }
        }

        /// <summary>Get the device type name from the additional device information tables.</summary>
        /// <param name="typeId">The xs:unsignedInt value to interpret as device type identifier.</param>
        /// <returns>Descriptive test value regarding the device type identifier.</returns>
        [SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase", Justification = "Reviewed. Suppression is OK here.")]
        private static string GetDeviceTypeName(long typeId)
        {
            string name = string.Empty;
            // The id is formatted with the invariant culture so the number is written the same way
            // on any system, e.g. 4660 gives Device[@id='4660'].
            string path = string.Format(CultureInfo.InvariantCulture, "BRAMENO/FFTables/FF-Devices/Device[@id='{0}']/@name", typeId);

            // When the additional device information is not loaded, or the id is not in the table,
            // the result is an empty string rather than null.
            if (ProtocolHandlerCommon.AdditionalDeviceInformation != null)
            {
                XPathNavigator navi = ProtocolHandlerCommon.AdditionalDeviceInformation.CreateNavigator();

                if (navi != null)
                {
                    XPathNavigator item = navi.SelectSingleNode(path);

                    if (item != null)
                    {
                        name = item.Value;
                    }
                }
            }

            return name;
        }

        /// <summary>Get the manufacturer name from the additional device information tables.</summary>
        /// <param name="manufacturerId">The xs:unsignedInt value to interpret as manufacturer identifier.</param>
        /// <returns>Descriptive test value regarding the manufacturer identifier.</returns>
        [SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase", Justification = "Reviewed. Suppression is OK here.")]
        private static string GetManufacturerName(long manufacturerId)
        {
            string name = string.Empty;
            // The id is formatted with the invariant culture so the XPath filter holds the plain
            // number, e.g. 26 gives Manufacturer[@id='26'].
            string path = string.Format(CultureInfo.InvariantCulture, "BRAMENO/FFTables/FF-Manufacturers/Manufacturer[@id='{0}']/@name", manufacturerId);

            // A missing table or an unknown id gives an empty string, never null.
            if (ProtocolHandlerCommon.AdditionalDeviceInformation != null)
            {
                XPathNavigator navi = ProtocolHandlerCommon.AdditionalDeviceInformation.CreateNavigator();

                if (navi != null)
                {
                    XPathNavigator item = navi.SelectSingleNode(path);

                    if (item != null)
                    {
                        name = item.Value;
                    }
                }
            }

            return name;
        }
        #endregion
    }
}
