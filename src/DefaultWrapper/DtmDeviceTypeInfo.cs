namespace LANLAVAN.BRAMENO.Fdt.DefaultWrapper
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Xml;
    using System.Xml.XPath;
    using OEMFDTContainer.Runtime;
    using OEMFDTContainer.Runtime.DTMCatalogData;

    /// <summary>
    /// A class which represents a DTM device type info wrapper.
    /// </summary>
    [CLSCompliant(false)]
    public class DtmDeviceTypeInfo : IDtmDeviceTypeInfo
    {
        /// <summary>
        /// The device type info's dtm catalog.
        /// </summary>
        private readonly IDtmCatalog dtmCatalog;

        /// <summary>
        /// The factory used to create wrapper instances from Runtime objects.
        /// </summary>
        private readonly IFdtContainerWrapperFactoryDtmCatalog wrapperFactory;

        /// <summary>
        /// A member variable containing a device classification information.
        /// </summary>
        private System.Collections.ObjectModel.Collection<IDtmDeviceClassification> classifications;

        /// <summary>
        /// A member variable containing the current data set format information.
        /// </summary>
        private IDtmDataSetFormat currentDataSetFormatInfo;

        /// <summary>
        /// A member variable containing the device identifications.
        /// </summary>
        private System.Collections.ObjectModel.Collection<IDtmDeviceIdentification> deviceIdentifications;

        /// <summary>
        /// A dictionary which is initialized lazy and contains the device identifications.
        /// The dictionary's key is every possible protocol id and the key's value is the device identification.
        /// </summary>
        private readonly Dictionary<Guid, System.Collections.ObjectModel.ReadOnlyCollection<IDeviceIdentificationItem>> dtmDeviceIdentifications = new Dictionary<Guid, System.Collections.ObjectModel.ReadOnlyCollection<IDeviceIdentificationItem>>();

        /// <summary>
        /// A member variable containing the dtm information.
        /// </summary>
        private IDtmInfo dtm;

        /// <summary>
        /// A member variable containing the help information.
        /// </summary>
        private System.Collections.ObjectModel.Collection<IHelpInfo> helpInfos;

        /// <summary>
        /// A member variable containing the required protocols.
        /// </summary>
        private System.Collections.ObjectModel.Collection<IDtmProtocol> requiredProtocols;

        /// <summary>
        /// A member variable containing the supported data set format informations.
        /// </summary>
        private System.Collections.ObjectModel.Collection<IDtmSupportedDataSetFormat> supportedDataSetFormatInfos;

        /// <summary>
        /// A member variable containing the supported languages.
        /// </summary>
        private System.Collections.ObjectModel.Collection<IDtmLanguage> supportedLangauages;

        /// <summary>
        /// A member variable containing the supported protocols.
        /// </summary>
        private System.Collections.ObjectModel.Collection<IDtmProtocol> supportedProtocols;

        /// <summary>
        /// A member variable containing the dtm type.
        /// </summary>
        private IDtmType type;

        /// <summary>
        /// A member variable containing the device vendor.
        /// </summary>
        private IDtmDeviceVendor vendor;
        
        /// <summary>
        /// A member variable containing the enabled state.
        /// </summary>
        private bool enabled;

        /// <summary>
        /// Initializes a new instance of the <see cref="DtmDeviceTypeInfo"/> class.
        /// </summary>
        /// <param name="dtmCatalog">
        /// The dtm catalog.
        /// </param>
        /// <param name="wrapperFactory">
        ///  The factory used to create wrapper instances from Runtime objects.
        ///  </param>
        /// <param name="runtimeFrameDeviceTypeInfoEntry">
        ///  The runtime frame device type info entry.
        ///  </param>
        public DtmDeviceTypeInfo(
            IDtmCatalog dtmCatalog,
            IFdtContainerWrapperFactoryDtmCatalog wrapperFactory,
            DeviceTypeInfoEntry runtimeFrameDeviceTypeInfoEntry)
        {
            // Every type starts out offered for selection until a caller clears Enabled.
            this.Enabled = true;

            this.dtmCatalog = dtmCatalog;

            this.wrapperFactory = wrapperFactory;
            this.RuntimeFrameDeviceTypeInfoEntry = runtimeFrameDeviceTypeInfoEntry;
        }

        /// <summary>
        /// Gets the device identification item "IdIsOfflineAvailable".
        /// </summary>
        public string AlwaysShowOfflineFunctions
        {
            get
            {
                // exception for placeholder DTMs
                if (this.DtmType == global::Fdt.Dtm.DtmCategory.C) 
                {
                    return "1";
                }

                // Identifications are visited in catalog order. The first IdIsOfflineAvailable
                // item found wins, and its raw value string is returned as is.
                foreach (IDtmDeviceIdentification deviceIdentificationItem in this.DeviceIdentifications)
                {
                    IEnumerable<IDeviceIdentificationItem> deviceIdentifications = 
                        (this.GetDtmDeviceIdentificationsByProtocol(deviceIdentificationItem.BusProtocolId) ?? Enumerable.Empty<IDeviceIdentificationItem>())
                        .Where(identAttribute => identAttribute.Id == "IdIsOfflineAvailable");

                    IDeviceIdentificationItem deviceIdenntificationItem = deviceIdentifications.FirstOrDefault();
                    if (deviceIdenntificationItem != null)
                    {
                        return deviceIdenntificationItem.Value;
                    }
                }

                // "0" when no identification carries IdIsOfflineAvailable, including when there
                // are no identifications.
                return "0";
            }
        }

        /// <summary>
        /// Gets the device classifications.
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<IDtmDeviceClassification> Classifications
        {
            get 
            {
                // Built on the first read and reused afterwards; no lock guards this build. Each
                // call returns a new read-only view over the same list, so callers cannot add
                // entries, but the view is not a separate copy.
                if (this.classifications == null)
                {
                    this.classifications = new System.Collections.ObjectModel.Collection<IDtmDeviceClassification>();
                    foreach (DeviceClassificationEntry equipmentClassification in 
                        this.RuntimeFrameDeviceTypeInfoEntry.Classifications)
                    {
                        this.classifications.Add(
                            this.wrapperFactory.CreateDtmDeviceClassification(this.DtmCatalog, equipmentClassification));
                    }
                }

                return new System.Collections.ObjectModel.ReadOnlyCollection<IDtmDeviceClassification>(this.classifications);
            }
        }

        /// <summary>
        /// Gets the classifications as a formatted string. The string is created by concatenating every
        /// available classifications, separated by the semicolon default separator (or the separator which is
        /// defined in the resources).
        /// </summary>
        /// <value>The classification string.</value>
        public string ClassificationsAsString
        {
            get
            {
                System.Collections.ObjectModel.ReadOnlyCollection<IDtmDeviceClassification> classifications = this.Classifications;
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                bool first = true;
                foreach (IDtmDeviceClassification classification in classifications)
                {
                    // The separator goes only between entries. With separator ";" and
                    // classifications A, B, C, the result is "A;B;C". No classifications gives the
                    // empty string.
                    if (first == false)
                    {
                        sb.Append(Properties.Resources.DtmDeviceTypeClassificationSeparator);
                    }

                    sb.Append(classification.Classification);
                    first = false;
                }

                return sb.ToString();
            }
        }

        /// <summary>
        /// Gets the current data set format info.
        /// </summary>
        public IDtmDataSetFormat CurrentDataSetFormatInfo
        {
            get
            {
                try
                {
                    // The result is cached only when the factory succeeds. An
                    // ArgumentNullException leaves the field null, so every later read calls the
                    // factory again and returns null again.
                    return this.currentDataSetFormatInfo ?? (this.currentDataSetFormatInfo = this.wrapperFactory.CreateDtmDataSetFormat(this.DtmCatalog, this.RuntimeFrameDeviceTypeInfoEntry.CurrentDataSetFormatInfo));
                }
                catch (ArgumentNullException)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Gets the device icon.
        /// </summary>
        public Icon DeviceIcon
        {
            get { return this.RuntimeFrameDeviceTypeInfoEntry.DeviceIcon; }
        }

        /// <summary>
        /// Gets the device identifications.
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<IDtmDeviceIdentification> DeviceIdentifications
        {
            get
            {
                // Same lazy pattern. Identification lookups and AlwaysShowOfflineFunctions all go
                // through this cached list.
                if (this.deviceIdentifications == null)
                {
                    this.deviceIdentifications = new System.Collections.ObjectModel.Collection<IDtmDeviceIdentification>();
                    foreach (DeviceIdentificationEntry deviceIdentification in 
                        this.RuntimeFrameDeviceTypeInfoEntry.DeviceIdentifications)
                    {
                        this.deviceIdentifications.Add(
                            this.wrapperFactory.CreateDtmDeviceIdentification(this.DtmCatalog, deviceIdentification));
                    }
                }

                return new System.Collections.ObjectModel.ReadOnlyCollection<IDtmDeviceIdentification>(this.deviceIdentifications);
            }
        }

        /// <summary>
        /// Gets the device type date.
        /// </summary>
        public string DeviceTypeDate
        {
            get { return this.RuntimeFrameDeviceTypeInfoEntry.Date; }
        }

        /// <summary>
        /// Gets the deviceTypeInformation attribute of the currently selected deviceType.
        /// This attribute can be used to show optional properties. Currently only the value
        /// "HasOwnBackupRestore" is specified. 
        /// </summary>
        public string DeviceTypeInformation
        {
            get
            {
                string deviceTypeInformation = string.Empty;
                // FdtXml parses the whole XML string again on every access, so each read of this
                // property pays for a full parse.
                XPathNavigator nav = this.FdtXml.CreateNavigator();
                if (nav != null && nav.NameTable != null)
                { 
                    XmlNamespaceManager manager = new XmlNamespaceManager(nav.NameTable);
                    // The XPath only matches DtmDeviceType elements in this namespace. An element
                    // in another or no namespace yields the empty string.
                    manager.AddNamespace("fdt", "x-schema:FDTDataTypesSchema.xml");

                    // "//" takes the first DtmDeviceType found anywhere in the document.
                    XPathNavigator node = nav.SelectSingleNode("//fdt:DtmDeviceType/@deviceTypeInformation", manager);
                    if (node != null)
                    {
                        deviceTypeInformation = node.Value;
                    }
                }
                
                return deviceTypeInformation;
            }
        }

        /// <summary>
        /// Gets the extended logging details for a dtmDeviceType
        /// </summary>
        public string ExtendedLoggingDetails
        {
            get
            {
                // The extended form includes DeviceTypeInformation and therefore costs an XML
                // parse per call.
                return this.GetLoggingDetails(true);
            }
        }

        /// <summary>
        /// Gets the device type dtm.
        /// </summary>
        public IDtmInfo Dtm
        {
            get
            {
                return this.dtm ?? (this.dtm = this.wrapperFactory.CreateDtmInfo(this.DtmCatalog, this.RuntimeFrameDeviceTypeInfoEntry.DTM));
            }
        }

        /// <summary>
        /// Gets the device type dtm catalog.
        /// </summary>
        public IDtmCatalog DtmCatalog
        {
            get
            {
                return this.dtmCatalog;
            }
        }

        /// <summary>
        /// Gets the dtm type.
        /// </summary>
        public global::Fdt.Dtm.DtmCategory DtmType
        {
            get { return this.RuntimeFrameDeviceTypeInfoEntry.DTMType; }
        }

        /// <summary>
        /// Gets or sets the Enabled flag set to true or false depending if the type shall be offered for selection to the user
        /// </summary>
        public bool Enabled 
        {
            get { return this.enabled; }
            set { this.enabled = value; }
        }

        /// <summary>
        /// Gets the FdtContainer for this device type
        /// </summary>
        public IFdtContainer FdtContainer
        {
            get
            {
                return this.DtmCatalog.FdtContainer;
            }
        }

        /// <summary>
        /// Gets the fdt version.
        /// </summary>
        public Version FdtVersion
        {
            get
            {
                return this.RuntimeFrameDeviceTypeInfoEntry.FdtVersion;
            }
        }

        /// <summary>
        /// Gets the device type element as fdtXml.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "OK here.")]
        public IXPathNavigable FdtXml
        {
            get
            {
                StringReader sr = new StringReader(this.RuntimeFrameDeviceTypeInfoEntry.FDTXml);
                // A new XPathDocument is built on each access. Callers that query several times
                // should keep the returned navigator.
                return new XPathDocument(sr).CreateNavigator();
            }
        }

        /// <summary>
        /// Gets the device type element as string.
        /// </summary>
        public string FdtXmlAsString
        {
            get
            {
                return this.RuntimeFrameDeviceTypeInfoEntry.FDTXml;
            }
        }

        /// <summary>
        /// Gets the device type element's type attribute content.
        /// </summary>
        public string FdtXmlType
        {
            get
            {
                // Reading FDTXmlType can throw when the underlying value is absent or of another
                // type. Both cases are reported as the empty string, so empty means "not set"
                // rather than an error.
                try
                {
                    return this.RuntimeFrameDeviceTypeInfoEntry.FDTXmlType;
                }
                catch (InvalidCastException)
                {
                    return string.Empty;
                }
                catch (System.Data.StrongTypingException)
                {
                    // NOTE: the FdtXmlType is not available, only the Type identifies which assembly should be used.
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Gets the device type help info.
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<IHelpInfo> HelpInfos
        {
            get
            {
                if (this.helpInfos == null)
                {
                    this.helpInfos = new System.Collections.ObjectModel.Collection<IHelpInfo>();
                    foreach (OEMFDTContainer.Runtime.HelpInfo to in 
                        this.RuntimeFrameDeviceTypeInfoEntry.HelpInfos)
                    {
                        // Help infos come from the host's wrapper factory rather than this catalog
                        // factory and take no catalog argument.
                        this.helpInfos.Add(this.wrapperFactory.Host.WrapperFactory.CreateHelpInfo(to));
                    }
                }

                return new System.Collections.ObjectModel.ReadOnlyCollection<IHelpInfo>(this.helpInfos);
            }
        }

        /// <summary>
        /// Gets the device type host.
        /// </summary>
        public IFdtContainerHost Host
        {
            get
            {
                return this.wrapperFactory.Host;
            }
        }

        /// <summary>
        /// Gets the device type id.
        /// </summary>
        public Guid Id
        {
            get
            {
                return this.RuntimeFrameDeviceTypeInfoEntry.Id;
            }
        }

        /// <summary>
        /// Gets the device type id version.
        /// </summary>
        public string IdVersion
        {
            get
            {
                return this.RuntimeFrameDeviceTypeInfoEntry.IdVersion;
            }
        }

        /// <summary>
        /// Gets the device type "IdGenericRevision"
        /// </summary>
        public string IsGeneric
        {
            get
            {
                try
                {
                    foreach (var requiredProtocol in this.RequiredProtocols)
                    {
                        ReadOnlyCollection<IDeviceIdentificationItem> ari 
                            = this.GetDtmDeviceIdentificationsByProtocol(requiredProtocol.ProtocolId);
                        // Null when the type has no identification entry for this protocol. Such
                        // protocols are skipped.
                        if (ari != null)
                        {
                            var revisionIdentification = ari.Where(genericRevisionIdentification => genericRevisionIdentification.Id == "IdGenericRevision");
                            
                            var identificationItem = revisionIdentification.FirstOrDefault();

                            // A "0" revision does not end the search, so a later required protocol
                            // can still supply a real value. For example, if protocol A has "0"
                            // and protocol B has "2", the result is "2".
                            if (identificationItem != null && identificationItem.Value != "0")
                            {
                                return identificationItem.Value;
                            }
                        }
                    }

                    // "0" means no required protocol gave a non-zero IdGenericRevision, including
                    // when the type has no required protocols.
                    return "0";
                }
                catch (FormatException)
                {
                    // A FormatException raised while looking up identifications gives the empty
                    // string. Callers can tell this apart from "0".
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this DTM is the PlaceholderDtm for field devices.
        /// </summary>
        public bool IsPlaceholderFieldDevice
        {
            get
            {
                try
                {
                    // Dtm may be null when the factory returns null. In that case it is not cached
                    // and is re-created on each read.
                    if (this.Dtm == null || this.Dtm.ProgId == null)
                    {
                        return false;
                    }

                    // The prefix match ignores case, so any ProgId that merely begins with this
                    // text counts as the placeholder.
                    return this.Dtm.ProgId.StartsWith("EH_BRAMENO_PlaceholderDtm.PlaceholderDtm", StringComparison.OrdinalIgnoreCase);
                }
                catch (NullReferenceException)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Gets the device type name.
        /// </summary>
        public string Name
        {
            get
            {
                return this.RuntimeFrameDeviceTypeInfoEntry.Name;
            }
        }

        /// <summary>
        /// Gets the device type required protocols.
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<IDtmProtocol> RequiredProtocols
        {
            get
            {
                if (this.requiredProtocols == null)
                {
                    this.requiredProtocols = new System.Collections.ObjectModel.Collection<IDtmProtocol>();
                    foreach (ProtocolEntry requiredProtocol in this.RuntimeFrameDeviceTypeInfoEntry.RequiredProtocols)
                    {
                        this.requiredProtocols.Add(this.wrapperFactory.CreateDtmProtocol(this.DtmCatalog, requiredProtocol));
                    }
                }

                return new System.Collections.ObjectModel.ReadOnlyCollection<IDtmProtocol>(this.requiredProtocols);
            }
        }

        /// <summary>
        /// Gets the RuntimeFrame DeviceTypeInfoEntry.
        /// </summary>
        public DeviceTypeInfoEntry RuntimeFrameDeviceTypeInfoEntry { get; private set; }

        /// <summary>
        /// Gets the RuntimeFrame TypeInfoProvider.
        /// </summary>
        public TypeInfoProvider RuntimeFrameTypeInfoProvider
        {
            get
            {
                // A new provider is created from the entry on every access; nothing is cached.
                return TypeInfoProvider.Create(this.RuntimeFrameDeviceTypeInfoEntry);
            }
        }

        /// <summary>
        /// Gets the device type supported data set format infos.
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<IDtmSupportedDataSetFormat> SupportedDataSetFormatInfos
        {
            get
            {
                if (this.supportedDataSetFormatInfos == null)
                {
                    this.supportedDataSetFormatInfos = new System.Collections.ObjectModel.Collection<IDtmSupportedDataSetFormat>();
                    foreach (SupportedDataSetFormatEntry supportedDataSet in 
                        this.RuntimeFrameDeviceTypeInfoEntry.SupportedDataSetFormatInfos)
                    {
                        this.supportedDataSetFormatInfos.Add(
                            this.wrapperFactory.CreateSupportedDtmDataSetFormat(this.DtmCatalog, supportedDataSet));
                    }
                }

                return new System.Collections.ObjectModel.ReadOnlyCollection<IDtmSupportedDataSetFormat>(this.supportedDataSetFormatInfos);
            }
        }

        /// <summary>
        /// Gets the supported languages.
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<IDtmLanguage> SupportedLanguages
        {
            get
            {
                if (this.supportedLangauages == null)
                {
                    this.supportedLangauages = new System.Collections.ObjectModel.Collection<IDtmLanguage>();
                    foreach (LanguageEntry supportedLanguage in 
                        this.RuntimeFrameDeviceTypeInfoEntry.SupportedLanguages)
                    {
                        this.supportedLangauages.Add(this.wrapperFactory.CreateDtmLanguage(this.DtmCatalog, supportedLanguage));
                    }
                }

                return new System.Collections.ObjectModel.ReadOnlyCollection<IDtmLanguage>(this.supportedLangauages);
            }
        }

        /// <summary>
        /// Gets the device support protocols.
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<IDtmProtocol> SupportedProtocols
        {
            get
            {
                if (this.supportedProtocols == null)
                {
                    this.supportedProtocols = new System.Collections.ObjectModel.Collection<IDtmProtocol>();
                    foreach (ProtocolEntry supportedProtocol in 
                        this.RuntimeFrameDeviceTypeInfoEntry.SupportedProtocols)
                    {
                        this.supportedProtocols.Add(this.wrapperFactory.CreateDtmProtocol(this.DtmCatalog, supportedProtocol));
                    }
                }

                return new System.Collections.ObjectModel.ReadOnlyCollection<IDtmProtocol>(this.supportedProtocols);
            }
        }

        /// <summary>
        /// Gets the device type type.
        /// </summary>
        public IDtmType Type
        {
            get
            {
                // Lazily created once. A null from the factory is not cached, so the factory runs
                // again on the next read.
                return this.type ?? (this.type = this.wrapperFactory.CreateDtmType(this.DtmCatalog, this.RuntimeFrameDeviceTypeInfoEntry.Type));
            }
        }

        /// <summary>
        /// Gets the device type vendor.
        /// </summary>
        public IDtmDeviceVendor Vendor
        {
            get
            {
                // Same caching rule as Type: a null vendor is re-requested on each read.
                return this.vendor ?? (this.vendor = this.wrapperFactory.CreateDtmDeviceVendor(this.DtmCatalog, this.RuntimeFrameDeviceTypeInfoEntry.Vendor));
            }
        }

        /// <summary>
        /// Gets the device type version.
        /// </summary>
        public string Version
        {
            get
            {
                return this.RuntimeFrameDeviceTypeInfoEntry.Version;
            }
        }

        /// <summary>
        /// Gets the dtm device identifications depending on the given protocol id.
        /// If the given protocol id is set the FDT specific default device identification is returned,
        /// otherwise the requested protocol id specific device identification is returned.
        /// </summary>
        /// <param name="protocolId">The protocol guid id.</param>
        /// <returns>The device identification object.</returns>
        public ReadOnlyCollection<IDeviceIdentificationItem> GetDtmDeviceIdentificationsByProtocol(Guid protocolId)
        {
            // avoid concurrent access to the dictionary
            lock (this.dtmDeviceIdentifications)
            {
                // if a protocol id was specified, only return that device identification
                if (this.dtmDeviceIdentifications.ContainsKey(protocolId))
                {
                    // Cached results are returned as the same ReadOnlyCollection instance on every
                    // call.
                    return this.dtmDeviceIdentifications[protocolId];
                }

                // BusProtocolId is upper-cased and compared with the Guid's default string form,
                // also upper-cased. Case is ignored, but the text must be in the plain hyphenated
                // form with no braces. An id written as "{xxxxxxxx-xxxx-...}" parses as a Guid but
                // never matches here.
                IEnumerable<IDtmDeviceIdentification> deviceIdentifications = 
                    this.DeviceIdentifications.Where((deviceIdentificationItem) => 
                        string.CompareOrdinal(deviceIdentificationItem.BusProtocolId.ToUpperInvariant(), protocolId.ToString().ToUpperInvariant()) == 0);

                // When several identifications name the same protocol, only the first in catalog
                // order is decoded.
                IDtmDeviceIdentification dtmDeviceIdentification = deviceIdentifications.FirstOrDefault();
                if (dtmDeviceIdentification == null)
                {
                    // Returns null rather than an empty collection when the type has no
                    // identification for this protocol. Nothing is cached, so the search is
                    // repeated on every call for that id.
                    return null;
                }

                // The registry is keyed by the protocol id as a string, so the Guid's default
                // string form is passed.
                IProtocolHandler protocolHandler = this.Host.ProtocolHandlerRegistry.GetProtocolHandlerByProtocolId(protocolId.ToString());

                if (protocolHandler != null)
                {
                    // get the identification item decoded from the device identification item
                    var identificationItems = 
                        protocolHandler.GetDtmDeviceIdentifications(dtmDeviceIdentification);

                    // Only a non-null decoded result is stored. The key is the Guid as passed, so
                    // later lookups hit the cache regardless of how the bus protocol id was
                    // spelled.
                    if (identificationItems != null)
                    {
                        // create the readonly collection only once
                        this.dtmDeviceIdentifications.Add(protocolId, identificationItems);
                        return identificationItems;
                    }
                }
            }

            // Reached when no protocol handler is registered or the handler returns null. The
            // empty result is not cached, so the handler lookup runs again on the next call.
            // Callers must expect null (no identification for the protocol) as well as an empty
            // collection.
            return new ReadOnlyCollection<IDeviceIdentificationItem>(new Collection<IDeviceIdentificationItem>());
        }

        /// <summary>
        /// Gets the dtm device identifications depending on the given bus protocol id as string.
        /// This is needed because the community profile service return the bus protocol id in the DeviceIdentification entry as string.
        /// </summary>
        /// <param name="protocolId">The bus protocol id as string.</param>
        /// <returns>Device identification items.</returns>
        public ReadOnlyCollection<IDeviceIdentificationItem> GetDtmDeviceIdentificationsByProtocol(string protocolId)
        {
            // new Guid throws FormatException for text that is not a GUID and
            // ArgumentNullException for null. Neither is caught here.
            return this.GetDtmDeviceIdentificationsByProtocol(new Guid(protocolId));
        }

        /// <summary>
        /// Gets the identification item specified by identification protocol and id, 
        /// e.g. GetIdentificationItem("PROFIBUS_PROTOCOL", "StationAddress"), or null if not supported
        /// </summary>
        /// <param name="protocolId">The protocol id</param>
        /// <param name="id">The id</param>
        /// <returns>Null or the identification item</returns>
        public IDeviceIdentificationItem GetIdentificationItem(Guid protocolId, string id)
        {
            var identificationItems = this.GetDtmDeviceIdentificationsByProtocol(protocolId);
       
            if (identificationItems != null)
            {                
                // Id matching uses string equality, so it is case-sensitive.
                var items = identificationItems.Where (deviceIdentification => deviceIdentification.Id == id);
                // Null when the protocol has identifications but none with this id.
                return items.FirstOrDefault();
            }
            else
                return null;
        }

        /// <summary>
        /// Gets the logging details for a dtmdevicetype like FdtVersion, Type, Id, ...
        /// The given boolean value determines that the DeviceTypeInformation shall be created and included in the logging information
        /// </summary>
        /// <param name="writeDeviceTypeInformation">Flag if the deviceTypeInformation shall be created and printed</param>
        /// <returns>Logging detail for the given dtmDeviceType</returns>
        public string GetLoggingDetails(bool writeDeviceTypeInformation)
        {
            Scanning.LoggingDetailBuilder builder = new Scanning.LoggingDetailBuilder();
            // The flag only controls whether DeviceTypeInformation, and with it the XML parse,
            // goes into the text.
            builder.AppendDtmDeviceType(this, writeDeviceTypeInformation);

            return builder.ToString();
        }
    }
}
