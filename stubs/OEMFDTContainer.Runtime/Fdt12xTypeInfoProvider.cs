// Stand-in for the FDT container runtime's type information of an FDT 1.2 device type (OEMFDTContainer.Runtime.Fdt12xTypeInfoProvider).
namespace OEMFDTContainer.Runtime
{
    /// <summary>The FDT container runtime's type information of an FDT 1.2 device type.</summary>
    public class Fdt12xTypeInfoProvider : TypeInfoProvider
    {
        /// <summary>Gets or sets the classification.</summary>
        public DTMClassification Classification { get; set; }

        /// <summary>Gets or sets the ProgID of the DTM.</summary>
        public string DtmProgId { get; set; }

        /// <summary>Gets or sets the device type information as FDT XML.</summary>
        public string XmlDeviceTypeInfo { get; set; }

        /// <summary>Gets or sets the icon path.</summary>
        public string Icon { get; set; }

        /// <summary>Gets or sets the id version.</summary>
        public int IDVersion { get; set; }
    }
}
