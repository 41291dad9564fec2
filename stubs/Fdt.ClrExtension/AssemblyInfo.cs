// Stand-in for the description of an FDT 2 DTM assembly (Fdt.ClrExtension.AssemblyInfo); only named as a type by the frame.
namespace Fdt.ClrExtension
{
    /// <summary>
    /// The description of an FDT 2 DTM assembly.
    /// </summary>
    public class AssemblyInfo
    {
    }
}
