// Stand-in for the builder of an FDT 2 DTM's information (Fdt.Dtm.IDtmInfoBuilder); only named as a type by the frame.
namespace Fdt.Dtm
{
    /// <summary>
    /// The builder of an FDT 2 DTM's information.
    /// </summary>
    public interface IDtmInfoBuilder
    {
    }
}
