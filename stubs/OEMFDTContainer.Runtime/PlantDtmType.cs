// Part of the stand-in for the FDT container runtime: an installed DTM type of the plant file.
namespace OEMFDTContainer.Runtime
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Xml.Linq;
    using global::Fdt.Dtm;

    /// <summary>
    /// A DTM type: <c>&lt;DtmType Id="guid" Name="" Vendor="" Version="" Date="" Fdt="1.2|2.0"
    /// Category="Communication|Gateway|Device" ProgId="" DeviceTypeInformation=""&gt;</c> (the device type
    /// information text of its FDT 1.2 device type, e.g. "Name&amp;#10;DD-Vers.:17-37-3-1") with <c>&lt;Supports Protocol="guid" Name=""/&gt;</c>
    /// (protocols of its channels), <c>&lt;Requires Protocol="guid" Name=""/&gt;</c> (protocols it needs from its
    /// parent) and <c>&lt;Identification Protocol="guid" ManufacturerId="" DeviceTypeId="" SoftwareRevision=""
    /// HardwareRevision=""&gt;</c> holding <c>&lt;Value Name="" Value=""/&gt;</c> elements (custom identification values, named as the protocol handlers read them, e.g. IdDeviceRevisionLevel).
    /// </summary>
    internal class PlantDtmType
    {
        public PlantDtmType(XElement element)
        {
            this.Element = element;
            this.Id = Guid.Parse((string)element.Attribute("Id"));
            this.Name = (string)element.Attribute("Name");
            this.Vendor = (string)element.Attribute("Vendor");
            this.Version = (string)element.Attribute("Version") ?? "1.0";
            this.Date = (string)element.Attribute("Date") ?? string.Empty;
            this.FdtVersion = System.Version.Parse((string)element.Attribute("Fdt") ?? "1.2");
            this.Category = ParseCategory((string)element.Attribute("Category"));
            this.ProgId = (string)element.Attribute("ProgId") ?? this.Vendor + "." + this.Name.Replace(" ", string.Empty) + ".1";
            this.SupportedProtocols = element.Elements("Supports").Select(ToProtocol).ToList();
            this.RequiredProtocols = element.Elements("Requires").Select(ToProtocol).ToList();
            this.Identifications = element.Elements("Identification").ToList();
        }

        public XElement Element { get; private set; }

        public Guid Id { get; private set; }

        public string Name { get; private set; }

        public string Vendor { get; private set; }

        public string Version { get; private set; }

        public string Date { get; private set; }

        public Version FdtVersion { get; private set; }

        public DtmCategory Category { get; private set; }

        /// <summary>Gets the ProgID of an FDT 1.2 DTM; an FDT 2 DTM uses it as its root path.</summary>
        public string ProgId { get; private set; }

        public IList<global::Fdt.BusCategory> SupportedProtocols { get; private set; }

        public IList<global::Fdt.BusCategory> RequiredProtocols { get; private set; }

        public IList<XElement> Identifications { get; private set; }

        public bool IsFdt2
        {
            get { return this.FdtVersion.Major >= 2; }
        }

        /// <summary>Gets the catalog's type name: CommunicationDTM, GatewayDTM or DeviceDTM.</summary>
        public string CatalogTypeName
        {
            get { return (this.Category == DtmCategory.Comm ? "Communication" : this.Category.ToString()) + "DTM"; }
        }

        private static DtmCategory ParseCategory(string text)
        {
            return string.Equals(text, "Communication", StringComparison.OrdinalIgnoreCase) ? DtmCategory.Comm : (DtmCategory)Enum.Parse(typeof(DtmCategory), text ?? "Device", true);
        }

        private static global::Fdt.BusCategory ToProtocol(XElement element)
        {
            return new global::Fdt.BusCategory { ProtocolId = Guid.Parse((string)element.Attribute("Protocol")), ProtocolName = (string)element.Attribute("Name") ?? string.Empty };
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0} ({1})", this.Name, this.Vendor);
        }
    }
}
