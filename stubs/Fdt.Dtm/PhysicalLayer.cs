// Stand-in for the FDT 2.0 physical layer of a device found by a scan.
namespace Fdt.Dtm
{
    /// <summary>
    /// The physical layer of a device found by a scan.
    /// </summary>
    public class PhysicalLayer
    {
        /// <summary>Gets or sets the name.</summary>
        public string Name { get; set; }
    }
}
