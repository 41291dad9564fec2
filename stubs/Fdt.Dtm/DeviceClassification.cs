// Stand-in for the FDT 2 device classification (Fdt.Dtm.DeviceClassification).
namespace Fdt.Dtm
{
    /// <summary>The FDT 2 device classification.</summary>
    public class DeviceClassification
    {
        /// <summary>Gets or sets the id.</summary>
        public string Id { get; set; }
    }
}
