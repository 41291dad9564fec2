// Stand-in for the FDT container runtime's variant of an FDT 1.2 device type (OEMFDTContainer.Runtime.Fdt12XDeviceTypeVariant).
namespace OEMFDTContainer.Runtime
{
    /// <summary>The FDT container runtime's variant of an FDT 1.2 device type.</summary>
    public class Fdt12XDeviceTypeVariant
    {
        /// <summary>Gets or sets the order code.</summary>
        public string OrderCode { get; set; }

        /// <summary>Gets or sets the variant.</summary>
        public string Variant { get; set; }

        /// <summary>Gets or sets the variant text.</summary>
        public string VariantInfo { get; set; }
    }
}
