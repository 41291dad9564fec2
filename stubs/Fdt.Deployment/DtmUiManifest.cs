// Stand-in for the FDT 2 manifest of a DTM user interface assembly (Fdt.Deployment.DtmUiManifest).
namespace Fdt.Deployment
{
    /// <summary>The FDT 2 manifest of a DTM user interface assembly.</summary>
    public class DtmUiManifest
    {
        /// <summary>Gets or sets the assembly.</summary>
        public global::Fdt.ClrExtension.AssemblyInfo AssemblyInfo { get; set; }
    }
}
