// Stand-in for the FDT 2 type information of a device type (Fdt.Dtm.TypeInfo).
namespace Fdt.Dtm
{
    /// <summary>The FDT 2 type information of a device type.</summary>
    public class TypeInfo
    {
    }
}
