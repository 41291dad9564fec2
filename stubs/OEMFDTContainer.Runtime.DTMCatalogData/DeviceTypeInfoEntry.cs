// Stand-in for the FDT container runtime's catalog row of a device type (OEMFDTContainer.Runtime.DTMCatalogData.DeviceTypeInfoEntry).
namespace OEMFDTContainer.Runtime.DTMCatalogData
{
    using System;
    using System.Drawing;
    using global::Fdt.Dtm;

    /// <summary>The FDT container runtime's catalog row of a device type.</summary>
    public class DeviceTypeInfoEntry
    {
        /// <summary>Gets or sets the name.</summary>
        public string Name { get; set; }

        /// <summary>Gets or sets the device vendor.</summary>
        public DeviceVendorEntry Vendor { get; set; }

        /// <summary>Gets or sets the version.</summary>
        public string Version { get; set; }

        /// <summary>Gets or sets the date.</summary>
        public string Date { get; set; }

        /// <summary>Gets or sets the DTM.</summary>
        public DtmInfoEntry DTM { get; set; }

        /// <summary>Gets or sets the classifications.</summary>
        public DeviceClassificationEntry[] Classifications { get; set; }

        /// <summary>Gets or sets the current data set format.</summary>
        public DataSetFormatEntry CurrentDataSetFormatInfo { get; set; }

        /// <summary>Gets or sets the icon.</summary>
        public Icon DeviceIcon { get; set; }

        /// <summary>Gets or sets the identifications.</summary>
        public DeviceIdentificationEntry[] DeviceIdentifications { get; set; }

        /// <summary>Gets or sets the DTM category.</summary>
        public DtmCategory DTMType { get; set; }

        /// <summary>Gets or sets the FDT version.</summary>
        public Version FdtVersion { get; set; }

        /// <summary>Gets or sets the FDT XML.</summary>
        public string FDTXml { get; set; }

        /// <summary>Gets or sets the FDT XML type.</summary>
        public string FDTXmlType { get; set; }

        /// <summary>Gets or sets the help entries.</summary>
        public HelpInfo[] HelpInfos { get; set; }

        /// <summary>Gets or sets the id.</summary>
        public Guid Id { get; set; }

        /// <summary>Gets or sets the id version.</summary>
        public string IdVersion { get; set; }

        /// <summary>Gets or sets the required protocols.</summary>
        public ProtocolEntry[] RequiredProtocols { get; set; }

        /// <summary>Gets or sets the supported protocols.</summary>
        public ProtocolEntry[] SupportedProtocols { get; set; }

        /// <summary>Gets or sets the supported data set formats.</summary>
        public SupportedDataSetFormatEntry[] SupportedDataSetFormatInfos { get; set; }

        /// <summary>Gets or sets the supported languages.</summary>
        public LanguageEntry[] SupportedLanguages { get; set; }

        /// <summary>Gets or sets the DTM type.</summary>
        public DTMTypeEntry Type { get; set; }
    }
}
