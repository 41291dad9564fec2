// Part of the stand-in for the FDT container runtime: its DTM catalog (IDTMCatalog). Update reads the
// installed DTM types from the plant file on a worker thread and raises the catalog's events; the
// catalog is kept through the context's storage adapter (the DTM catalog record).
namespace OEMFDTContainer.Runtime
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Threading;
    using System.Xml.Linq;
    using global::Fdt;
    using global::Fdt.Dtm;
    using OEMFDTContainer.Runtime.Callbacks;
    using OEMFDTContainer.Runtime.DTMCatalogData;

    /// <summary>
    /// The DTM catalog of the runtime stand-in.
    /// </summary>
    internal class RuntimeDtmCatalog : IDTMCatalog
    {
        private readonly RuntimeFrame runtimeFrame;

        private readonly object updateLock = new object();

        private List<PlantDtmType> dtmTypes = new List<PlantDtmType>();

        private List<DeviceTypeInfoEntry> deviceTypes = new List<DeviceTypeInfoEntry>();

        private volatile bool stopRequested;

        public RuntimeDtmCatalog(RuntimeFrame runtimeFrame)
        {
            this.runtimeFrame = runtimeFrame;
            try
            {
                string stored = this.Record.Load();
                if (!string.IsNullOrEmpty(stored))
                {
                    this.SetDtmTypes(PlantFile.ParseDtmTypes(stored));
                }
            }
            catch (Exception exception)
            {
                this.runtimeFrame.Log(LogEventTypeEnum.Warning, "The stored DTM catalog could not be read: " + exception.Message);
            }
        }

        public DTMCatalogEvents Events { get; } = new DTMCatalogEvents();

        public bool DTMInstallationChanged { get; private set; }

        /// <summary>Gets the DTM types now in the catalog.</summary>
        public IList<PlantDtmType> DtmTypes
        {
            get { return this.dtmTypes; }
        }

        private IDTMCatalogRecord2 Record
        {
            get { return this.runtimeFrame.Context.Environment.Database.GetDtmCatalogRecord(); }
        }

        /// <summary>Returns the catalog row of a device type, or null.</summary>
        public DeviceTypeInfoEntry FindDeviceType(Guid id)
        {
            return this.deviceTypes.FirstOrDefault(entry => entry.Id == id);
        }

        public void Update()
        {
            this.stopRequested = false;
            PlantFile plant = this.runtimeFrame.LoadPlant();
            Thread worker = new Thread(() => this.RunUpdate(plant)) { IsBackground = true, Name = "DTM catalog update" };
            worker.Start();
        }

        public void StopUpdate()
        {
            this.stopRequested = true;
        }

        public void Save()
        {
            this.Record.Save(PlantFile.WriteDtmTypes(this.dtmTypes));
        }

        public void Dispose()
        {
            this.stopRequested = true;
        }

        public IEnumerable<DeviceTypeInfoEntry> DeviceTypeQuery(string filterExpression, string sort)
        {
            return CatalogQuery.Apply(this.deviceTypes, filterExpression, sort, DeviceTypeField);
        }

        public DeviceTypeInfoEntry DeviceTypeQuery(DeviceIdentInfo deviceIdentInfo)
        {
            // The FDT 2 identification carries no values in this stand-in, so nothing matches.
            return null;
        }

        public IEnumerable<DeviceTypeInfoEntry> DeviceTypeByProtocolQuery(BusCategory requiredProtocol)
        {
            return this.deviceTypes.Where(entry => entry.RequiredProtocols.Any(protocol => protocol.ProtocolId == requiredProtocol.ProtocolId)).ToList();
        }

        public IEnumerable<DeviceTypeInfoEntry> DeviceTypeSupportingDataSetFormatQuery(Guid formatId)
        {
            return new DeviceTypeInfoEntry[0];
        }

        public IEnumerable<DeviceTypeInfoEntry> DeviceTypeUsingDataSetFormatQuery(Guid formatId)
        {
            return new DeviceTypeInfoEntry[0];
        }

        public IEnumerable<DataSetFormatEntry> DataSetFormatQuery(string filterExpression, string sort)
        {
            return new DataSetFormatEntry[0];
        }

        public IEnumerable<DeviceClassificationEntry> DeviceClassificationQuery(string filterExpression, string sort)
        {
            return new DeviceClassificationEntry[0];
        }

        public IEnumerable<DeviceIdentificationEntry> DeviceIdentificationQuery(string filterExpression, string sort)
        {
            return CatalogQuery.Apply(this.deviceTypes.SelectMany(entry => entry.DeviceIdentifications), filterExpression, sort, (row, name) => IdentificationField(row, name));
        }

        public IEnumerable<DeviceVendorEntry> DeviceVendorQuery(string filterExpression, string sort)
        {
            return CatalogQuery.Apply(this.deviceTypes.Select(entry => entry.Vendor).Distinct(), filterExpression, sort, (row, name) => row.Name);
        }

        public IEnumerable<DtmInfoEntry> DTMInfoQuery(string filterExpression, string sort)
        {
            return CatalogQuery.Apply(this.deviceTypes.Select(entry => entry.DTM).Distinct(), filterExpression, sort, (row, name) => name == "ProgID" || name == "ProgId" ? row.ProgId : row.Name);
        }

        public IEnumerable<ProtocolEntry> ProtocolQuery(string filterExpression, string sort)
        {
            IEnumerable<ProtocolEntry> protocols = this.deviceTypes.SelectMany(entry => entry.RequiredProtocols.Concat(entry.SupportedProtocols)).Distinct();
            return CatalogQuery.Apply(protocols, filterExpression, sort, (row, name) => name.Equals("ProtocolID", StringComparison.OrdinalIgnoreCase) ? row.ProtocolId.ToString() : row.Name);
        }

        public IEnumerable<DTMTypeEntry> DTMTypeQuery(string filterExpression, string sort)
        {
            return CatalogQuery.Apply(this.deviceTypes.Select(entry => entry.Type).Distinct(), filterExpression, sort, (row, name) => row.Type);
        }

        public IEnumerable<DTMVendorEntry> DTMVendorQuery(string filterExpression, string sort)
        {
            return CatalogQuery.Apply(this.deviceTypes.Select(entry => entry.DTM.Vendor).Distinct(), filterExpression, sort, (row, name) => row.Name);
        }

        public DeviceIdentInfo[] DeviceIdentInfoByProtocolQuery(Guid deviceTypeId, BusCategory requiredProtocol)
        {
            return new DeviceIdentInfo[0];
        }

        private static string DeviceTypeField(DeviceTypeInfoEntry entry, string name)
        {
            switch (name.ToUpperInvariant())
            {
                case "TYPE":
                    return entry.Type.Type;
                case "VENDOR":
                    return entry.Vendor.Name;
                case "VERSION":
                    return entry.Version;
                case "ID":
                    return entry.Id.ToString();
                case "PROTOCOLID":
                    return entry.RequiredProtocols.Select(protocol => protocol.ProtocolId.ToString()).FirstOrDefault();
                default:
                    return entry.Name;
            }
        }

        private static string IdentificationField(DeviceIdentificationEntry entry, string name)
        {
            switch (name.ToUpperInvariant())
            {
                case "PROTOCOLID":
                    return entry.ProtocolID.Value;
                case "MANUFACTURERID":
                    return entry.ManufacturerId.Value;
                case "DEVICETYPEID":
                    return entry.DeviceTypeId.Value;
                default:
                    return entry.DeviceTypes.Name;
            }
        }

        private void RunUpdate(PlantFile plant)
        {
            lock (this.updateLock)
            {
                try
                {
                    List<PlantDtmType> found = new List<PlantDtmType>();
                    int count = plant.DtmTypes.Count;
                    for (int index = 0; index < count; index++)
                    {
                        if (this.stopRequested)
                        {
                            this.Events.OnProgress(this, new ProgressEventArgs { Show = false, Message = "DTM catalog update stopped", Progress = 0 });
                            return;
                        }

                        PlantDtmType dtmType = plant.DtmTypes[index];
                        this.Events.OnProgress(this, new ProgressEventArgs { Show = true, Message = dtmType.Name, Progress = index * 100 / count });
                        FoundDtmEventArgs foundArgs = dtmType.IsFdt2
                            ? (FoundDtmEventArgs)new FoundFdt2DtmEventArgs { DtmManifest = new global::Fdt.Deployment.DtmManifest { DtmRootPath = dtmType.ProgId } }
                            : new FoundFdt12xDtmEventArgs { ProgID = dtmType.ProgId };
                        foundArgs.MajorFdtVersion = dtmType.FdtVersion.Major;
                        foundArgs.UseForDTMCatalogue = true;
                        this.Events.OnFoundDtm(this, foundArgs);
                        if (!foundArgs.UseForDTMCatalogue)
                        {
                            continue;
                        }

                        FoundDtmLoadedEventArgs loadedArgs = dtmType.IsFdt2
                            ? (FoundDtmLoadedEventArgs)new FoundFdt2DtmLoadedEventArgs { DtmManifest = new global::Fdt.Deployment.DtmManifest { DtmRootPath = dtmType.ProgId } }
                            : new FoundFdt12xDtmLoadedEventArgs { ProgID = dtmType.ProgId };
                        loadedArgs.MajorFdtVersion = dtmType.FdtVersion.Major;
                        this.Events.OnFoundDtmLoaded(this, loadedArgs);
                        found.Add(dtmType);
                    }

                    string before = string.Join(";", this.dtmTypes.Select(dtmType => dtmType.Id + dtmType.Version).OrderBy(key => key));
                    string after = string.Join(";", found.Select(dtmType => dtmType.Id + dtmType.Version).OrderBy(key => key));
                    this.DTMInstallationChanged = before != after;
                    this.SetDtmTypes(found);
                    this.Events.OnProgress(this, new ProgressEventArgs { Show = false, Message = string.Empty, Progress = 100 });
                    this.Events.OnUpdated(this, string.Format(CultureInfo.InvariantCulture, "{0} DTM types in the catalog", found.Count));
                }
                catch (Exception exception)
                {
                    this.Events.OnDtmError(this, string.Empty, exception.Message);
                    this.Events.OnUpdated(this, exception.Message);
                }
            }
        }

        private void SetDtmTypes(IList<PlantDtmType> types)
        {
            this.deviceTypes = BuildEntries(types);
            this.dtmTypes = types.ToList();
        }

        /// <summary>Builds the catalog rows of DTM types, with their back-references.</summary>
        public static List<DeviceTypeInfoEntry> BuildEntries(IList<PlantDtmType> types)
        {
            Dictionary<string, DeviceVendorEntry> deviceVendors = new Dictionary<string, DeviceVendorEntry>();
            Dictionary<string, DTMVendorEntry> dtmVendors = new Dictionary<string, DTMVendorEntry>();
            Dictionary<Guid, ProtocolEntry> protocols = new Dictionary<Guid, ProtocolEntry>();
            Dictionary<string, DTMTypeEntry> categories = new Dictionary<string, DTMTypeEntry>();
            List<DeviceTypeInfoEntry> entries = new List<DeviceTypeInfoEntry>();
            foreach (PlantDtmType dtmType in types)
            {
                DeviceTypeInfoEntry entry = new DeviceTypeInfoEntry
                {
                    Id = dtmType.Id,
                    Name = dtmType.Name,
                    Version = dtmType.Version,
                    Date = dtmType.Date,
                    DTMType = dtmType.Category,
                    FdtVersion = dtmType.FdtVersion,
                    FDTXml = DeviceTypeXml(dtmType),
                    FDTXmlType = "DTMDeviceTypes",
                    IdVersion = "1",
                    Classifications = new DeviceClassificationEntry[0],
                    HelpInfos = new HelpInfo[0],
                    SupportedDataSetFormatInfos = new SupportedDataSetFormatEntry[0],
                    SupportedLanguages = new LanguageEntry[0],
                };
                entry.Vendor = Lookup(deviceVendors, dtmType.Vendor, () => new DeviceVendorEntry { Name = dtmType.Vendor, DeviceTypes = new DeviceTypeInfoEntry[0] });
                entry.Vendor.DeviceTypes = entry.Vendor.DeviceTypes.Concat(new[] { entry }).ToArray();
                entry.Type = Lookup(categories, dtmType.CatalogTypeName, () => new DTMTypeEntry { Type = dtmType.CatalogTypeName, DeviceTypes = new DeviceTypeInfoEntry[0] });
                entry.Type.DeviceTypes = entry.Type.DeviceTypes.Concat(new[] { entry }).ToArray();
                DTMVendorEntry dtmVendor = Lookup(dtmVendors, dtmType.Vendor, () => new DTMVendorEntry { Name = dtmType.Vendor, DtmInfos = new DtmInfoEntry[0] });
                entry.DTM = new DtmInfoEntry
                {
                    Name = dtmType.Name,
                    Date = dtmType.Date,
                    Vendor = dtmVendor,
                    Version = dtmType.Version,
                    ProgId = dtmType.IsFdt2 ? null : dtmType.ProgId,
                    DtmRootPath = dtmType.IsFdt2 ? dtmType.ProgId : null,
                    FdtVersion = dtmType.FdtVersion,
                    FdtXml = entry.FDTXml,
                    DeviceTypes = new[] { entry },
                    UiManifests = new UiManifestEntry[0],
                };
                dtmVendor.DtmInfos = dtmVendor.DtmInfos.Concat(new[] { entry.DTM }).ToArray();
                entry.RequiredProtocols = dtmType.RequiredProtocols.Select(protocol => AddProtocol(protocols, protocol, entry, true)).ToArray();
                entry.SupportedProtocols = dtmType.SupportedProtocols.Select(protocol => AddProtocol(protocols, protocol, entry, false)).ToArray();
                entry.DeviceIdentifications = dtmType.Identifications.Select(identification => CreateIdentification(identification, entry)).ToArray();
                entries.Add(entry);
            }

            return entries;
        }

        /// <summary>Returns the FDT XML of a device type: an fdt:DtmDeviceType element with name, vendor, version and device type information.</summary>
        private static string DeviceTypeXml(PlantDtmType dtmType)
        {
            XNamespace fdt = "x-schema:FDTDataTypesSchema.xml";
            XElement deviceType = new XElement(
                fdt + "DtmDeviceType",
                new XAttribute("name", dtmType.Name),
                new XAttribute("vendor", dtmType.Vendor),
                new XAttribute("version", dtmType.Version),
                new XAttribute("deviceTypeInformation", (string)dtmType.Element.Attribute("DeviceTypeInformation") ?? dtmType.Name),
                new XElement(fdt + "VersionInformation", new XAttribute("name", dtmType.Name), new XAttribute("vendor", dtmType.Vendor), new XAttribute("version", dtmType.Version)));
            return new XElement("FDT", new XAttribute(XNamespace.Xmlns + "fdt", fdt.NamespaceName), new XElement(fdt + "DtmDeviceTypes", deviceType)).ToString();
        }

        private static TValue Lookup<TKey, TValue>(IDictionary<TKey, TValue> table, TKey key, Func<TValue> create)
        {
            TValue value;
            if (!table.TryGetValue(key, out value))
            {
                value = create();
                table.Add(key, value);
            }

            return value;
        }

        private static ProtocolEntry AddProtocol(IDictionary<Guid, ProtocolEntry> protocols, BusCategory protocol, DeviceTypeInfoEntry entry, bool required)
        {
            ProtocolEntry protocolEntry = Lookup(protocols, protocol.ProtocolId, () => new ProtocolEntry { ProtocolId = protocol.ProtocolId, Name = protocol.ProtocolName, DevicesRequiringProtocol = new DeviceTypeInfoEntry[0], DevicesSupportingProtocol = new DeviceTypeInfoEntry[0] });
            if (required)
            {
                protocolEntry.DevicesRequiringProtocol = protocolEntry.DevicesRequiringProtocol.Concat(new[] { entry }).ToArray();
            }
            else
            {
                protocolEntry.DevicesSupportingProtocol = protocolEntry.DevicesSupportingProtocol.Concat(new[] { entry }).ToArray();
            }

            return protocolEntry;
        }

        private static DeviceIdentificationEntry CreateIdentification(XElement element, DeviceTypeInfoEntry entry)
        {
            Func<string, IdentAttribute> attribute = name => new SimpleIdentAttribute { ProtocolSpecificName = name, Value = (string)element.Attribute(name) ?? string.Empty };
            return new DeviceIdentificationEntry
            {
                DeviceTypes = entry,
                ProtocolID = new IdentAttribute { Value = (string)element.Attribute("Protocol") },
                BusProtocol = attribute("BusProtocol"),
                BusProtocolVersion = attribute("BusProtocolVersion"),
                DeviceTypeId = attribute("DeviceTypeId"),
                HardwareRevision = attribute("HardwareRevision"),
                ManufacturerId = attribute("ManufacturerId"),
                SoftwareRevision = attribute("SoftwareRevision"),
                SupportLevel = attribute("SupportLevel"),
                SubDeviceType = (string)element.Attribute("SubDeviceType") ?? string.Empty,
                CustomIdentAttributes = new DTMCatalogData.CustomIdentAttributes
                {
                    // An FDT 2 device identification also names its protocol (the frame's protocol handlers add it only for FDT 1.2 types).
                    CustomIdentValues = element.Elements("Value").Select(value => new CustomIdentValue((string)value.Attribute("Name"), (string)value.Attribute("Value"), (string)value.Attribute("Name")))
                        .Concat(entry.FdtVersion.Major == 2 ? new[] { new CustomIdentValue("IdBusProtocolId", ((string)element.Attribute("Protocol") ?? string.Empty).ToUpperInvariant(), "IdBusProtocolId") } : new CustomIdentValue[0]).ToArray(),
                },
                FdtXml = element.ToString(),
                FDTXmlType = "DeviceIdentification",
                SupportsFdt1Versions = !entry.FdtVersion.Major.Equals(2),
            };
        }
    }
}
