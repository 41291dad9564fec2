namespace LANLAVAN.BRAMENO.Fdt.DefaultWrapper
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Linq;
    using System.Xml;
    using System.Xml.XPath;

    using LANLAVAN.BRAMENO.Fdt.Interaction;
    using LANLAVAN.BRAMENO.Fdt.Interfaces;
    using LANLAVAN.BRAMENO.Helpers;

    using OEMFDTContainer.Runtime;
    using OEMFDTContainer.Runtime.DTMCatalogData;

    /// <summary>
    /// DeviceIdentification describes the identity of a Device, manufacturer and a native device support description. 
    /// The DeviceIdentificationEntry is a strongly typed entry in a RuntimeDtmCatalogData.
    /// </summary>
    [CLSCompliant(false)]
    public class DtmDeviceIdentification : IDtmDeviceIdentification
    {
        /// <summary>
        /// Each identity attribute below is created on first read and cached for the object's
        /// lifetime. A null field means the value has not been resolved yet.
        /// </summary>
        private readonly IDtmCatalog dtmCatalog;
        private readonly IFdtContainerWrapperFactoryDtmCatalog wrapperFactory;
        private IIdentAttributeItem busProtocol;
        private IIdentAttributeItem busProtocolVersion;
        private Collection<IIdentAttributeItem> customIdentAttributes;
        private IDtmDeviceTypeInfo deviceType;
        private IIdentAttributeItem deviceTypeId;
        private IIdentAttributeItem hardwareRevision;
        private IIdentAttributeItem manufacturerId;
        private IIdentAttributeItem softwareRevision;
        private IIdentAttributeItem supportLevel;

        public DtmDeviceIdentification(
            IDtmCatalog dtmCatalog,
            IFdtContainerWrapperFactoryDtmCatalog wrapperFactory,
            DeviceIdentificationEntry runtimeFrameDeviceIdentificationEntry)
        {
            if (runtimeFrameDeviceIdentificationEntry == null)
            {
                throw new ArgumentNullException("runtimeFrameDeviceIdentificationEntry");
            }

            // These assignments must come before the lookup below. That lookup builds
            // CustomIdentAttributes, which reads the entry, the catalog host and the factory, and
            // already asks the protocol handler for values. The catalog and the factory must
            // therefore be non-null at this point.
            this.dtmCatalog = dtmCatalog;
            this.wrapperFactory = wrapperFactory;
            this.RuntimeFrameDeviceIdentificationEntry = runtimeFrameDeviceIdentificationEntry;

            // set value of CustomIdentItem "IdSubDeviceType" having InstSubDeviceType of old ProtocolHandler
            IIdentAttributeItem id = this.GetCustomIdentValue("IdSubDeviceType", true);
            // The lookup creates the item when it is missing, so id is never null. The entry's sub
            // device type overwrites whatever the handler or the catalog supplied under that name.
            id.Value = runtimeFrameDeviceIdentificationEntry.SubDeviceType;
        }

        #region IDtmDeviceIdentification Members

        # region ProtocolSplit: separate between host and protocol

        /// <summary>
        /// Gets the bus protocol or the communication DTM.
        /// </summary>
        /// <value>The bus protocol.</value>
        public IIdentAttributeItem BusProtocol
        {
            get
            {
                // A registered handler for this protocol takes precedence. If there is no handler,
                // or it returns null, the catalog entry's value is wrapped and cached instead.
                // DeviceTypeId, ManufacturerId and SoftwareRevision follow the same order.
                if (this.busProtocol == null)
                {
                    IProtocolHandler handler = this.GetProtocolHandler();
                    if (handler != null)
                    {
                        this.busProtocol = handler.GetDeviceIdentificationIdBusProtocol(this);
                    }
                }

                return this.busProtocol ?? (this.busProtocol = this.wrapperFactory.Host.WrapperFactory.CreateIdentAttribute(this.RuntimeFrameDeviceIdentificationEntry.BusProtocol));
            }
        }

        /// <summary>
        /// Gets the unambiguous key of the native interface between the host and the bus protocol.
        /// </summary>
        /// <value>The bus protocol id.</value>
        public string BusProtocolId
        {
            // This is computed on every read. For example, "abc" and "ABC" both yield "ABC", so
            // both resolve to the same handler key.
            get
            {
                // The protocol identification needs to be case-insensitive --> We uppy it here
                return this.RuntimeFrameDeviceIdentificationEntry.ProtocolID.Value.ToUpperInvariant();
            }
        }

        /// <summary>
        /// Gets the bus protocol version.
        /// </summary>
        /// <value>The bus protocol version.</value>
        public IIdentAttributeItem BusProtocolVersion
        {
            get
            {
                // No handler override exists for the version; it always comes from the catalog
                // entry.
                return this.busProtocolVersion ?? (this.busProtocolVersion = this.wrapperFactory.Host.WrapperFactory.CreateIdentAttribute(this.RuntimeFrameDeviceIdentificationEntry.BusProtocolVersion));
            }
        }

        /// <summary>
        /// Gets the collection of bus protocol specific identification attributes.
        /// </summary>
        /// <value>The custom ID attributes.</value>
        public ReadOnlyCollection<IIdentAttributeItem> CustomIdentAttributes
        {
            get
            {
                // Order matters here. Handler values come first, and catalog values are appended
                // after them even when a name repeats. GetCustomIdentValue returns the first
                // match, so a handler value wins over a catalog value with the same name.
                if (this.customIdentAttributes == null)
                {
                    // first we fill it with custom Values from the DeviceCatalog
                    this.customIdentAttributes = new Collection<IIdentAttributeItem>();

                    // next we allow protocol to override them and add any new additional ones
                    IProtocolHandler handler = this.GetProtocolHandler();
                    if (handler != null)
                    {
                        handler.AddDeviceIdentificationCustomIdentAttributes(this, this.customIdentAttributes);
                    }

                    // this code is needed to handle any custom-ident attributes from DD's device-catalog, which were not
                    // included in the protocol-specific lists (not yet) for a given protocol. We simply add all these to the 
                    // collection also.
                    try
                    {
                        // If reading the catalog values fails with StrongTypingException or
                        // XmlException, the values added so far are kept, including the handler's,
                        // and the list is still cached. The remaining values are skipped without
                        // notice.
                        if (this.RuntimeFrameDeviceIdentificationEntry.CustomIdentAttributes != null)
                        {
                            if (this.RuntimeFrameDeviceIdentificationEntry.CustomIdentAttributes.CustomIdentValues != null)
                            {
                                foreach (CustomIdentValue customIdentValue in this.RuntimeFrameDeviceIdentificationEntry.CustomIdentAttributes.CustomIdentValues)
                                {
                                    IIdentAttributeItem ident = this.wrapperFactory.Host.WrapperFactory.CreateIdentAttribute(customIdentValue);
                                    // The raw catalog name becomes the protocol-specific name,
                                    // with no translations.
                                    ident.ProtocolSpecificName = new TranslatableString(customIdentValue.Name, null, null, null);
                                    this.customIdentAttributes.Add(ident);
                                }
                            }
                        }
                    }
                    catch (StrongTypingException)
                    {
                    }
                    catch (XmlException)
                    {
                    }
                }

                // The view wraps the cached list, so items added later by GetCustomIdentValue also
                // appear in views handed out earlier.
                return new ReadOnlyCollection<IIdentAttributeItem>(this.customIdentAttributes);
            }
        }

        /// <summary>
        /// Gets the device type.
        /// </summary>
        /// <value>The device type.</value>
        public IDtmDeviceTypeInfo DeviceType
        {
            get
            {
                return this.deviceType ?? (this.deviceType = this.wrapperFactory.CreateDtmDeviceType(this.DtmCatalog, this.RuntimeFrameDeviceIdentificationEntry.DeviceTypes));
            }
        }

        /// <summary>
        /// Gets the unique identification key of the device type.
        /// </summary>
        /// <value>The device type id.</value>
        public IIdentAttributeItem DeviceTypeId
        {
            get
            {
                if (this.deviceTypeId == null)
                {
                    IProtocolHandler handler = this.GetProtocolHandler();
                    if (handler != null)
                    {
                        this.deviceTypeId = handler.GetDeviceIdentificationIdTypeId(this);
                    }
                }

                return this.deviceTypeId ?? (this.deviceTypeId = this.wrapperFactory.Host.WrapperFactory.CreateIdentAttribute(this.RuntimeFrameDeviceIdentificationEntry.DeviceTypeId));
            }
        }

        #endregion

        /// <summary>
        /// Gets the DTM catalog the device type belongs to.
        /// </summary>
        /// <value>The DTM catalog.</value>
        public IDtmCatalog DtmCatalog
        {
            get
            {
                return this.dtmCatalog;
            }
        }

        /// <summary>
        /// Gets the FDT container the catalog belongs to.
        /// </summary>
        /// <value>The FDT container.</value>
        public IFdtContainer FdtContainer
        {
            get
            {
                return this.DtmCatalog.FdtContainer;
            }
        }

        /// <summary>
        /// Gets the FDT data specific to a bus protocol.
        /// </summary>
        /// <value>The fdt XML.</value>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification="OK here.")]
        public IXPathNavigable FdtXml
        {
            get
            {
                // The string is parsed anew on every read, so each caller gets an independent
                // navigator. DTDs inside the string are processed, but with no resolver nothing
                // outside the string is loaded. Malformed XML throws XmlException here.
                StringReader stringReader = new StringReader(this.RuntimeFrameDeviceIdentificationEntry.FdtXml);
                XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Parse, XmlResolver = null };
                return new XPathDocument(XmlReader.Create(stringReader, settings)).CreateNavigator();
            }
        }

        /// <summary>
        /// Gets the FDT data specific to a bus protocol as a string.
        /// </summary>
        /// <value>The fdt XML.</value>
        public string FdtXmlAsString
        {
            get
            {
                return this.RuntimeFrameDeviceIdentificationEntry.FdtXml;
            }
        }

        /// <summary>
        /// Gets the type of the XML.
        /// </summary>
        /// <value>The FDT XML type.</value>
        public string FdtXmlType
        {
            get
            {
                return this.RuntimeFrameDeviceIdentificationEntry.FDTXmlType;
            }
        }

        /// <summary>
        /// Gets the hardware revision identifier.
        /// </summary>
        /// <value>The hardware revision.</value>
        public IIdentAttributeItem HardwareRevision
        {
            get
            {
                return this.hardwareRevision ?? (this.hardwareRevision = this.wrapperFactory.Host.WrapperFactory.CreateIdentAttribute(this.RuntimeFrameDeviceIdentificationEntry.HardwareRevision));
            }
        }

        /// <summary>
        /// Gets the manufacturer id prefix.
        /// </summary>
        /// <value>The manufacturer id prefix.</value>
        public IIdentAttributeItem ManufacturerId
        {
            get
            {
                if (this.manufacturerId == null)
                {
                    IProtocolHandler handler = this.GetProtocolHandler();
                    if (handler != null)
                    {
                        this.manufacturerId = handler.GetDeviceIdentificationIdManufacturer(this);
                    }
                }

                return this.manufacturerId ?? (this.manufacturerId = this.wrapperFactory.Host.WrapperFactory.CreateIdentAttribute(this.RuntimeFrameDeviceIdentificationEntry.ManufacturerId));
            }
        }

        /// <summary>
        /// Gets the runtime frame device identification entry.
        /// </summary>
        /// <value>The runtime frame device identification entry.</value>
        public DeviceIdentificationEntry RuntimeFrameDeviceIdentificationEntry { get; private set; }

        /// <summary>
        /// Gets the software revision identifier.
        /// </summary>
        /// <value>The software revision.</value>
        public IIdentAttributeItem SoftwareRevision
        {
            get
            {
                if (this.softwareRevision == null)
                {
                    IProtocolHandler handler = this.GetProtocolHandler();
                    if (handler != null)
                    {
                        this.softwareRevision = handler.GetDeviceIdentificationIdSoftwareRevision(this);
                    }
                }

                return this.softwareRevision ?? (this.softwareRevision = this.wrapperFactory.Host.WrapperFactory.CreateIdentAttribute(this.RuntimeFrameDeviceIdentificationEntry.SoftwareRevision));
            }
        }

        /// <summary>
        /// Gets the module support level.
        /// </summary>
        /// <value>The support level.</value>
        public IIdentAttributeItem SupportLevel
        {
            get
            {
                return this.supportLevel ?? (this.supportLevel = this.wrapperFactory.Host.WrapperFactory.CreateIdentAttribute(this.RuntimeFrameDeviceIdentificationEntry.SupportLevel));
            }
        }

        /// <summary>
        /// Defines whether the DTM supports the FDT 1.2 wrapper interfaces.
        /// </summary>
        /// <value>The supports FDT 1.2.</value>
        public bool SupportsFdt1Versions 
        { 
            get 
            {
                return this.RuntimeFrameDeviceIdentificationEntry.SupportsFdt1Versions;
            }
        }

        /// <summary>
        /// Gets the wrapper factory.
        /// </summary>
        /// <value>The wrapper factory.</value>
        public IFdtContainerWrapperFactoryDtmCatalog WrapperFactory
        {
            get
            {
                return this.wrapperFactory;
            }
        }

        /// <summary>
        /// Gets the custom ident value with the specified name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>The ident attribute item or null if not available.</returns>
        public IIdentAttributeItem GetCustomIdentValue(string name)
        {
            // This overload never creates an item; it returns null when no attribute has that
            // name.
            return this.GetCustomIdentValue(name, false);
        }

        /// <summary>
        /// Gets the custom ident value with the specified name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="createIfMissing">The create if missing.</param>
        /// <returns>
        /// The ident attribute item or null if not available.
        /// </returns>
        public IIdentAttributeItem GetCustomIdentValue(string name, bool createIfMissing)
        {
            // we find all matching items, should be only one anyway however
            IEnumerable<IIdentAttributeItem> matchingIdentItems = from item in
                                                   this.CustomIdentAttributes
                                               where
                                                   (String.Compare(
                                                       item.Name,
                                                       name,
                                                       StringComparison.OrdinalIgnoreCase) == 0)
                                               select item;

            // Reading CustomIdentAttributes above builds the backing list, so the field used below
            // is non-null. Names compare ordinally, ignoring case: "idsubdevicetype" matches
            // "IdSubDeviceType". When there are duplicates, the first one wins.
            IIdentAttributeItem caIdentAttribute = matchingIdentItems.FirstOrDefault();

            if ((caIdentAttribute == null) && createIfMissing)
            {
                // create one as missing and add to container collection
                CustomIdentValue customValue = new CustomIdentValue(string.Empty, string.Empty, name);
                caIdentAttribute = this.FdtContainer.Host.WrapperFactory.CreateIdentAttribute(customValue);
                // The item is added to the backing list rather than the view, so later lookups of
                // the same name return this item instead of creating another.
                this.customIdentAttributes.Add(caIdentAttribute);
            }

            return caIdentAttribute;
        }

        /// <summary>
        /// Gets the protocol handler.
        /// </summary>
        /// <returns>The protocol handler</returns>
        private IProtocolHandler GetProtocolHandler()
        {
            // The handler is looked up anew on every call, keyed by the upper-cased BusProtocolId.
            // The result may be null when no handler is registered, and callers then fall back to
            // catalog values.
            return this.DtmCatalog.Host.ProtocolHandlerRegistry.GetProtocolHandlerByProtocolId(this.BusProtocolId);
        }

        #endregion
    }
}
