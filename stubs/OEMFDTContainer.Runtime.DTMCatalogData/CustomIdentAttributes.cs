// Stand-in for the FDT container runtime's protocol specific identification values of a catalog identification (OEMFDTContainer.Runtime.DTMCatalogData.CustomIdentAttributes).
namespace OEMFDTContainer.Runtime.DTMCatalogData
{
    /// <summary>The FDT container runtime's protocol specific identification values of a catalog identification.</summary>
    public class CustomIdentAttributes
    {
        /// <summary>Gets or sets the values.</summary>
        public CustomIdentValue[] CustomIdentValues { get; set; }
    }
}
