// Stand-in for a reference to a class in a DTM assembly (Fdt.Dtm.DynamicClassReference); only named as a type by the frame.
namespace Fdt.Dtm
{
    /// <summary>
    /// A reference to a class in a DTM assembly.
    /// </summary>
    public class DynamicClassReference
    {
    }
}
