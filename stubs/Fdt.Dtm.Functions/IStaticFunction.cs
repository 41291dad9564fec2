// Stand-in for a static function of an FDT 2 DTM (Fdt.Dtm.Functions.IStaticFunction); only named as a type by the frame.
namespace Fdt.Dtm.Functions
{
    /// <summary>
    /// A static function of an FDT 2 DTM.
    /// </summary>
    public interface IStaticFunction
    {
    }
}
