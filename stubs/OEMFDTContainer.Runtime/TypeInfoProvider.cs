// Stand-in for the FDT container runtime's type information of a DTM device type (OEMFDTContainer.Runtime.TypeInfoProvider).
namespace OEMFDTContainer.Runtime
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Drawing;
    using global::Fdt;
    using global::Fdt.Dtm;
    using OEMFDTContainer.Runtime.DTMCatalogData;

    /// <summary>The FDT container runtime's type information of a DTM device type.</summary>
    public abstract class TypeInfoProvider
    {
        /// <summary>Gets or sets the id.</summary>
        public Guid ID { get; set; }

        /// <summary>Gets or sets the name.</summary>
        public string Name { get; set; }

        /// <summary>Gets or sets the vendor.</summary>
        public string Vendor { get; set; }

        /// <summary>Gets or sets the version.</summary>
        public string Version { get; set; }

        /// <summary>Gets or sets the date.</summary>
        public string Date { get; set; }

        /// <summary>Gets or sets the DTM category.</summary>
        public DtmCategory DTMType { get; set; }

        /// <summary>Gets or sets the classifications.</summary>
        public DeviceClassification[] Classifications { get; set; }

        /// <summary>Gets or sets the current data set format.</summary>
        public DatasetFormat CurrentDataSetFormat { get; set; }

        /// <summary>Gets or sets the icon.</summary>
        public Icon DeviceIcon { get; set; }

        /// <summary>Gets or sets the FDT 1.2 variants.</summary>
        public IList<Fdt12XDeviceTypeVariant> Fdt12XDeviceTypeVariants { get; set; }

        /// <summary>Gets or sets the help entries.</summary>
        public IList<HelpInfo> HelpInfos { get; set; }

        /// <summary>Gets or sets the required protocols.</summary>
        public IList<BusCategory> RequiredProtocols { get; set; }

        /// <summary>Gets or sets the supported protocols.</summary>
        public IList<BusCategory> SupportedProtocols { get; set; }

        /// <summary>Gets or sets the supported data set formats.</summary>
        public IList<DatasetFormat> SupportedDataSetFormats { get; set; }

        /// <summary>Gets or sets the supported FDT version.</summary>
        public FDTVersion SupportedFDTVersion { get; set; }

        /// <summary>Makes the provider of a catalog device type: FDT 2 for FDT version 2 and later, FDT 1.2 otherwise.</summary>
        /// <param name="entry">The catalog entry.</param>
        /// <returns>The provider.</returns>
        public static TypeInfoProvider Create(DeviceTypeInfoEntry entry)
        {
            TypeInfoProvider provider;
            if (entry.FdtVersion != null && entry.FdtVersion.Major >= 2)
            {
                provider = new Fdt2TypeInfoProvider { DtmRootPath = entry.DTM != null ? entry.DTM.DtmRootPath : null, DtmInitData = entry.DTM != null ? entry.DTM.DtmInitData : null, DtmRef = entry.DTM != null ? entry.DTM.DtmRef : null };
            }
            else
            {
                provider = new Fdt12xTypeInfoProvider { DtmProgId = entry.DTM != null ? entry.DTM.ProgId : null, XmlDeviceTypeInfo = entry.FDTXml };
            }

            provider.ID = entry.Id;
            provider.Name = entry.Name;
            provider.Vendor = entry.Vendor != null ? entry.Vendor.Name : null;
            provider.Version = entry.Version;
            provider.Date = entry.Date;
            provider.DTMType = entry.DTMType;
            provider.DeviceIcon = entry.DeviceIcon;
            provider.HelpInfos = entry.HelpInfos;
            provider.SupportedFDTVersion = new FDTVersion(entry.FdtVersion ?? new System.Version(1, 2));
            provider.RequiredProtocols = (entry.RequiredProtocols ?? new ProtocolEntry[0]).Select(protocol => new BusCategory { ProtocolId = protocol.ProtocolId, ProtocolName = protocol.Name }).ToList();
            provider.SupportedProtocols = (entry.SupportedProtocols ?? new ProtocolEntry[0]).Select(protocol => new BusCategory { ProtocolId = protocol.ProtocolId, ProtocolName = protocol.Name }).ToList();
            provider.Classifications = new DeviceClassification[0];
            provider.Fdt12XDeviceTypeVariants = new List<Fdt12XDeviceTypeVariant>();
            provider.SupportedDataSetFormats = new List<DatasetFormat>();
            provider.HelpInfos = provider.HelpInfos ?? new List<HelpInfo>();
            return provider;
        }
    }
}
