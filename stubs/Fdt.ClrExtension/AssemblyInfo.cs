// Stand-in for the description of an FDT 2 DTM assembly (Fdt.ClrExtension.AssemblyInfo).
namespace Fdt.ClrExtension
{
    /// <summary>
    /// The description of an FDT 2 DTM assembly.
    /// </summary>
    public class AssemblyInfo
    {
        /// <summary>Gets or sets the assembly name.</summary>
        public string Name { get; set; }

        /// <summary>Gets or sets the assembly path.</summary>
        public string Path { get; set; }
    }
}
