// Part of the stand-in for the FDT container runtime: the proxy of a communication channel of an open
// DTM (ICommChannelProxy), one per bus of the DTM's type in the plant file.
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
    using global::Fdt.Communication;

    /// <summary>
    /// A communication channel of the runtime stand-in.
    /// </summary>
    internal class RuntimeCommChannelProxy : ICommChannelProxy
    {
        public RuntimeCommChannelProxy(RuntimeDtmProxy dtm, PlantBus bus)
        {
            this.Dtm = dtm;
            this.Bus = bus;
            BusCategory declared = dtm.Item.DtmType.SupportedProtocols.FirstOrDefault(protocol => protocol.ProtocolId == bus.ProtocolId);
            this.SupportedProtocols = new List<BusCategory> { new BusCategory { ProtocolId = bus.ProtocolId, ProtocolName = declared != null ? declared.ProtocolName : bus.Name } };
        }

        public RuntimeDtmProxy Dtm { get; private set; }

        public PlantBus Bus { get; private set; }

        public string ChannelID
        {
            get { return this.Bus.ChannelId; }
        }

        public IList<BusCategory> SupportedProtocols { get; private set; }

        /// <summary>
        /// Scans the bus: finds every device on it when the protocol is the bus's protocol, and reports
        /// them on a worker thread, an FDT 1.2 DTM as FDT 1.2 scan identifications, an FDT 2 DTM as
        /// device scan infos.
        /// </summary>
        public void Scan(ScanRequest scanRequest, DTMScanResultHandler progressCallback, DTMScanResultHandler finishedCallback)
        {
            List<PlantDevice> devices = scanRequest.ProtocolId == this.Bus.ProtocolId ? this.Bus.Devices.ToList() : new List<PlantDevice>();
            ScanResult result = this.Dtm.Item.DtmType.IsFdt2 ? this.CreateFdt2Result(devices) : this.CreateFdt12xResult(devices);
            result.ResultState = ScanResult.resultStateEnum.resultStateSuccessful;
            string dtmId = this.Dtm.DTMID;
            ThreadPool.QueueUserWorkItem(state =>
            {
                if (progressCallback != null)
                {
                    progressCallback(this, dtmId, new ScanResult { ResultState = ScanResult.resultStateEnum.resultStateSuccessful });
                }

                finishedCallback(this, dtmId, result);
            });
        }

        private bool IsHart
        {
            get { return this.Bus.ProtocolId == new Guid("036D1498-387B-11D4-86E1-00E0987270B9"); }
        }

        /// <summary>Tells whether a device of the bus is of a DTM type: an identification of the type for the bus's protocol holds the device's manufacturer and type id.</summary>
        internal bool IsOfType(PlantDevice device, PlantDtmType dtmType)
        {
            IDictionary<string, string> values = this.Identification(device);
            return dtmType.Identifications.Any(identification => (Guid?)identification.Attribute("Protocol") == this.Bus.ProtocolId
                && string.Equals((string)identification.Attribute("ManufacturerId"), values["IdManufacturer"], StringComparison.OrdinalIgnoreCase)
                && string.Equals((string)identification.Attribute("DeviceTypeId"), values["IdTypeID"], StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Returns a device's identification values by the names of an FDT scan identification.</summary>
        private IDictionary<string, string> Identification(PlantDevice device)
        {
            bool hart = this.IsHart;
            string manufacturer = device.GetIdent("ManufacturerId");
            return new Dictionary<string, string>
            {
                { "IdAddress", device.Address },
                { "IdBusProtocol", hart ? "HART" : "Profibus" },
                { "IdBusProtocolVersion", hart ? device.GetIdent("UniversalRevision") : string.Empty },
                { "IdDeviceTag", device.Tag },
                { "IdHardwareRevision", device.GetIdent("HardwareRevision") },
                { "IdManufacturer", hart ? manufacturer : (string.IsNullOrEmpty(manufacturer) ? string.Empty : Convert.ToUInt32(manufacturer, 16).ToString(CultureInfo.InvariantCulture)) },
                { "IdSerialNumber", device.SerialNumber },
                { "IdSoftwareRevision", device.GetIdent("SoftwareRevision") },
                { "IdTypeID", hart ? device.GetIdent("DeviceType") : "0x" + device.GetIdent("IdentNumber") },
            };
        }

        private Fdt12xScanResult CreateFdt12xResult(IList<PlantDevice> devices)
        {
            Fdt12xScanResult result = new Fdt12xScanResult { IsProtocolIndependent = false, ProtocolInfo = this.Bus.ProtocolId.ToString().ToUpperInvariant() };
            XElement scan = new XElement("ScanResult", new XAttribute("protocolId", result.ProtocolInfo));
            foreach (PlantDevice device in devices)
            {
                IDictionary<string, string> values = this.Identification(device);
                Func<string, SimpleIdentAttribute> attribute = name => new SimpleIdentAttribute { ProtocolSpecificName = name, Value = values[name] };
                XElement xml = new XElement("Device", values.Select(pair => new XAttribute(pair.Key, pair.Value ?? string.Empty)));
                scan.Add(xml);
                ScanIdentificationInfo info = new ScanIdentificationInfo
                {
                    BusAddress = device.Address,
                    IdAddress = attribute("IdAddress"),
                    IdBusProtocoll = attribute("IdBusProtocol"),
                    IdBusProtocolVersion = attribute("IdBusProtocolVersion"),
                    IdDeviceTag = attribute("IdDeviceTag"),
                    IdHardwareRevision = attribute("IdHardwareRevision"),
                    IdManufacturer = attribute("IdManufacturer"),
                    IdSerialNumber = attribute("IdSerialNumber"),
                    IdSoftwareRevision = attribute("IdSoftwareRevision"),
                    IdSupportLevel = new SimpleIdentAttribute { ProtocolSpecificName = "IdSupportLevel", Value = string.Empty },
                    IdType = attribute("IdTypeID"),
                    ProtocolID = new SimpleIdentAttribute { ProtocolSpecificName = "IdBusProtocolId", Value = result.ProtocolInfo },
                    XmlScanIdentInfo = xml.ToString(),
                };
                if (this.IsHart)
                {
                    info.IdValues.CustomIdentValues.Add(new CustomIdentValue("IdDeviceRevisionLevel", device.GetIdent("DeviceRevision"), "IdDeviceRevisionLevel"));
                }

                result.ScanIdentificationInfos.Add(info);
            }

            result.XmlScanResult = scan.ToString();
            return result;
        }

        private Fdt2ScanResult CreateFdt2Result(IList<PlantDevice> devices)
        {
            Fdt2ScanResult result = new Fdt2ScanResult();
            foreach (PlantDevice device in devices)
            {
                IDictionary<string, string> values = this.Identification(device);
                Func<string, DeviceScanValue> value = name => new DeviceScanValue(name, values[name]);
                result.ScanInfos.Add(new DeviceScanInfo
                {
                    ProtocolId = this.Bus.ProtocolId,
                    Address = new DeviceScanAddress { Address = device.Address },
                    Tag = value("IdDeviceTag"),
                    SerialNumber = value("IdSerialNumber"),
                    HardwareRevision = value("IdHardwareRevision"),
                    SoftwareRevision = value("IdSoftwareRevision"),
                    DeviceTypeId = value("IdTypeID"),
                    ManufacturerId = value("IdManufacturer"),
                });
            }

            return result;
        }

        public void Dispose()
        {
        }
    }
}
