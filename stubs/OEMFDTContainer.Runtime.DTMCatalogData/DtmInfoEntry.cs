// Stand-in for the FDT container runtime's catalog row of a DTM (OEMFDTContainer.Runtime.DTMCatalogData.DtmInfoEntry).
namespace OEMFDTContainer.Runtime.DTMCatalogData
{
    using System;
    using global::Fdt.Dtm;

    /// <summary>The FDT container runtime's catalog row of a DTM.</summary>
    public class DtmInfoEntry
    {
        /// <summary>Gets or sets the name.</summary>
        public string Name { get; set; }

        /// <summary>Gets or sets the date.</summary>
        public string Date { get; set; }

        /// <summary>Gets or sets the vendor.</summary>
        public DTMVendorEntry Vendor { get; set; }

        /// <summary>Gets or sets the version.</summary>
        public string Version { get; set; }

        /// <summary>Gets or sets the ProgID (FDT 1.2).</summary>
        public string ProgId { get; set; }

        /// <summary>Gets or sets the device types.</summary>
        public DeviceTypeInfoEntry[] DeviceTypes { get; set; }

        /// <summary>Gets or sets the FDT 2 DTM information.</summary>
        public DtmInfo DtmInfo { get; set; }

        /// <summary>Gets or sets the DTM information builder class (FDT 2).</summary>
        public DynamicClassReference DtmInfoBuilderRef { get; set; }

        /// <summary>Gets or sets the DTM class (FDT 2).</summary>
        public DynamicClassReference DtmRef { get; set; }

        /// <summary>Gets or sets the DTM init data (FDT 2).</summary>
        public string DtmInitData { get; set; }

        /// <summary>Gets or sets the DTM root path (FDT 2).</summary>
        public string DtmRootPath { get; set; }

        /// <summary>Gets or sets the FDT version.</summary>
        public Version FdtVersion { get; set; }

        /// <summary>Gets or sets the FDT XML.</summary>
        public string FdtXml { get; set; }

        /// <summary>Gets or sets the UI manifests (FDT 2).</summary>
        public UiManifestEntry[] UiManifests { get; set; }
    }
}
